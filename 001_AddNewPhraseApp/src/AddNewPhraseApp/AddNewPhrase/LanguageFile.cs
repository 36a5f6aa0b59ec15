/*
 * Wraps one XML translation file whose root Dictionary element holds Value elements keyed by an Id
 * attribute. If loading fails, a warning is shown and the object stays invalid: lookups return
 * null, additions return false and SaveChanges does nothing. Edits change only the in-memory
 * document and reach disk when SaveChanges is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace AddNewPhrase
{
    using System.Windows;
    using System.Xml.Linq;
    using System.IO;

    public class LanguageFile
    {
        private XDocument _xDoc;
        private string _path;
        private bool _isValid;
        private bool _isReadOnly;

        public LanguageFile(string path)
        {
            this._path = path;
            try
            {
                var readerSettings = new System.Xml.XmlReaderSettings
                {
                    DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                // A null XmlResolver and prohibited DTDs stop the reader from fetching anything
                // outside the file.
                using (var reader = System.Xml.XmlReader.Create(path, readerSettings))
                {
                    this._xDoc = XDocument.Load(reader);
                }
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                _isReadOnly = fileInfo.IsReadOnly;
                _isValid = true;
            }
            catch (Exception ex)
            {
                _isValid = false;
                MessageBox.Show(ex.Message, "Can't load file", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public void SaveChanges()
        {
            if (IsValid)
                _xDoc.Save(_path);
        }

        public string PathStr { get { return _path; } set { _path = value; } }
        public bool IsReadOnly { get { return _isReadOnly;} }

        public bool IsValid { get { return _isValid; } }

        public IEnumerable<XElement> FindByID(string ID)
        {
            if (!IsValid)
                return null;
            // Returns a deferred, case-sensitive query over direct Value children whose Id
            // matches; it is re-run on each enumeration.
            var xDic = _xDoc.Element("Dictionary");
            var els = from el in xDic.Elements("Value")
                      where el.Attribute("Id").Value == ID
                      select el;

            return els;
        }

        public string GetTranslationByID(string ID)
        {
            if (!IsValid)
                return null;
            var els = FindByID(ID);
            string translation = null;
            // Null, not empty, marks an absent key; an element with no text yields "". When
            // several elements share an Id, the first in document order wins.
            if (els != null && els.Count() != 0)
                translation = els.First().Value;
            return translation;
        }

        public bool AddOrChangeTranslaton(string ID, string translation, bool autoTranslate = false)
        {
            if (!IsValid || _isReadOnly)
                return false;
            var els = FindByID(ID);
            // A new key gets a fresh Value element appended and the list is re-sorted; an existing
            // key is edited in place without sorting.
            if (els == null || els.Count() == 0)
            {
                if (autoTranslate)
                    translation = Translate(translation);
                var xDic = _xDoc.Element("Dictionary");
               
                var xNew = new XElement("Value",
                        new XAttribute("Id", ID));
                xNew.Value = translation;
                xDic.Add(xNew);
                Sort();
            }
            else
            {
                els.First().Value = translation;
            }

            return true;
        }

        public void Sort()
        {
            var xDic = _xDoc.Element("Dictionary");
            var child = xDic.Elements("Value");
            // The default string comparer is used, so order is culture-sensitive, and elements
            // with equal Ids keep their relative order.
            var sorted = from s in child
                         orderby (string)s.Attribute("Id")
                         select s;
            // Both sequences are materialised first because ReplaceWith changes the children that
            // the deferred queries read. For Ids b, a: the slot holding b receives a, then the
            // slot holding a receives b, giving a, b.
            var toArr = sorted.ToArray();
            var child2 = child.ToArray();
            for(int i = 0; i < child2.Length; i++)
            {
                child2[i].ReplaceWith(toArr[i]);
            }
        }

        public string Locale
        {
            get
            {
                // The file name without its extension is the locale, so en-US.xml yields en-US.
                return Path.GetFileNameWithoutExtension(_path);
            }
        }

        private string Translate(string translation)
        {
            
            return translation;
        }
    }
}
