/*
 * Asks the user for a folder of XML language files and builds a MainWindowViewModel over every
 * *.xml file in it. The chosen folder is saved in user settings and becomes the dialog's starting
 * point next time. Change Folder repeats this and replaces the view model, while Apply Changes
 * passes saving to the current view model.
 */
namespace AddNewPhrase
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using AddNewPhrase.Properties;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            CreateNewMainWindowVieModel();
        }

        private void CreateNewMainWindowVieModel()
        {
            AskForAFolder();
            // A cancelled dialog leaves languageDir unchanged, so a first cancel creates no view
            // model and a later cancel rebuilds one from the previous folder, dropping unsaved
            // edits.
            if (languageDir != "")
            {
                var dInf = new DirectoryInfo(languageDir);
                Header.DataContext = this;
                filesPathList = new List<string>();
                // Only the top folder is searched; subfolders are ignored.
                var info = dInf.GetFiles("*.xml");
                _viewModel = new MainWindowViewModel(from x in info select x.FullName);
                this.DataContext = _viewModel;
            }
        }

        public void AskForAFolder()
        {
            var startFolder = Settings.Default.LanguagesFolderPath; 

            var fBrowerser = new System.Windows.Forms.FolderBrowserDialog{SelectedPath = startFolder };
           
            if (fBrowerser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
               this.LanguageDir = fBrowerser.SelectedPath;
               Title = LanguageDir;
               Header.Text = LanguageDir;
               Settings.Default.LanguagesFolderPath = LanguageDir;
               Settings.Default.Save();
            }
        }

        MainWindowViewModel _viewModel;

        List<string> filesPathList;
        public string LanguageDir { get { return languageDir; } set { this.languageDir = value; } }
        string languageDir = "";

        private void ChangeFolder_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMainWindowVieModel();
        }

        private void ApplyChanges_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
                _viewModel.Save();
        }
    }
}
