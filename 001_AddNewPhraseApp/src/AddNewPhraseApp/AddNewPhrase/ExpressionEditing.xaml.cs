/*
 * Code-behind for the ExpressionEditing user control; its constructor only loads the content
 * defined in XAML.
 */
namespace AddNewPhrase
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExpressionEditing.xaml
    /// </summary>
    public partial class ExpressionEditing : UserControl
    {
        public ExpressionEditing()
        {
            InitializeComponent();
        }
    }
}
