/*
 * Exercises EditItemListModel over a two-entry collection. Selecting an entry fills a separate
 * edit copy, and only the accept command or a Yes to the save prompt writes that copy into the
 * entry and marks the list dirty. The prompt handlers count their calls and supply the answer.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace PerspectiveAdjustment.Tests
{
    public class EditItemListModelTests
    {
        private readonly DisplayItem _first = new DisplayItem("Abe", "Book", "first");
        private readonly DisplayItem _second = new DisplayItem("Bea", null, "second");
        private readonly EditItemListModel _model;

        public EditItemListModelTests()
        {
            // xUnit creates a new instance for each test, so every test starts from these two
            // unedited entries.
            _model = new EditItemListModel(new ObservableCollection<DisplayItem>(new[] { _first, _second }));
        }

        [Fact]
        public void AcceptChanges_WritesTheEditedCopyIntoTheSelectedEntry()
        {
            _model.SelectedItem = _first;
            _model.EditItem.Content = "edited";
            // The edit goes to the copy, so the selected entry keeps its text until the accept
            // command runs.
            Assert.Equal("first", _first.Content);

            _model.AcceptChangesCommand.Execute(null);

            Assert.Equal("edited", _first.Content);
            Assert.False(_first.IsDirty);
            Assert.True(_model.IsDirty);
            Assert.Null(_model.SelectedItem);
        }

        [Fact]
        public void NewItem_ThenAccept_AddsTheEntry()
        {
            _model.SelectedItem = _first;
            _model.NewItemCommand.Execute(null);
            _model.EditItem.Person = "Cy";
            _model.EditItem.Content = "third";

            _model.AcceptChangesCommand.Execute(null);

            Assert.Equal(3, _model.Items.Count);
            Assert.Equal("third", _model.Items.Single(d => d.Person == "Cy").Content);
            // NewItem starts a blank copy even with _first selected, so accepting adds a third
            // entry instead of overwriting _first.
            Assert.Equal("first", _first.Content);
            Assert.True(_model.IsDirty);
        }

        [Fact]
        public void RemoveItem_TakesTheSelectedEntryOut()
        {
            _model.SelectedItem = _second;

            _model.RemoveItemCommand.Execute(null);

            Assert.Equal(new[] { _first }, _model.Items.ToArray());
            Assert.True(_model.IsDirty);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LeavingAnEditedEntry_AsksToSave_AndKeepsTheEditsOnlyOnYes(bool answer)
        {
            int asked = 0;
            // The handler counts the prompts and returns the theory's answer, so a single change
            // of selection covers both Yes and No.
            _model.PromptToSaveChanges += (sender, e) => { asked++; e.ShouldSave = answer; };
            _model.SelectedItem = _first;
            _model.EditItem.Content = "edited";

            _model.SelectedItem = _second;

            Assert.Equal(1, asked);
            Assert.Equal(answer ? "edited" : "first", _first.Content);
            // With No, the edit is discarded and the list stays clean; either way the new
            // selection loads its own text.
            Assert.Equal(answer, _model.IsDirty);
            Assert.Same(_second, _model.SelectedItem);
            Assert.Equal("second", _model.EditItem.Content);
        }

        [Fact]
        public void NewItem_AnsweredNo_AsksOnceAndDropsTheEdits()
        {
            int asked = 0;
            // Only a second prompt would hear Yes.
            _model.PromptToSaveChanges += (sender, e) => { e.ShouldSave = asked++ > 0; };
            _model.SelectedItem = _first;
            _model.EditItem.Content = "edited";

            _model.NewItemCommand.Execute(null);

            // One prompt proves that NewItem asks only once; a second prompt would have answered
            // Yes and saved the edit.
            Assert.Equal(1, asked);
            Assert.Equal("first", _first.Content);
            Assert.False(_model.IsDirty);
            Assert.Null(_model.SelectedItem);
            Assert.Equal(string.Empty, _model.EditItem.Content);
        }
    }
}
