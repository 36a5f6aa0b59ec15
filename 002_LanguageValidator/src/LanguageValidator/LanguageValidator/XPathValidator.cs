/*
 * Loads a dictionary XML file, reorders the Value children of its Dictionary root by their Id
 * attribute, removes entries that share an Id and writes the document back to the same path. A
 * failed load clears IsValid and turns every later call into a no-op. Each step appends a message
 * and a color to ValidationResult. Conflicts that the rules cannot settle are passed to
 * OnUserDesicionEvent. Calling SortXmlDoc before FindDuplicateAttribute lets the duplicate pass
 * skip its own sort, and SaveChanges comes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Windows.Controls;

namespace LanguageValidator
{
  class XPathValidator
  {
    public class MyEventArgs : System.EventArgs
    {
      public MyEventArgs(string first, string second, string path, int index)
      {
        First = first;
        Second = second;
        Path = path;
        Index = index;
      }

      public string First { get; private set; }
      public string Second { get; private set; }
      public string Path { get; private set; }
      public int Index { get; private set; }
    }

    public delegate int OnUserDesicionEventHandler(object sender, MyEventArgs e);

    /// <summary>
    /// A handler returns the index, in the Id-sorted array, of the element to remove, or -1 to
    /// leave both; without a handler every such conflict counts as skipped.
    /// </summary>
    public OnUserDesicionEventHandler OnUserDesicionEvent;

    private XDocument _xDoc;
    private string _path;
    private bool _isValid;
    private bool _wasSorted;
    private List<KeyValuePair<string, SolidColorBrush>> _validationResult;
    private ProgressBar _prgBar;

    /// <summary>
    /// DTDs are parsed, but with no resolver external resources are not fetched. Whitespace-only
    /// text is dropped, so a later save rewrites the layout. A load error is shown in a message box
    /// and leaves _path unset.
    /// </summary>
    public XPathValidator(string filePath, ProgressBar bar = null)
    {
      _isValid          = true;
      _validationResult = new List<KeyValuePair<string, SolidColorBrush>>();
      _wasSorted        = false;
      _prgBar           = bar;
      try
      {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Parse;
        settings.XmlResolver = null;
        settings.IgnoreWhitespace = true;
        using (XmlReader reader = XmlReader.Create(filePath, settings))
        {
          _xDoc = XDocument.Load(reader);
        }
        _path = filePath;
      }
      catch (Exception e)
      {
        _isValid = false;
        MessageBox.Show(e.Message, "Can't load file", MessageBoxButton.OK, MessageBoxImage.Warning);
      }
    }

    /// <summary>
    /// Each position in the original order is compared by reference with the sorted order to report
    /// whether anything moved: Ids B, A sort to A, B, and position 0 differs. OrderBy is stable, so
    /// equal Ids keep their relative order.
    /// </summary>
    public void SortXmlDoc()
    {
      if (_isValid)
      {
        _wasSorted = true;
        XElement xRoot = _xDoc.Element("Dictionary");
        var entry = xRoot.Elements("Value").OrderBy(s => (string)s.Attribute("Id"));
        XElement[] arrOrdeded = entry.ToArray();
        XElement[] arrOriginal = xRoot.Elements("Value").ToArray();
        int len = arrOriginal.Length;
        bool bDidChange = false;
        for (int i = 0; i < len; i++)
        {
          if (arrOriginal[i] != arrOrdeded[i])
          {
            bDidChange = true;
          }
          arrOriginal[i].ReplaceWith(arrOrdeded[i]);
        }
        if (bDidChange)
        {
          AddMessage("At leas one element was moved by sort function.", Brushes.Green);
        }
        else
        {
          AddMessage("The document was already sorted.", Brushes.Blue);
        }
      }
    }

    private void AddMessage(string message, SolidColorBrush color)
    {
      _validationResult.Add(new KeyValuePair<string, SolidColorBrush>(message, color));
    }

    protected int OnUserDesicion(object sender, MyEventArgs e)
    {
      if (OnUserDesicionEvent != null)
        return OnUserDesicionEvent(sender, e);

      return -1;
    }

    /// <summary>
    /// Sorting puts equal Ids next to each other, so only neighbours are compared. Indices to
    /// remove are collected first and removed after the loop, so positions in arrOrdered stay
    /// fixed. The Parent check skips an element already removed when the same index was collected
    /// twice, as three equal Ids can cause.
    /// </summary>
    public void FindDuplicateAttribute()
    {
      if (_isValid)
      {
        // Duplicate element search
        var entries = _xDoc.Element("Dictionary").Elements("Value");
        XElement[] arrOrdered;
        // No need for multiple order by, in this case - one time is enough.
        if (_wasSorted)
        {
          arrOrdered = entries.ToArray();
        }
        else
        {
          arrOrdered = entries.OrderBy(s => (string)s.Attribute("Id")).ToArray();
        }
        // Key is the index of the Removed element - The Second one
        List<int> l = new List<int>();
        int nNumChanges = 0;
        // The bar's maximum is the element count, but its value moves only when a duplicate is
        // found.
        if (_prgBar != null)
        {
          _prgBar.Maximum = arrOrdered.Length;
        }
        for (int i = 1; i < arrOrdered.Length; i++)
        {
          // XAttribute.ToString gives the name and the quoted value, so this matches when both Id
          // values are equal.
          if (arrOrdered[i].Attribute("Id").ToString() == arrOrdered[i - 1].Attribute("Id").ToString())
          {
            if (_prgBar != null)
            {
              _prgBar.Value = i;
            }
            string op1 = arrOrdered[i - 1].Value;
            string op2 = arrOrdered[i].Value;
            // Identical values or an empty second value drop the second element, and an empty
            // first value drops the first; two empty values therefore drop the second.
            if (op1 == op2 || op2.Length == 0)
            {
              // Just delete one of them
              l.Add(i);
            }
            else if (op1.Length == 0)
            {
              // Delete the first one
              l.Add(i - 1);
            }
            else if (CanChooseAutomaticaly(op1, op2, out bool bOpt1Eng, out bool bOpt2Eng))
            {
              if (bOpt2Eng)
              {
                //Delete the second one, keep the first
                l.Add(i);
              }
              else
              {
                l.Add(i - 1);
              }
            }
            else
            {
              // Show dialog for user
              int nRes = OnUserDesicion(this, new MyEventArgs(arrOrdered[i - 1].ToString(), arrOrdered[i].ToString(), _path, i));
              if (nRes != -1)
              {
                l.Add(nRes);
                nNumChanges++;
              }
              else
              {
                string strDetails = "ERROR: User skipped choice on duplicate conflict for " + arrOrdered[i].Attribute("Id") + "!!!";
                AddMessage(strDetails, Brushes.Red);
              }
            }
          }
        }

        foreach (int i in l)
        {
          string strDetails = "Duplicated element --> " + arrOrdered[i].ToString() +  " <-- Was removed.";
          AddMessage(strDetails, Brushes.Green);
          if (arrOrdered[i].Parent != null)
            arrOrdered[i].Remove();
        }

        // If some attribute was modified, try to search again duplicate elements
        if (nNumChanges > 1)
        {
          FindDuplicateAttribute();
        }
      }
    }

    /// <summary>
    /// A value counts as ASCII when no character is above 127; empty values count as ASCII but are
    /// settled before this call.
    /// </summary>
    private static bool CanChooseAutomaticaly(string op1, string op2, out bool opt1Eng, out bool opt2Eng)
    {
      opt1Eng = true;
      opt2Eng = true;

      foreach (char c in op1)
      {
        if (c > 127)
          opt1Eng = false;
      }

      foreach (char c in op2)
      {
        if (c > 127)
          opt2Eng = false;
      }

      // Checks that exactly one of them was in English
      return (opt1Eng != opt2Eng);
    }

    public void SaveChanges()
    {
      if (_isValid)
      {
        _xDoc.Save(_path);
      }
    }

    #region Properties
    public bool IsValid
    {
      get { return _isValid; }
    }

    public List<KeyValuePair<string, SolidColorBrush>> ValidationResult
    {
      get { return _validationResult; }
    }
    #endregion Properties
  }
}
