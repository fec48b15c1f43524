/*
 * Checks three things about UserSettings: a round trip through SettingsFile.SaveAndLoad, the
 * random stack of items built from the chosen groups, and removing one item with an immediate
 * save. The round trip shows what saving and loading change. Item lists come back sorted and every
 * entry comes back clean, while the order of the groups is kept.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace PerspectiveAdjustment.Tests
{
    public class UserSettingsTests
    {
        [Fact]
        public void SaveThenLoad_KeepsValuesAndGroups_SortsListsAndLeavesEntriesClean()
        {
            UserSettings settings = new UserSettings();
            settings.MinutesBetweenMesages = 7;
            settings.TimeToDisplayMessage = 12.5;
            settings.StartWithWindows = true;
            settings.MessageGroupsToDisplay.Add(MessageGroups.Quotes);
            settings.MessageGroupsToDisplay.Add(MessageGroups.BiblePassages);
            settings.Quotes.Add(new DisplayItem("Zoe", null, "z"));
            settings.Quotes.Add(new DisplayItem("Abe", "Book B", "b"));
            settings.Quotes.Add(new DisplayItem("Abe", "Book A", "a"));
            settings.BookExcerpts.Add(new DisplayItem("Ann", "Title", "excerpt"));
            settings.BiblePassages.Add(new DisplayItem(null, "John 3:16", "passage"));
            settings.Quotes[0].Content = "edited";
            // This entry is dirty when it is saved, so the final check shows the loaded entries
            // clean all the same.
            Assert.True(settings.Quotes[0].IsDirty);

            UserSettings loaded = SettingsFile.SaveAndLoad(settings);

            Assert.Equal(7, loaded.MinutesBetweenMesages);
            Assert.Equal(12.5, loaded.TimeToDisplayMessage);
            Assert.True(loaded.StartWithWindows);
            // The groups keep the order they were added in, Quotes before BiblePassages, unlike
            // the enum-order rebuild in the settings model.
            Assert.Equal(new[] { MessageGroups.Quotes, MessageGroups.BiblePassages }, loaded.MessageGroupsToDisplay.ToArray());
            // The quotes were added as z, b, a and come back as a, b, edited. The lists are sorted
            // on the way through, and the first entry kept its edited content.
            Assert.Equal(new[] { "a", "b", "edited" }, loaded.Quotes.Select(d => d.Content));
            Assert.Equal("excerpt", loaded.BookExcerpts.Single().Content);
            Assert.Equal("John 3:16", loaded.BiblePassages.Single().Book);
            Assert.All(loaded.Quotes.Concat(loaded.BookExcerpts).Concat(loaded.BiblePassages), d => Assert.False(d.IsDirty));
        }

        [Fact]
        public void GetRandomizedListOfAllItem_HoldsEachChosenItemOnce_AndNothingWithoutGroups()
        {
            UserSettings settings = new UserSettings();
            settings.MessageGroupsToDisplay.Add(MessageGroups.BiblePassages);
            settings.MessageGroupsToDisplay.Add(MessageGroups.Quotes);
            for (int i = 0; i < 3; i++)
            {
                settings.BiblePassages.Add(new DisplayItem(null, "Book " + i, "passage " + i));
                settings.Quotes.Add(new DisplayItem("Person " + i, null, "quote " + i));
                settings.BookExcerpts.Add(new DisplayItem("Author " + i, "Title", "excerpt " + i));
            }

            // A seeded Random makes the shuffle the same on every run.
            DisplayItem[] stack = settings.GetRandomizedListOfAllItem(new Random(3)).ToArray();

            // Three passages plus three quotes give six items; the excerpts are left out because
            // their group is not chosen. Distinct shows that no item appears twice.
            Assert.Equal(6, stack.Length);
            Assert.Equal(6, stack.Distinct().Count());
            Assert.All(settings.BiblePassages.Concat(settings.Quotes), d => Assert.Contains(d, stack));

            settings.MessageGroupsToDisplay.Clear();
            // With no groups chosen, the result is empty rather than every item.
            Assert.Empty(settings.GetRandomizedListOfAllItem(new Random(3)));
        }

        [Fact]
        public void RemoveDisplayItem_TakesTheItemOutOfItsListAndTheSavedFile()
        {
            UserSettings settings = new UserSettings();
            settings.Quotes.Add(new DisplayItem("Keep", null, "kept quote"));
            settings.Quotes.Add(new DisplayItem("Gone", null, "removed quote"));
            settings.BiblePassages.Add(new DisplayItem(null, "Book", "passage"));
            // Saving first puts both quotes in the file, so reading the file later shows that the
            // removal rewrote it.
            UserSettings loaded = SettingsFile.SaveAndLoad(settings);
            DisplayItem item = loaded.Quotes.Single(d => d.Person == "Gone");

            loaded.RemoveDisplayItem(item);

            Assert.DoesNotContain(item, loaded.Quotes);
            // Only the matching quote is removed; the other quote and the passage stay.
            Assert.Single(loaded.Quotes);
            Assert.Single(loaded.BiblePassages);
            // The test makes no Save call after the removal, so the file's text shows that
            // RemoveDisplayItem saved on its own.
            string saved = File.ReadAllText(SettingsFile.Path);
            Assert.DoesNotContain("removed quote", saved);
            Assert.Contains("kept quote", saved);
        }
    }
}
