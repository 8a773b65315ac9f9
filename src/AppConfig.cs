/*
 * Holds the patcher's settings as plain settable properties and writes them to disk as JSON
 * through QuickJSON. SafePatcherName gives callers a title that is never null or empty.
 */
using System;
using raspPatch;

namespace rspPatcher
{
    public class AppConfig
    {
        public string PatcherName { get; set; }
        public string ApplicationName { get; set; }
        public string Parameters { get; set; }
        public string BaseDirectory { get; set; }
        public string ManifestURL { get; set; }
        public string CheckFile { get; set; }
        public SerializableColor ColorPrimary { get; set; }
        public SerializableColor ColorAlt1 { get; set; }
        public SerializableColor ColorAlt2 { get; set; }
        public string LogoURL { get; set; }
        /// <summary>
        /// Falls back to the fixed text "Patcher" when PatcherName is null or empty.
        /// </summary>
        public string SafePatcherName
        {
            get
            {
                if (!String.IsNullOrEmpty(this.PatcherName)) { return this.PatcherName; }
                return "Patcher"; 
            }
        }

        public void Save(string location)
        {
            // Creates the file, or replaces its whole contents, with the serialized settings.
            System.IO.File.WriteAllText(location, QuickJSON.Serialize(this));
        }
    }
}
