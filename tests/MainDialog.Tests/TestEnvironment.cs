using System;
using System.IO;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The tests share the device stand-ins, the stores and the one WinForms thread of Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestFramework("MainDialog.Tests.TestEnvironment", "MainDialog.Tests")]

namespace MainDialog.Tests
{
    /// <summary>
    /// Points the per-user application data folder (where ws.data and the other stores live) at a
    /// folder made for this test run, before any test runs.
    /// </summary>
    public class TestEnvironment : XunitTestFramework
    {
        public static readonly string AppData = Init();

        public TestEnvironment(IMessageSink messageSink) : base(messageSink)
        {
            Assert.NotNull(AppData);
        }

        /// <summary>Deletes the stores (the XML files beside ws.data), so a test starts with none.</summary>
        public static void ClearStores()
        {
            string stores = Path.Combine(AppData, "RDT tool");
            if (Directory.Exists(stores))
            {
                foreach (string file in Directory.GetFiles(stores, "*.xml"))
                    File.Delete(file);
            }
        }

        /// <summary>A folder made for the test run, for the folder settings.</summary>
        public static string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(AppData, "Folders", name)).FullName;
        }

        private static string Init()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MainDialog.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            return dir;
        }
    }
}
