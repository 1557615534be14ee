/*
 * Writes exception details to a new timestamped text file. Both public overloads reduce an
 * exception to a message, a stack trace and a title. The private writer picks a folder by
 * execution mode, creates it if needed, then appends four labelled lines.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;
using LanteRix.Types;

namespace LanteRix {
    public static class ErrorHandler {
        /// <summary>
        /// Handler for thread exceptions; its title puts "Unhandled Exception: " in front of the
        /// exception source.
        /// </summary>
        public static void LogErrors(Object sender, ThreadExceptionEventArgs e, ExecutionMode executionMode, string applicationName) {
            WriteToErrorLog(e.Exception.Message, e.Exception.StackTrace,
                "Unhandled Exception: " + e.Exception.Source, executionMode, applicationName);
        }

        public static void LogErrors(Exception e, ExecutionMode executionMode, string applicationName) {
            WriteToErrorLog(e.Message, e.StackTrace, e.Source, executionMode, applicationName);
        }

        /// <summary>
        /// Default, Installed and Debug log under roaming AppData; PortableApps logs beside the
        /// executable.
        /// </summary>
        private static void WriteToErrorLog(string msg, string stkTrace, string title, ExecutionMode executionMode, string applicationName) {
            string path = string.Empty; 
            switch (executionMode) {
                case ExecutionMode.Default:
                case ExecutionMode.Installed:
                case ExecutionMode.Debug:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
                case ExecutionMode.PortableApps:
                    path = RemoteLocations.GetApplicationPath();
                    break;
            }

            // Example: application "Foo" under Installed gives "<AppData>\Foo\Errors\", and
            // forward slashes are stripped from the whole path. With None the switch leaves path
            // empty, so the folder is relative to the working directory.
            path = Path.Combine(path, string.Format("{0}\\Errors\\", applicationName)).Replace("/", string.Empty);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            // The timestamp goes down to the second, so two errors within the same second share
            // one file and append in turn.
            string timestamp = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            string filename = Path.Combine(path, string.Format("errlog {0}.txt", timestamp));
            // Opening here creates the file if it is absent, without truncating an existing one.
            using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite)) {
                StreamWriter streamWriter = new StreamWriter(fs);
                streamWriter.Close();
            }

            using (FileStream fs1 = new FileStream(filename, FileMode.Append, FileAccess.Write)) {
                StreamWriter writer = new StreamWriter(fs1);
                writer.Write("Title: " + title + "\r\n");
                writer.Write("Message: " + msg + "\r\n");
                writer.Write("Date/Time: " + DateTime.Now + "\r\n");
                writer.Write("StackTrace: " + stkTrace + "\r\n");
                writer.Close();
            }
        }        
    }
}
