/*
 * View model for showing one DisplayItem as a message with its book and person. The constructor
 * copies the item's content, person and book into its own properties, so later edits to the item
 * are not reflected here. Colors and the gradient brush come from UserSettings. The two commands
 * copy the displayed text to the clipboard, or remove the item from whichever settings collection
 * holds it and then save the settings.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PerspectiveAdjustment
{
    public class MessageModel : ModelBase
    {
        // Variables --------------------------------------------------------

        private string _message;
        private string _person;
        private string _book;
        private Brush _messageGradientBrush;

        // Construction -----------------------------------------------------

        public MessageModel(UserSettings settings, DisplayItem itemToDisplay)
        {
            Settings = settings;
            // Kept so the remove command can find this exact instance in the settings collections.
            ItemToDisplay = itemToDisplay;

            Message = itemToDisplay.Content;
            Person = itemToDisplay.Person;
            Book = itemToDisplay.Book;

            CopyToClipboardCommand = new RelayCommand(p => OnCopyCurrentToClipboard());
            RemoveItemCommand = new RelayCommand(p => OnRemoveCurrent());
        }

        // Properties -------------------------------------------------------

        private DisplayItem ItemToDisplay { get; set; }
        public UserSettings Settings { get; set; }
        public ICommand CopyToClipboardCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }

        public string Message
        {
            get { return _message; }
            set 
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("Message");
                }
            }
        }

        public string Person
        {
            get { return _person; }
            set 
            {
                if (_person != value)
                {
                    _person = value;
                    OnPropertyChanged("Person");
                    // CommaVisibility depends on both Person and Book, so it is re-announced
                    // whenever either one changes.
                    OnPropertyChanged("CommaVisibility");
                }
            }
        }

        public string Book
        {
            get { return _book; }
            set 
            {
                if (_book != value)
                {
                    _book = value;
                    OnPropertyChanged("Book");
                    OnPropertyChanged("BookVisibility");
                    OnPropertyChanged("CommaVisibility");
                }
            }
        }

        public Visibility BookVisibility
        {
            get
            {
                if (string.IsNullOrEmpty(Book))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility CommaVisibility
        {
            get
            {
                // The separator shows only when both parts are present: Person "A" with an empty
                // Book gives Collapsed.
                if (string.IsNullOrEmpty(Book) || string.IsNullOrEmpty(Person))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Color GradientStartColor 
        {
            // Read from Settings on every access, unlike the cached brush below.
            get { return Settings.GradientStartColor; }
        }

        public Color GradientEndColor
        {
            get { return Settings.GradientEndColor; }
        }

        public string TitleColor
        {
            get { return Settings.TitleColor.ToString(); }
        }

        public string MessageColor
        {
            get { return Settings.MessageColor.ToString(); }
        }

        public string SourceColor
        {
            get { return Settings.SourceColor.ToString(); }
        }

        public Brush MessageGradientBrush
        {
            get
            {
                // Built once from the settings on first access; later changes to the gradient
                // colors do not rebuild it.
                if (_messageGradientBrush == null)
                {
                    // Start and end points both at x 0.5 make the gradient run vertically from top
                    // to bottom.
                    _messageGradientBrush = new LinearGradientBrush(
                        Settings.GradientStartColor, Settings.GradientEndColor,
                        new Point(0.5, 0),
                        new Point(0.5, 1));
                }
                return _messageGradientBrush;
            }
        }

        // Methods -------------------------------------------------------

        private void OnRemoveCurrent()
        {
            // Collections are checked in this order, and the item is removed from the first one
            // that contains it. Neither DisplayItem nor ModelBase overrides Equals, so matching is
            // by reference.
            if (Settings.BiblePassages.Contains(ItemToDisplay))
            {
                Settings.BiblePassages.Remove(ItemToDisplay);
            }
            else if (Settings.Quotes.Contains(ItemToDisplay))
            {
                Settings.Quotes.Remove(ItemToDisplay);
            }
            else if (Settings.BookExcerpts.Contains(ItemToDisplay))
            {
                Settings.BookExcerpts.Remove(ItemToDisplay);
            }
            // Saves even when no collection held the item.
            Settings.Save();
        }

        private void OnCopyCurrentToClipboard()
        {
            // Example: Message hi, Book B and Person P give "hi", B, P, with only the message in
            // quotes.
            string displayedContent = string.Format("\"{0}\", {1}, {2}", Message, Book, Person);
            System.Windows.Clipboard.SetText(displayedContent, TextDataFormat.Text);
        }
    }
}
