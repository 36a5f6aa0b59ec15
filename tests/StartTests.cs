using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using Xunit;

// WPF does not run here, so the programs cannot start: the start tests check that the window
// each App starts ("MainWindow.xaml") is compiled where App's relative Uri resolves it.
public class StartTests
{
    [Theory]
    [InlineData("AddNewPhrase")]
    [InlineData("LanguageValidator")]
    public void AppStartupUriFindsCompiledMainWindow(string program)
    {
        // The program's exe must be copied into the test output folder.
        var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program + ".exe"));
        // WPF build stores compiled XAML as lower-case .baml keys. MainWindow.xaml at the project
        // root becomes "mainwindow.baml", and a subfolder would add a prefix to the key.
        using (var stream = assembly.GetManifestResourceStream(program + ".g.resources"))
        using (var reader = new ResourceReader(stream))
        {
            var names = new ArrayList();
            foreach (DictionaryEntry entry in reader)
                names.Add(entry.Key);
            Assert.Contains("mainwindow.baml", names.ToArray());
        }
    }

    [Fact]
    public void InfoBlockValueIsTheTextBetweenTheTags()
    {
        var block = new LanguageValidator.Block("<Value Id=\"Hello\">Bonjour</Value>", 1);
        Assert.Equal("Hello", block.IDStr);
        Assert.Equal("Bonjour", block.Value);
    }
}
