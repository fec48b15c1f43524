using System.Windows;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The settings dialog that was opened last.
        /// </summary>
        public static UserSettingsDlg OpenSettingsDlg { get; set; }
    }
}
