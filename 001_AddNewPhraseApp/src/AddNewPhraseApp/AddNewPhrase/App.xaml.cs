namespace AddNewPhrase
{
    using System;
    using System.Windows;

    public class App : Application
    {
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }

        [STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            AddNewPhrase.App app = new AddNewPhrase.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
