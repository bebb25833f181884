/*
 * Each read of CSV_FILE_FILTER looks the string up again in the current UI culture; GetString
 * gives null for a name the resources lack.
 */
using System.Resources;

namespace SELLELOR.Applications.MainDialog
{
    /// <summary>Strings of Resources/StringResources.resx that the code reads as properties.</summary>
    internal static class StringResources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", typeof(StringResources).Assembly);

        public static string CSV_FILE_FILTER
        {
            get { return resourceManager.GetString("CSV_FILE_FILTER"); }
        }
    }
}
