/*
 * Runs a hidden window that pops up a message window for the next item in a shuffled stack built
 * from the user settings. A one-minute timer compares the clock with a stored due time and, once
 * that time has passed, asks the UI dispatcher to show the next item; the show-next command takes
 * the same path. Only one message window exists at a time: its Closed handler clears the field,
 * and that is what lets the next one appear. Settings are loaded once here and passed to the
 * settings dialog and to each message window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using H.NotifyIcon;

namespace PerspectiveAdjustment
{
    public partial class MainWindow : Window
    {
        private MessageWindow _msgWnd;
        private Stack<DisplayItem> _allItems;
        private DateTime _nextTimeToShowMessge;
        /// <summary>
        /// Raises Elapsed on a thread-pool thread, so any window work started from it must go
        /// through the Dispatcher.
        /// </summary>
        private Timer _timer;
        private Random _rand;
        private UserSettings _settings;
        private UserSettingsDlg _settingsDlg;

        public MainWindow()
        {
            Title = "Perspective Adjustment";

            // Seeded from the current millisecond, so the seed is one of only 1000 values, 0 to
            // 999.
            _rand = new Random(DateTime.Now.Millisecond);
            _settings = UserSettings.LoadSettings();
            DataContext = this;

            ShowWindowCommand = new RelayCommand(p =>
            {
                OnOpenSettings();
            });

            ExitCommand = new RelayCommand(p =>
            {
                OnExit();
            });

            ShowNextCommand = new RelayCommand(p =>
            {
                OnShowNextMessage();
            }, p =>
            {
                return CanShowNextMessage();
            });

            InitializeComponent();
            // The icon is otherwise created on Loaded, which this never shown window does not raise.
            taskbarIcon.ForceCreate(false);

            Hide();

            // Built before the timer starts, because the first tick may pop from it.
            _allItems = _settings.GetRandomizedListOfAllItem(_rand);
            CalculateNextDisplayTime();
            // Ticks every 60,000 ms. With a 30-minute gap, a message appears at the first tick
            // after 30 minutes have passed, so it can be up to about a minute late.
            _timer = new Timer(1000 * 60);
            _timer.Elapsed += _timer_Elapsed;
            _timer.Start();
        }

        public Boolean IsPaused { get; set; }

        public ICommand ShowWindowCommand { get; private set; }

        public ICommand ExitCommand { get; private set; }

        public ICommand ShowNextCommand { get; private set; }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (DateTime.Now > _nextTimeToShowMessge)
            {
                OnShowNextMessage();
            }
        }

        private void CalculateNextDisplayTime()
        {
            _nextTimeToShowMessge = DateTime.Now.AddMinutes(_settings.MinutesBetweenMesages);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Skipped when another handler cancelled the close, so the message window survives a
            // cancelled exit.
            if (!e.Cancel && _msgWnd != null)
            {
                _msgWnd.Close();
                _msgWnd = null;
            }
        }

        private void _msgWnd_Closed(object sender, EventArgs e)
        {
            // Clearing the field makes CanShowNextMessage true again and lets the next due tick
            // open a window.
            _msgWnd.Closed -= _msgWnd_Closed;
            _msgWnd = null;
        }

        private void OnExit()
        {
            _timer.Stop();
            if (_settingsDlg != null)
            {
                _settingsDlg.Close();
            }
            Close();
        }

        private void OnOpenSettings(object sender, RoutedEventArgs e)
        {
            OnOpenSettings();
        }

        private void OnOpenSettings()
        {
            if (_settingsDlg == null)
            {
                _settingsDlg = new UserSettingsDlg(_settings);
                // ShowDialog blocks until the dialog closes, so the field is non-null only while
                // the dialog is open, and a second request during that time does nothing.
                _settingsDlg.ShowDialog();
                _settingsDlg = null;
            }
        }

        private bool CanShowNextMessage()
        {
            return null == _msgWnd;
        }

        private void OnShowNextMessage()
        {
            // Rescheduled first, so a tick that finds a window already open, or the app paused,
            // still waits a full interval before trying again.
            CalculateNextDisplayTime();
            if (_msgWnd == null && !IsPaused)
            {
                // Marshalled to the UI thread because a timer call arrives on a worker thread. The
                // checks are repeated inside because state can change before the action runs.
                this.Dispatcher.BeginInvoke(new Action( () => 
                {
                    // A stack left empty by a refill with no group or entry chosen is built anew.
                    if (_allItems.Count == 0)
                    {
                        _allItems = _settings.GetRandomizedListOfAllItem(_rand);
                    }
                    // A timer tick and the menu command may both have queued a window, and an
                    // empty stack has nothing to show.
                    if (_msgWnd != null || _allItems.Count == 0)
                    {
                        return;
                    }
                    _msgWnd = new MessageWindow(_allItems.Pop(), _rand, _settings);
                    _msgWnd.Closed += _msgWnd_Closed;
                    _msgWnd.Show();
                    // Refilled right after the last pop, so the next call normally finds items
                    // waiting.
                    if (_allItems.Count == 0)
                    {
                        _allItems = _settings.GetRandomizedListOfAllItem(_rand);
                    }
                }));
            }
        }
    }
}
