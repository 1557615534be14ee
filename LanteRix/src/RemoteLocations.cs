/*
 * Resolves the roaming AppData folder for the product and the directory of the running assembly.
 * It also opens a target through the shell and shows failures in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using LanteRix.Types;
using System.Windows.Forms;

namespace LanteRix {
    public class RemoteLocations {
        /// <summary>
        /// Uses the Windows Forms product name as the subfolder.
        /// </summary>
        public static string GetMachineAppData()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Application.ProductName);
        }

        public static string GetApplicationPath() {
            // CodeBase is a file URI, so its local path gives the directory without the "file:" scheme.
            return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public static void BrowseTo(string target) {
            try {
                Process.Start(target);
            } catch (System.ComponentModel.Win32Exception exception) {
                // Only a Win32Exception with this exact error code is shown; any other is
                // swallowed without a message.
                if (exception.ErrorCode == -2147467259)
                    MessageBox.Show(exception.Message);
            } catch (Exception exception) {
                MessageBox.Show(exception.Message);
            }
        }
    }
}
