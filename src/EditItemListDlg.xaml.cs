/*
 * Dialog window that takes an EditItemListModel as its data context and answers the model's save
 * prompt with a Yes/No message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Interaction logic for EditItemListDlg.xaml
    /// </summary>
    public partial class EditItemListDlg : Window
    {
        public EditItemListDlg(EditItemListModel model)
        {
            DataContext = model;
            model.PromptToSaveChanges += new EventHandler<PromptToSaveChangesEventArgs>(model_PromptToSaveChanges);
            InitializeComponent();
        }

        void model_PromptToSaveChanges(object sender, PromptToSaveChangesEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("You have unsaved changes.  Save changes to current item?", "Save Changes?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Yes sets ShouldSave to true, so the model writes the pending edits back. No leaves
            // them unsaved.
            e.ShouldSave = (result == MessageBoxResult.Yes); 
        }

        private void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox != null)
            {
                // Keeps the selected entry visible when the selection is changed by the model
                // rather than by a click.
                listBox.ScrollIntoView(listBox.SelectedItem);
            }
        }
    }
}
