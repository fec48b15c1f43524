/*
 * Hosts the settings editor. The window builds a UserSettingsModel from the shared settings and
 * binds to it. It answers the model's events by showing message boxes, by reporting the user's
 * save choice back through the event arguments, or by closing itself. Button handlers let the user
 * pick colours with the Windows Forms colour dialog, and they open links taken from an image's Tag
 * or a hyperlink's target through Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Interaction logic for UserSettingsDlg.xaml
    /// </summary>
    public partial class UserSettingsDlg : Window
    {
        public UserSettingsModel Model { get; set; }
        public UserSettingsDlg(UserSettings settings)
        {
            // Registers itself with App as the open settings dialog before anything else is set
            // up.
            App.OpenSettingsDlg = this;
            Model = new UserSettingsModel(settings);
            Model.PromptToSaveChanges += model_PromptToSaveChanges;
            Model.ShowMessageToUser += model_ShowMessageToUser;
            // DataContext is set before InitializeComponent, so the bindings in the XAML resolve
            // against the model from the start.
            DataContext = Model;
            Model.CloseNow += model_CloseNow;
            Loaded += UserSettingsDlg_Loaded;
            InitializeComponent();
        }

        void model_ShowMessageToUser(object sender, ShowMessageToUserEventArgs e)
        {
            MessageBox.Show(e.Message, "Perspective Adjustment");
        }

        void model_PromptToSaveChanges(object sender, PromptToSaveChangesEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("You have unsaved changes.  Do you want to save these changes?", "Save Changes?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Only an explicit Yes asks the model to save; No leaves ShouldSave false.
            e.ShouldSave = result == MessageBoxResult.Yes;
        }

        void UserSettingsDlg_Loaded(object sender, RoutedEventArgs e)
        {
            // Brings the dialog to the foreground when it appears, because it is opened from a
            // window that is never shown.
            Activate();
        }        

        void model_CloseNow(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The button's Tag is bound two-way to one of the model's colours, so the picked colour
        /// reaches the model through it.
        /// </summary>
        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            using (System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog())
            {
                // The Tag must already hold a WPF Color, or this cast throws.
                dlg.Color = ((Color)button.Tag).ToFormsColor();
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // SetCurrentValue changes the value without replacing the two-way binding, so
                    // the new colour flows to the model. A cancelled dialog leaves the colour
                    // unchanged.
                    button.SetCurrentValue(TagProperty, dlg.Color.ToWpfColor());
                }
            }
        }

        private void ImageLink_Click(object sender, RoutedEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                String url = img.Tag as String;
                if (url != null)
                {
                    // Only a string Tag is opened; any other sender or Tag is ignored.
                    Process.Start(url);
                }
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            if (link != null)
            {
                String url = link.NavigateUri.ToString();
                if (url != null)
                {
                    Process.Start(url);
                }
            }
        }
    }
}
