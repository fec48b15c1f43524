/*
 * Backs the settings dialog. The constructor copies each value of a UserSettings into a field, the
 * bound properties change only those fields and set IsDirty, and SaveChanges writes all of them
 * back, sets the current user's Run registry value and saves the file. OK and Cancel both lead to
 * SaveChanges and then CloseNow. EditList works apart from them: it opens a list editor on a copy
 * of one item list. Failures while saving reach the view as ShowMessageToUser text, not as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// Edits working copies of the settings. The UserSettings change only through OK, or a Yes to
    /// the save prompt on Cancel. An edited list is taken over and saved when its editor closes.
    /// </summary>
    public class UserSettingsModel : EditableModelBase
    {
        // Variables --------------------------------------------------------

        private const string RunKeyName = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// SaveChanges sets or deletes only this value under the Run key and leaves the other
        /// entries there as they are.
        /// </summary>
        private const string RunValueName = "PerspectiveAdjustment";

        /// <summary>
        /// _settings is the shared object. Only SaveChanges and OnEditList write to it, and the
        /// fields below are the working copies that the dialog edits.
        /// </summary>
        private UserSettings _settings;
        private int _minutesBetweenMesages;
        private double _timeToDisplayMessage;
        private bool _startWithWindows;
        private SerializableColor _gradientStartColor;
        private SerializableColor _gradientEndColor;
        private SerializableColor _titleColor;
        private SerializableColor _messageColor;
        private SerializableColor _sourceColor;
        private bool _showBiblePassages;
        private bool _showBookExcerpts;
        private bool _showQuotes;

        // Events -------------------------------------------------------

        public event EventHandler CloseNow;

        // Construction -----------------------------------------------------

        public UserSettingsModel(UserSettings settings)
        {
            _settings = settings;
            _minutesBetweenMesages = settings.MinutesBetweenMesages;
            _timeToDisplayMessage = settings.TimeToDisplayMessage;
            _startWithWindows = settings.StartWithWindows;
            _gradientStartColor = settings.GradientStartColor;
            _gradientEndColor = settings.GradientEndColor;
            _titleColor = settings.TitleColor;
            _messageColor = settings.MessageColor;
            _sourceColor = settings.SourceColor;
            // The three flags keep only membership, not order. SaveChanges rebuilds the list in
            // enum order, so [Quotes, BiblePassages] is saved back as [BiblePassages, Quotes].
            _showBiblePassages = settings.MessageGroupsToDisplay.Contains(MessageGroups.BiblePassages);
            _showBookExcerpts = settings.MessageGroupsToDisplay.Contains(MessageGroups.BookExcerpts);
            _showQuotes = settings.MessageGroupsToDisplay.Contains(MessageGroups.Quotes);

            OkCommand = new RelayCommand(p => OnOk());
            CancelCommand = new RelayCommand(p => OnCancel());
            // The parameter is unboxed straight to MessageGroups, so the view must pass an enum
            // value; a null or any other type throws in the cast.
            EditListCommand = new RelayCommand(p => OnEditList((MessageGroups)p));
        }

        // Properties -------------------------------------------------------

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// Takes the MessageGroups value of the list to edit.
        /// </summary>
        public ICommand EditListCommand { get; private set; }

        /// <summary>
        /// Set by any change to a working copy, cleared when the copies are saved.
        /// </summary>
        public bool IsDirty { get; private set; }

        public int MinutesBetweenMesages
        {
            get { return _minutesBetweenMesages; }
            set { SetValue(ref _minutesBetweenMesages, value, "MinutesBetweenMesages"); }
        }

        public double TimeToDisplayMessage
        {
            get { return _timeToDisplayMessage; }
            set { SetValue(ref _timeToDisplayMessage, value, "TimeToDisplayMessage"); }
        }

        public bool StartWithWindows
        {
            get { return _startWithWindows; }
            set { SetValue(ref _startWithWindows, value, "StartWithWindows"); }
        }

        /// <summary>
        /// The Color properties convert through SerializableColor's implicit operators in both
        /// directions, so the view binds to a WPF Color while the field stays serializable.
        /// </summary>
        public Color GradientStartColor
        {
            get { return _gradientStartColor; }
            // The explicit type argument ties T to the field's type, so the incoming Color is
            // converted before it is compared.
            set { SetValue<SerializableColor>(ref _gradientStartColor, value, "GradientStartColor"); }
        }

        public Color GradientEndColor
        {
            get { return _gradientEndColor; }
            set { SetValue<SerializableColor>(ref _gradientEndColor, value, "GradientEndColor"); }
        }

        public Color TitleColor
        {
            get { return _titleColor; }
            set { SetValue<SerializableColor>(ref _titleColor, value, "TitleColor"); }
        }

        public Color MessageColor
        {
            get { return _messageColor; }
            set { SetValue<SerializableColor>(ref _messageColor, value, "MessageColor"); }
        }

        public Color SourceColor
        {
            get { return _sourceColor; }
            set { SetValue<SerializableColor>(ref _sourceColor, value, "SourceColor"); }
        }

        public bool ShowBiblePassages
        {
            get { return _showBiblePassages; }
            set { SetValue(ref _showBiblePassages, value, "ShowBiblePassages"); }
        }

        public bool ShowBookExcerpts
        {
            get { return _showBookExcerpts; }
            set { SetValue(ref _showBookExcerpts, value, "ShowBookExcerpts"); }
        }

        public bool ShowQuotes
        {
            get { return _showQuotes; }
            set { SetValue(ref _showQuotes, value, "ShowQuotes"); }
        }

        // Methods -------------------------------------------------------

        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            // Setting a value equal to the current one neither marks the model dirty nor raises
            // PropertyChanged. For SerializableColor, this compares the four bytes of the struct.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                // IsDirty is set before the notification, so a PropertyChanged handler already
                // sees the model as dirty.
                IsDirty = true;
                OnPropertyChanged(propertyName);
            }
        }

        private void OnOk()
        {
            // CloseNow is raised only after a successful save. On failure the dialog stays open
            // with its edits, and IsDirty stays true.
            if (SaveChanges())
            {
                OnCloseNow();
            }
        }

        /// <summary>
        /// No leaves the settings as they were. After Yes, a save that fails keeps the dialog open.
        /// </summary>
        private void OnCancel()
        {
            // The order of these checks matters. A clean model closes without asking; a dirty one
            // asks, and only a Yes calls SaveChanges. A No falls through to close, and nothing is
            // copied back.
            if (IsDirty && OnPromptToSaveChanges() && !SaveChanges())
            {
                return;
            }
            OnCloseNow();
        }

        private bool SaveChanges()
        {
            // The values are copied into _settings before the save is attempted. If the registry
            // step or the file step then throws, the shared object already holds the new values
            // while IsDirty stays true.
            _settings.MinutesBetweenMesages = _minutesBetweenMesages;
            _settings.TimeToDisplayMessage = _timeToDisplayMessage;
            _settings.StartWithWindows = _startWithWindows;
            _settings.GradientStartColor = _gradientStartColor;
            _settings.GradientEndColor = _gradientEndColor;
            _settings.TitleColor = _titleColor;
            _settings.MessageColor = _messageColor;
            _settings.SourceColor = _sourceColor;
            // The list is cleared and refilled from the flags in enum order. For example, the
            // flags for Bible and book excerpts give [BiblePassages, BookExcerpts], whatever order
            // the list had before.
            _settings.MessageGroupsToDisplay.Clear();
            if (_showBiblePassages)
                _settings.MessageGroupsToDisplay.Add(MessageGroups.BiblePassages);
            if (_showBookExcerpts)
                _settings.MessageGroupsToDisplay.Add(MessageGroups.BookExcerpts);
            if (_showQuotes)
                _settings.MessageGroupsToDisplay.Add(MessageGroups.Quotes);

            try
            {
                // CreateSubKey opens the Run key under the current user and creates it if it is
                // absent. The using block closes the key before the settings file is written.
                using (RegistryKey runKey = Registry.CurrentUser.CreateSubKey(RunKeyName))
                {
                    // The path is wrapped in double quotes so that a location with spaces stays
                    // one command. DeleteValue with false does not throw when the value is already
                    // absent.
                    if (_startWithWindows)
                        runKey.SetValue(RunValueName, "\"" + typeof(UserSettingsModel).Assembly.Location + "\"");
                    else
                        runKey.DeleteValue(RunValueName, false);
                }
                // Any exception from the registry or from Save becomes a message to the user and a
                // false result, which leaves IsDirty set.
                _settings.Save();
            }
            catch (Exception ex)
            {
                OnShowMessageToUser("The settings could not be saved: " + ex.Message);
                return false;
            }
            IsDirty = false;
            return true;
        }

        private void OnEditList(MessageGroups group)
        {
            // BiblePassages is the default, so any group value other than the two checked below
            // edits the Bible list.
            List<DisplayItem> list = _settings.BiblePassages;
            if (group == MessageGroups.BookExcerpts)
                list = _settings.BookExcerpts;
            else if (group == MessageGroups.Quotes)
                list = _settings.Quotes;

            // The editor works on a new collection copied from the list. ShowDialog blocks until
            // the editor closes.
            EditItemListModel listModel = new EditItemListModel(new ObservableCollection<DisplayItem>(list));
            new EditItemListDlg(listModel).ShowDialog();
            // Only a dirty editor replaces the list, in the editor's order. The list lives inside
            // _settings, so the change takes effect at once and is saved straight away, whether
            // the dialog later ends with OK or Cancel, and this model's IsDirty is not touched.
            if (listModel.IsDirty)
            {
                list.Clear();
                list.AddRange(listModel.Items);
                try
                {
                    _settings.Save();
                }
                catch (Exception ex)
                {
                    // A failed save only shows a message, and the list in memory keeps the edits.
                    OnShowMessageToUser("The list could not be saved: " + ex.Message);
                }
            }
        }

        private void OnCloseNow()
        {
            if (CloseNow != null)
            {
                CloseNow(this, EventArgs.Empty);
            }
        }
    }
}
