/*
 * Holds the editing state of one language file: the current key, the proposed text for it, and a
 * flag marking that text as a pending change. SetCurrentKey loads the stored text into
 * SelectedTranslation, whose setter recomputes IsChecked by comparing against the file. Save
 * writes only flagged entries and clears the flag when the write succeeds.
 */
namespace AddNewPhrase
{
    using System.Windows;

    public class ExpressionEditingViewModel : ViewModelBase
    {
        private string _selectedTranslation;
        private string _key;
        private bool _isChecked;

        public ExpressionEditingViewModel(string fileName)
        {
            LanguageFile = new LanguageFile(fileName);
        }

        public LanguageFile LanguageFile { get; private set; }

        public string SelectedTranslation
        {
            get
            {
                return this._selectedTranslation;
            }

            set
            {
                this._selectedTranslation = value;
                this.OnPropertyChanged("SelectedTranslation");
                string translation = LanguageFile.GetTranslationByID(_key);
                // An entry is pending when the key is absent from the file or the text differs;
                // stored "Hello" and new "Hello!" set IsChecked true.
                if (translation == null || translation != _selectedTranslation)
                    IsChecked = true;
                else
                    IsChecked = false;
            }
        }

        public string Language
        {
            get
            {
                return LanguageFile.Locale;
            }
        }

        public void SetCurrentKey(string newKey)
        {
            _key = newKey;
            var trans = LanguageFile.GetTranslationByID(_key);
            // A missing key shows as an empty box, but the setter still flags it as pending
            // because its own lookup returns null.
            if (trans == null)
                trans = "";
            SelectedTranslation = trans;
        }

        public string CurrentKey { get { return _key; } }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public void Save()
        {
            if (!IsChecked)
                return;
            bool IsDone = LanguageFile.AddOrChangeTranslaton(_key, _selectedTranslation, false);
            // False means the file did not load or is read-only; the early return keeps IsChecked
            // set, so the entry stays pending.
            if (!IsDone)
            {
                MessageBox.Show(LanguageFile.PathStr + "\n Will not be saved. \n The file is read only.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            LanguageFile.SaveChanges();
            IsChecked = false;
        }
    }
}
