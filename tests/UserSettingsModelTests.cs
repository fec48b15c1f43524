/*
 * Drives UserSettingsModel through its OK and Cancel commands against the temporary settings file
 * from SettingsFile. The tests count CloseNow events and read the current user's Run registry
 * value back. Each test starts from settings saved with 30 minutes, 15 seconds and the Bible and
 * Quotes groups, and then loaded again.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PerspectiveAdjustment.Tests
{
    public class UserSettingsModelTests
    {
        private readonly UserSettings _settings;
        private int _closed;

        public UserSettingsModelTests()
        {
            UserSettings settings = new UserSettings();
            settings.MinutesBetweenMesages = 30;
            settings.TimeToDisplayMessage = 15;
            settings.MessageGroupsToDisplay.Add(MessageGroups.BiblePassages);
            settings.MessageGroupsToDisplay.Add(MessageGroups.Quotes);
            // The model edits this loaded instance, so checks on _settings see what SaveChanges
            // copied into that same object.
            _settings = SettingsFile.SaveAndLoad(settings);
        }

        private UserSettingsModel NewModel()
        {
            UserSettingsModel model = new UserSettingsModel(_settings);
            model.CloseNow += (sender, e) => _closed++;
            return model;
        }

        private static object RunValue()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                // This returns null both when the Run key is missing and when the value is absent,
                // which lets the OK test check that the value was deleted.
                return key == null ? null : key.GetValue("PerspectiveAdjustment");
            }
        }

        [Fact]
        public void Ok_SavesTheEditedValues_AndSetsOrDeletesTheRunValue()
        {
            UserSettingsModel model = NewModel();
            model.MinutesBetweenMesages = 9;
            model.TimeToDisplayMessage = 20;
            model.ShowQuotes = false;
            model.ShowBookExcerpts = true;
            model.StartWithWindows = true;

            model.OkCommand.Execute(null);

            Assert.Equal(1, _closed);
            UserSettings loaded = UserSettings.LoadSettings();
            Assert.Equal(9, loaded.MinutesBetweenMesages);
            Assert.Equal(20, loaded.TimeToDisplayMessage);
            Assert.True(loaded.StartWithWindows);
            // The order follows SaveChanges' enum-order rebuild: Bible stays, Quotes is switched
            // off and BookExcerpts is added.
            Assert.Equal(new[] { MessageGroups.BiblePassages, MessageGroups.BookExcerpts }, loaded.MessageGroupsToDisplay.ToArray());
            // The Run value holds the quoted location of the assembly, so it contains the
            // program's executable name.
            Assert.Contains("PerspectiveAdjustment.exe", (string)RunValue());

            // The second model is built from the same _settings, which the first OK already
            // updated, so only StartWithWindows changes here.
            model = NewModel();
            model.StartWithWindows = false;
            model.OkCommand.Execute(null);

            Assert.Null(RunValue());
            Assert.False(UserSettings.LoadSettings().StartWithWindows);
        }

        [Fact]
        public void CancelWithChanges_Asks_AndNoLeavesTheSettingsAsTheyWere()
        {
            UserSettingsModel model = NewModel();
            int asked = 0;
            model.PromptToSaveChanges += (sender, e) => { asked++; e.ShouldSave = false; };
            model.MinutesBetweenMesages = 99;
            model.ShowBiblePassages = false;

            model.CancelCommand.Execute(null);

            Assert.Equal(1, asked);
            Assert.Equal(1, _closed);
            // Both the object in memory and the file keep 30, which shows that No copied nothing
            // back.
            Assert.Equal(30, _settings.MinutesBetweenMesages);
            Assert.Equal(2, _settings.MessageGroupsToDisplay.Count);
            Assert.Equal(30, UserSettings.LoadSettings().MinutesBetweenMesages);
        }

        [Fact]
        public void Ok_WhenSaveThrows_TellsTheUserAndStaysOpen()
        {
            UserSettingsModel model = NewModel();
            string shown = null;
            model.ShowMessageToUser += (sender, e) => shown = e.Message;
            model.MinutesBetweenMesages = 5;
            // A directory now occupies the settings file's path, so saving fails and OK takes its
            // failure branch.
            File.Delete(SettingsFile.Path);
            Directory.CreateDirectory(SettingsFile.Path);
            try
            {
                model.OkCommand.Execute(null);
            }
            finally
            {
                // Later tests use the same path, so the directory must go whatever the command
                // does.
                Directory.Delete(SettingsFile.Path);
            }

            Assert.NotNull(shown);
            Assert.Equal(0, _closed);
            // The failure keeps the edits: CloseNow was never raised, and the model is still
            // dirty.
            Assert.True(model.IsDirty);
        }
    }
}
