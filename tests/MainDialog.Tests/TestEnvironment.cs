using System;
using System.IO;

namespace MainDialog.Tests
{
    /// <summary>
    /// Points the per-user application data folder (where ws.data and the other stores live) at a
    /// folder made for this test run, before any store is touched.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string AppData = Init();

        private static string Init()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MainDialog.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            return dir;
        }
    }
}
