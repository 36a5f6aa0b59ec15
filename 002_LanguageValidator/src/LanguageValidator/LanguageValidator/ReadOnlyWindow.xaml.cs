/*
 * Lets the user deal with a read-only file by clearing the attribute, rechecking after changing it
 * elsewhere, or skipping it. After the window closes, IsReadOnly tells the caller whether the file
 * should still be treated as read-only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Controls.Primitives;

namespace LanguageValidator
{
  /// <summary>
  /// Interaction logic for ReadOnlyWindow.xaml
  /// </summary>
  public partial class ReadOnlyWindow : Window
  {
    public ReadOnlyWindow(string path)
    {
      InitializeComponent();
      this.Path = path;
      MsgToUser.Text = "The file: " + path + " Is read only. \nPlease choose the action!";
      System.IO.FileInfo fi = new FileInfo(Path);
      IsReadOnly = fi.IsReadOnly;
      readOnlyRemoved = false;
    }

    private void ClearRO_Click(object sender, RoutedEventArgs e)
    {
      System.IO.FileInfo fi = new FileInfo(Path);
      fi.IsReadOnly = false;
      readOnlyRemoved = true;
      MyClose();
    }

    private void ReCheck_Click(object sender, RoutedEventArgs e)
    {
      System.IO.FileInfo fi = new FileInfo(Path);      
      if(fi.IsReadOnly)
        MsgToUser.Text += "\n!!!!!  The file is still Read Only  !!!!!";
      else
      {
        readOnlyRemoved = true;
        MyClose();
      }
    }

    private void Skip_Click(object sender, RoutedEventArgs e)
    {
      readOnlyRemoved = false;
      MyClose();
    }

    /// <summary>
    /// IsReadOnly is recomputed from the button outcome, so Skip reports true even if the file has
    /// become writable; closing the window by other means keeps the value read in the constructor.
    /// </summary>
    public void MyClose()
    {
      IsReadOnly = !readOnlyRemoved;
      Close();
    }

    public string Path     { get; set; }
    public bool   IsReadOnly { get; set; }

    private bool readOnlyRemoved;
  }
}
