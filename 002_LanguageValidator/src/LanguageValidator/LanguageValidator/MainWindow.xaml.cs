using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AddNewPhrase;
using Microsoft.Win32;
using System.Diagnostics;

/// <summary>
/// This program validate xml files for invalid expressions.
/// 
/// Press the checkbox "sort" to sort the values.
/// Press the checkbox "find Duplicate" to find duplicate values. Select the value that you want to save and continue. 
/// Press the checkbox "Save changes" to save the the changes (sorting and duplicate) without this changes are temporary.
/// 
/// </summary>
/// 
namespace LanguageValidator
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // Create OpenFile dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.DefaultExt = ".xml";
            dlg.Multiselect = true;
            dlg.Filter = "Language File (.xml)|*.xml";
            dlg.Title = "Please choose one or more files";

            // Display OpenFile dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process OpenFile dialog box results
            if (result == true)
            {
                // The list is replaced only when the dialog is confirmed. Cancelling keeps the
                // previous files.
                pathList.Items.Clear();
                foreach (string filename in dlg.FileNames)
                {
                    pathList.Items.Add(filename);                 
                }
            }
            EnableDisableDelete();
        }

        private void Validate_Click(object sender, RoutedEventArgs e)
        {
            var filesWereJustChosen = false;
            String readOnlyMessage = " (Read Only)*";

            // With an empty list the file dialog opens first. The count is checked again because
            // the user may cancel that dialog.
            if (pathList.Items.Count == 0)
            {
                BrowseButton_Click(sender, e);
                filesWereJustChosen = true;
            }
          
            if (pathList.Items.Count == 0)// the user didn't select any files
            {
                MessageBox.Show("Please, choose a file.");
                return;
            }
            else if (filesWereJustChosen)
            {
                // Confirmation is asked only when the files came from the dialog just opened.
                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("Start validation?", "You just choose the files!", System.Windows.MessageBoxButton.YesNo);
                if (messageBoxResult != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            
            ProgressWindow pWindow = new ProgressWindow() ;
            pWindow.Show();
            // The bar counts files. fileCount is raised before the bar is set, so with 3 files it
            // shows 1, 2, 3 and reaches Maximum on the last one.
            pWindow.FilesProgressBar.Maximum = pathList.Items.Count;
            int fileCount = 0;

            // get the items from the listbox one by one
            for (int i = 0; i < pathList.Items.Count; i++)
            {
                string path = pathList.Items[i].ToString();
                
                // Read-only files that are skipped are still counted.
                fileCount++;
                // display which file is processed in the progressbar
                pWindow.CurrentProgressFile.Text = path;
                pWindow.FilesProgressBar.Value = fileCount;

                // remove the read only mark from the file name
                if (path.Contains(readOnlyMessage))
                {
                    // The marker is only ever appended at the end of an item, so cutting its
                    // length from the tail restores the real path, e.g. "a.xml (Read Only)*" gives
                    // "a.xml".
                    path = path.Substring(0, path.Length - readOnlyMessage.Length);
                }
                // Created for every file but shown only when the ReadOnly attribute is set. Its
                // IsReadOnly alone decides whether the file is skipped.
                ReadOnlyWindow readOnlyWindow = new ReadOnlyWindow(path); 

                // GetAttributes throws for a path that no longer exists.
                if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)//the file is readonly
                {
                    readOnlyWindow.ShowDialog();
                }

                if (readOnlyWindow.IsReadOnly)//the file is readonly, we will not process it
                {
                    // The marked name stays in the list, so the next run has to strip the marker
                    // before touching the file.
                    pathList.Items[i] = string.Format("{0}{1}", path, readOnlyMessage);
                    continue;
                }
                
                // validate the xml file
                XPathValidator xv = new XPathValidator(path, pWindow.CurrentFileProgressBar);

                // get the user decision from the duplcate window
                // the decision will be send to the validator class by event handler
                xv.OnUserDesicionEvent = (s, e1) => 
                {
                    // -1 is the value that means cancel. Closing the dialog without Select, so
                    // with a false or null result, counts as cancel.
                    int x;
                    Nullable<bool> duplicateResult = false;
                    Duplicate d = new Duplicate(e1.First, e1.Second, e1.Path);
                    d.Owner = this;
                    duplicateResult = d.ShowDialog();

                    // DialogResult==true if user clicked Select
                    if (duplicateResult.HasValue && duplicateResult.Value)
                    {
                        if (d.Option1.IsChecked.Value)
                        {
                            x = e1.Index; // if radiobutton1 is checked take the first value of the "value" attribute
                        }
                        else
                        {
                            x = e1.Index - 1; // if radiobutton2 is checked take the second value of the "value" attribute
                        }
                    }
                    else // the user clicked cancel. The value of the "value" attribute will not change.
                    {
                        x = -1;
                    }
                    return x; //send back the user decision
                };


                // Sorting, duplicate search and saving run only on files that passed validation,
                // and always in this order.
                if (xv.IsValid)
                {
                    if (SortCheckBox.IsChecked.Value)
                    {
                        string str = "Start sorting values.\nFor file :";
                        str += path;
                        // The heading is appended before the operation runs, so it comes ahead of
                        // whatever the operation adds to the same list.
                        xv.ValidationResult.Add(new KeyValuePair<String, SolidColorBrush>(str, Brushes.Black));
                        xv.SortXmlDoc();
                    }

                    if (DuplicateCheckBox.IsChecked.Value)
                    {
                        string str = "Start analyze for duplication of values.\nFor file :";
                        str += path;
                        xv.ValidationResult.Add(new KeyValuePair<String, SolidColorBrush>(str, Brushes.Black));
                        xv.FindDuplicateAttribute();
                    }

                    // Runs last, so the saved file holds both the sorted order and the duplicate
                    // choices. Without this step those changes stay in memory only.
                    if (SaveChangesCheckBox.IsChecked.Value)
                    {
                        xv.SaveChanges();
                    }
                }

                // print the validation result
                PrintVaidationResult(xv.ValidationResult);
            }

            // Refresh is needed because read-only marks were written into the items during the
            // loop.
            pathList.Items.Refresh(); // refresh the the files name in the listBox.in case the user choose Read only file that we need to remove the message.
            // Both bars are pushed to Maximum before the window closes.
            pWindow.FilesProgressBar.Value = pWindow.FilesProgressBar.Maximum;
            pWindow.CurrentFileProgressBar.Value = pWindow.CurrentFileProgressBar.Maximum;
            pWindow.Close();
        }

        // print the validation result to the textblock on the side
        private void PrintVaidationResult(List<KeyValuePair<String, SolidColorBrush>> list)
        {
            // The list is empty when no check box produced any message.
            if (list.Count == 0)
            {
                InsertTextToScrollTextBox("Nothing to do! \nPlease check any action to do.", Brushes.Black);
            }
            else
            {
                foreach (KeyValuePair<String, SolidColorBrush> item in list)
                {
                    InsertTextToScrollTextBox(item.Key, item.Value);
                }
            }

            // Export stays off until something has been printed and is turned off again by
            // CleanButton_Click.
            Exprot_Button.IsEnabled = true;
        }

        // insert new text to the right side textblock
        private void InsertTextToScrollTextBox(String str, SolidColorBrush solidColorBrush)
        {
            // Create and initialize new Paragraph for text display
            Paragraph par1 = new Paragraph(new Run(str));

            // change the color and the style of the far right message paragraph

            if (solidColorBrush == Brushes.Red)
            {
                // This is a reference comparison with the shared Brushes.Red instance. Another
                // brush of the same colour gets no emphasis.
                par1.FontStyle = System.Windows.FontStyles.Italic;
                par1.FontWeight = System.Windows.FontWeights.Bold;
            }
            par1.Foreground = solidColorBrush;
            par1.Margin = new System.Windows.Thickness(0d, 0d, 0d, 0d);
            par1.FontSize = 12d;
            par1.FontFamily = new System.Windows.Media.FontFamily("Arial");

            // add the paragraph tot e textblock document
            ResultScrollViewer.Document.Blocks.Add(par1);
        }

        // clear the right side textblock
        private void CleanButton_Click(object sender, RoutedEventArgs e)
        {
            ResultScrollViewer.Document.Blocks.Clear();
            Exprot_Button.IsEnabled = false;
        }

        // export the content of the right side textblock to a text file
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            TextPointer startPoint = ResultScrollViewer.Document.ContentStart;
            TextPointer endPoint = ResultScrollViewer.Document.ContentEnd;
            TextRange range = new TextRange(startPoint, endPoint);
            // Text joins the paragraphs with line breaks, giving one output line per message.
            string text = range.Text;

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Text Files(*.txt)|*.txt|All(*.*)|*",
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                // An existing file with this name is overwritten.
                File.WriteAllText(saveFileDialog.FileName, text);
            }
        }

        private void pathList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteSelectedItems();
            }
        }

        //event handler - drag and drop the xml files to the listBox
        private void pathList_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Note that you can have more than one file.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                // A drop replaces the whole list, like browsing does.
                pathList.Items.Clear();
                foreach (var item in files)
                {
                    pathList.Items.Add(item);
                }
            }
        }

        private void DeleteSelectedItems()
        {
            if (pathList.SelectedItems.Count > 0)
            {
                // Always remove the first selected item, because each removal shrinks
                // SelectedItems. A foreach over that collection would fail once it changes.
                while (pathList.SelectedItems.Count > 0) // Delete files only if there are selected items.
                {
                    pathList.Items.Remove(pathList.SelectedItems[0]);
                }
            }
            else
            {
                MessageBox.Show("Please, choose any file to delete.", "Delete Message.");
            }
            EnableDisableDelete();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectedItems();
        }

        // if the listbox is empty disable delete button and enable browse button
        private void EnableDisableDelete()
        {
            // Swaps the default button, so Enter starts validation when files are listed and opens
            // the file dialog otherwise.
            if (pathList.Items.Count > 0)
            {
                DeleteButton.IsEnabled = true;
                Validate.IsDefault = true;
                BrowseButton.IsDefault = false;
            }
            else
            {
                DeleteButton.IsEnabled = false;
                Validate.IsDefault = false;
                BrowseButton.IsDefault = true;
            }
        }

        private void AddExpression_Click(object sender, RoutedEventArgs e)
        {
            AddNewPhrase.MainWindow add = new AddNewPhrase.MainWindow();
            add.ShowDialog();
        }
    }

   
}
