/*
 * Shows two conflicting options for one file as radio choices and returns the user's decision
 * through DialogResult. Checking either option enables OK and makes it the default button in place
 * of Cancel. Clicking an option's text checks its radio button, and double-clicking checks it and
 * closes with true. Hovering over an option's text makes it bold.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanguageValidator
{
  /// <summary>
  /// Interaction logic for Duplicate.xaml
  /// </summary>
  public partial class Duplicate : Window
  {
    public Duplicate(string opt1, string opt2, string fileName)
    {
      InitializeComponent();
      Option1Text.Text    = opt1;
      Option1Text.ToolTip = opt1;

      Option2Text.Text    = opt2;
      Option2Text.ToolTip = opt2;

      this.Title = fileName;

      // Updateing the message
      string[] names = fileName.Split('\\');
      HeaderText.Content = "Please choose the right options for file " + names[names.Length - 1];
    }

    private void FirstRadioButton_Checked(object sender, RoutedEventArgs e)
    {
      AnyRadioButtonChecked();
    }

    private void SecondRadioButton_Checked(object sender, RoutedEventArgs e)
    {
      AnyRadioButtonChecked();
    }

    private void AnyRadioButtonChecked()
    {
      this.OkButton.IsEnabled = true;
      this.OkButton.IsDefault = true;
      this.CancelButton.IsDefault = false;
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
      // Setting DialogResult on a window shown with ShowDialog closes it; the HasValue check keeps
      // a result that is already set from being assigned again.
      if (!this.DialogResult.HasValue)
        this.DialogResult = true;
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
    }

    private void OptionOne_Click(object sender, MouseButtonEventArgs e)
    {
      Option1.IsChecked = true;
    }

    private void OptionTwo_Click(object sender, MouseButtonEventArgs e)
    {
      Option2.IsChecked = true;
    }

    private void OptionOne_MouseEnter(object sender, MouseEventArgs e)
    {
      Option1Text.FontWeight = FontWeights.Bold;
    }

    private void OptionTwo_MouseEnter(object sender, MouseEventArgs e)
    {
      Option2Text.FontWeight = FontWeights.Bold;
    }

    private void OptionOne_MouseLeave(object sender, MouseEventArgs e)
    {
      Option1Text.FontWeight = FontWeights.Normal;
    }

    private void OptionTwo_MouseLeave(object sender, MouseEventArgs e)
    {
      Option2Text.FontWeight = FontWeights.Normal;
    }

    /// <summary>
    /// A double-click selects and confirms in one step, the same as checking the option and
    /// pressing OK.
    /// </summary>
    private void Option1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      Option1.IsChecked = true;
      if (!this.DialogResult.HasValue)
        this.DialogResult = true;

    }

    private void Option2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      Option2.IsChecked = true;
      if (!this.DialogResult.HasValue)
        this.DialogResult = true;
    }
  }
}
