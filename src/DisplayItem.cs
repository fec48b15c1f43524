/*
 * Holds one person, book and content triple and tracks whether it has been edited since it was
 * built or since IsDirty was last cleared. Each text setter compares by string value and acts only
 * on a real change: it marks the item dirty, stores the value and raises PropertyChanged. IsDirty
 * raises its own notification in the same way.
 */
using System;

namespace PerspectiveAdjustment
{
    [Serializable]
    public class DisplayItem : ModelBase
    {
        private string _person;
        private string _book;
        private string _content;
        /// <summary>
        /// Not serialized, so a deserialized item starts with IsDirty false.
        /// </summary>
        [NonSerialized]
        private bool _isDirty;

        public DisplayItem(string person, string book, string content)
        {
            Person = person;
            Book = book;
            Content = content;
            // The setters above mark the item dirty whenever an argument differs from the initial
            // null, so this returns a freshly built item to clean.
            IsDirty = false;
        }

        public string Person
        {
            get { return _person; }
            set 
            {
                if (value != _person)
                {
                    IsDirty = true;
                    _person = value;
                    OnPropertyChanged("Person");
                }
            }
        }
        public string Book
        {
            get { return _book; }
            set
            {
                if (value != _book)
                {
                    IsDirty = true;
                    _book = value;
                    OnPropertyChanged("Book");
                }
            }
        }

        public string Content
        {
            get { return _content; }
            set
            {
                if (value != _content)
                {
                    IsDirty = true;
                    _content = value;
                    OnPropertyChanged("Content");
                }
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (value != _isDirty)
                {
                    _isDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }
    }
}
