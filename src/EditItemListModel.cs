/*
 * Edits a list of DisplayItem entries through a separate working copy. Selecting an entry copies
 * its fields into EditItem. The accept command writes the copy back onto the selected entry, or
 * appends it as a new entry when nothing is selected, and then clears the selection. Before the
 * selection moves away from an entry whose copy is dirty, the PromptToSaveChanges event asks
 * whether to keep the edits.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PerspectiveAdjustment
{
    public class EditableModelBase : ModelBase
    {
        // Events -------------------------------------------------------

        public event EventHandler<PromptToSaveChangesEventArgs> PromptToSaveChanges;

        // Methods ------------------------------------------------------

        protected bool OnPromptToSaveChanges()
        {
            // With no subscriber the answer defaults to true, so dirty edits are saved without
            // asking.
            bool shouldSave = true;
            if (PromptToSaveChanges != null)
            {
                PromptToSaveChangesEventArgs e = new PromptToSaveChangesEventArgs();
                PromptToSaveChanges(this, e);
                shouldSave = e.ShouldSave;
            }
            return shouldSave;
        }
    }

    public class EditItemListModel : EditableModelBase
    {
        // Variables --------------------------------------------------------

        private bool _settingSelectedItem;
        private DisplayItem _selectedItem;
        private DisplayItem _editItem;

        // Construction -----------------------------------------------------

        public EditItemListModel(ObservableCollection<DisplayItem> items)
        {
            Items = items;
            EditItem = new DisplayItem(string.Empty, string.Empty, string.Empty);
            AcceptChangesCommand = new RelayCommand(p => OnAcceptChanges());
            RemoveItemCommand = new RelayCommand(p => OnRemoveItem());
            NewItemCommand = new RelayCommand(p => OnNewItem());
        }
        
        // Properties -------------------------------------------------------

        public ObservableCollection<DisplayItem> Items { get; private set; }
        public ICommand AcceptChangesCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }
        public ICommand NewItemCommand { get; private set; }

        public DisplayItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Assignments made while a set is already running, such as those inside
                // OnAcceptChanges called below, are ignored, so the outer value wins.
                if (_settingSelectedItem == false)
                {
                    _settingSelectedItem = true;

                    if (value != _selectedItem)
                    {
                        // Prompts only when leaving an existing entry; a dirty copy for a
                        // not-yet-added entry is discarded without asking.
                        if ((_editItem != null) && (_selectedItem != null) && (_editItem.IsDirty) && OnPromptToSaveChanges())
                        {
                            OnAcceptChanges();
                        }

                        _selectedItem = value;

                        if (_selectedItem != null)
                        {
                            // Editing works on this copy, so the list entry changes only when the
                            // changes are accepted.
                            EditItem = new DisplayItem(_selectedItem.Person, _selectedItem.Book, _selectedItem.Content);
                        }
                        else
                        {
                            EditItem = new DisplayItem(string.Empty, string.Empty, string.Empty);
                        }

                        OnPropertyChanged("SelectedItem");
                        OnPropertyChanged("EditItem");
                    }

                    _settingSelectedItem = false;
                }
            }
        }

        public DisplayItem EditItem
        {
            get { return _editItem; }
            set
            {
                if (value != _editItem)
                {
                    _editItem = value;
                    OnPropertyChanged("EditItem");
                }
            }
        }

        /// <summary>
        /// Set when accept or remove changes the list; this class never clears it.
        /// </summary>
        public bool IsDirty { get; private set; }

        // Methods -------------------------------------------------------

        private void OnAcceptChanges()
        {
            if (EditItem != null)
            {
                if (SelectedItem != null)
                {
                    SelectedItem.Person = EditItem.Person;
                    SelectedItem.Book = EditItem.Book;
                    SelectedItem.Content = EditItem.Content;
                    SelectedItem.IsDirty = false;
                    IsDirty = true;
                    // Dropping the copy means the SelectedItem = null below finds nothing dirty
                    // and does not prompt again.
                    _editItem = null;
                }
                else
                {
                    // The working copy itself is added as the new entry. The setter calls that
                    // follow end with a blank EditItem and no selection.
                    Items.Add(EditItem);
                    SelectedItem = EditItem;
                    IsDirty = true;
                }
            }
            // When reached from the SelectedItem setter, this assignment is ignored by the
            // re-entrancy guard, and the setter goes on with the value it was given.
            SelectedItem = null;
        }

        private void OnRemoveItem()
        {
            if (SelectedItem != null)
            {
                Items.Remove(SelectedItem);
                SelectedItem = null;
                IsDirty = true;
            }
        }

        private void OnNewItem()
        {
            // Mirrors the prompt in the SelectedItem setter, so starting a new item after editing
            // an entry asks once.
            if ((EditItem != null) && (SelectedItem != null) && EditItem.IsDirty && OnPromptToSaveChanges())
            {
                OnAcceptChanges();
            }
            else if (SelectedItem != null)
            {
                // Not saved: the copy is dropped, so the setter below does not ask a second time.
                _editItem = null;
            }
            // Clearing the selection gives EditItem a blank copy, which the accept command then
            // appends as a new entry.
            SelectedItem = null;
        }
    }
}
