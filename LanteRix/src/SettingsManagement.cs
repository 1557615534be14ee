/*
 * Serializes settings objects to XML files and reads them back. It also builds a settings file
 * path from the application name and execution mode.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using LanteRix.Types;
using System.Windows.Forms;

namespace LanteRix {
    public static class SettingsManagement {
        public static void SaveSettings<T>(T settings, string filename) {
            FileInfo fi = new FileInfo(filename);
            if (!Directory.Exists(fi.DirectoryName)) Directory.CreateDirectory(fi.DirectoryName);

             // Serializes by the runtime type, so a derived instance is written with its own
             // members, while LoadSettings reads back by T.
             XmlSerializer xmlSerializer = new XmlSerializer(settings.GetType());
             // Overwrites any existing file.
             StreamWriter streamWriter = new StreamWriter(filename);
             try {
                xmlSerializer.Serialize(streamWriter, settings);
             } finally {
                if (streamWriter != null) streamWriter.Dispose();
             }
        }

        public static T LoadSettings<T>(string filename) where T:class {
            // A missing file throws, while a file that is present but unreadable or malformed
            // returns null from the catch below.
            if (!File.Exists(filename)) throw new FileNotFoundException();

             XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
             StreamReader streamReader = new StreamReader(filename);
             try {
                // DTDs are refused, and no resolver fetches external resources.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                return (T)xmlSerializer.Deserialize(XmlReader.Create(streamReader, readerSettings));
             } catch (Exception) {
                return null;
             } finally {
                if (streamReader != null) streamReader.Dispose();
             }
        }
        public static string GetAppDataPath(string subfolders) {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), subfolders);
        }
        public static string GetSettingsFilePath(string appName, ExecutionMode executionMode) {
            string settingsPath = string.Empty;
            switch (executionMode) {
                case ExecutionMode.Default:
                case ExecutionMode.Installed:
                case ExecutionMode.Debug:
                    // Example: appName "Foo" gives "<AppData>\<ProductName>\Foo\Settings.xml", and
                    // PortableApps gives "<exe dir>\Data\Settings\FooSettings.xml".
                    settingsPath = Path.Combine(RemoteLocations.GetMachineAppData(), string.Format("{0}\\Settings.xml", appName));
                    break;
                case ExecutionMode.PortableApps:
                    settingsPath = Path.Combine(RemoteLocations.GetApplicationPath(), string.Format("Data\\Settings\\{0}Settings.xml", appName));
                    break;
            }
            // None matches no case and yields an empty string.
            return settingsPath.Replace("/", string.Empty);
        }
    }
}
