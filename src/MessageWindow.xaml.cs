/*
 * Builds a popup for one DisplayItem. The popup's bound content is a MessageModel made from the
 * settings and the item, and a DispatcherTimer started in the constructor ends the window.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Shows one item at a random place of the work area and closes itself after the settings'
    /// TimeToDisplayMessage seconds.
    /// </summary>
    public partial class MessageWindow : Window
    {
        private DispatcherTimer _closeTimer;

        public MessageWindow(DisplayItem item, Random rand, UserSettings settings)
        {
            InitializeComponent();
            messageControl.DataContext = new MessageModel(settings, item);

            Rect workArea = SystemParameters.WorkArea;
            // The offset is the free space scaled by NextDouble in [0, 1). For example, a
            // 1920-wide work area and a Width of 400 at 0.5 give Left 760, so the window fits
            // whenever it is narrower than the area.
            Left = workArea.Left + rand.NextDouble() * (workArea.Width - Width);
            Top = workArea.Top + rand.NextDouble() * (workArea.Height - MaxHeight);

            _closeTimer = new DispatcherTimer();
            _closeTimer.Interval = TimeSpan.FromSeconds(settings.TimeToDisplayMessage);
            _closeTimer.Tick += (sender, e) => Close();
            _closeTimer.Start();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped so that it raises no further Tick on a window that has already
            // closed.
            _closeTimer.Stop();
            base.OnClosed(e);
        }
    }
}
