using System;
using System.IO;
using Xunit;

// Every test shares the one settings file that UserSettings caches, so none run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PerspectiveAdjustment.Tests
{
    /// <summary>
    /// Points the application data folder (XDG_CONFIG_HOME under Mono) at a new temporary folder
    /// before UserSettings first builds its cached path, so no test touches the user's own file.
    /// </summary>
    internal static class SettingsFile
    {
        public static readonly string Path;

        static SettingsFile()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PerspectiveAdjustment.Tests." + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Path = System.IO.Path.Combine(folder, "PerspectiveAdjustment.config");
        }

        /// <summary>
        /// Saves the settings and loads them back, as the program does at its next start. Being a
        /// member of this class, it runs the static constructor first.
        /// </summary>
        public static UserSettings SaveAndLoad(UserSettings settings)
        {
            settings.Save();
            return UserSettings.LoadSettings();
        }
    }
}
