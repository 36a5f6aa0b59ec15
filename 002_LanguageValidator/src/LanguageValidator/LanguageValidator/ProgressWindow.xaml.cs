using System.Windows;
using System.Windows.Controls;

namespace LanguageValidator
{
  /// <summary>
  /// Interaction logic for ProgressWindow.xaml
  /// </summary>
  public partial class ProgressWindow : Window
  {
    /// <summary>
    /// Only builds the window from its markup; no behaviour of its own.
    /// </summary>
    public ProgressWindow()
    {
      InitializeComponent();
    }
  }
}
