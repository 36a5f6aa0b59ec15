/*
 * Coordinates one ExpressionEditingViewModel per language file around a shared key and a default
 * translation. Setting TextID sends the key to every editor, and each editor reloads its stored
 * text. Setting TextTranslation then fills only the editors whose file has no text for that key.
 * Save asks each editor to write its pending change, then clears both fields, which also disables
 * the save button.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AddNewPhrase
{
    public class MainWindowViewModel : ViewModelBase
    {
        private bool _isSaveButtonEnabled;
        private string _textID;
        private string _textTranslation;
        private ObservableCollection<ExpressionEditingViewModel> _expressionsCollection = new ObservableCollection<ExpressionEditingViewModel>();

        public MainWindowViewModel(IEnumerable<string> fileNames)
        {
            foreach (var fileName in fileNames)
            {
                _expressionsCollection.Add(new ExpressionEditingViewModel(fileName));
            }
        }
        
        public ObservableCollection<ExpressionEditingViewModel> ExpressionsCollection
        {
            get { return _expressionsCollection; }
        }

        public bool IsSaveButtonEnabled
        {
            get
            {
                return this._isSaveButtonEnabled;
            }
            set
            {
                this._isSaveButtonEnabled = value;
                this.OnPropertyChanged("IsSaveButtonEnabled");
            }
        }

        public string TextID
        {
            get
            {
                return this._textID;
            }
            set
            {
                this._textID = value;
                this.OnPropertyChanged("TextID");
                // An empty key only disables saving; the editors keep the previous key.
                if (this.TextID == "")
                {
                    this.IsSaveButtonEnabled = false;
                    return;
                }
                this.IsSaveButtonEnabled = true;
                foreach (ExpressionEditingViewModel item in _expressionsCollection)
                {
                    item.SetCurrentKey(this._textID);
                }
            }
        }

        public string TextTranslation
        {
            get
            {
                return this._textTranslation;
            }
            set
            {
                this._textTranslation = value;
                this.OnPropertyChanged("TextTranslation");
                string existing;
                foreach (ExpressionEditingViewModel item in _expressionsCollection)
                {
                    existing = item.LanguageFile.GetTranslationByID(this._textID);
                    // Stored translations are never overwritten: if fr already holds Bonjour, only
                    // the files without text receive the typed default.
                    if (existing == null || existing == string.Empty)
                    {
                        item.SelectedTranslation = this._textTranslation;
                    }
                }
            }
        }

        public void Save()
        {
            foreach (var item in _expressionsCollection)
            {
                item.Save();
            }
            // TextID is cleared first, so the editors keep the old key and the empty
            // TextTranslation resets only those whose file still has no text for it.
            TextID = "";
            TextTranslation = "";
        }
    }
}
