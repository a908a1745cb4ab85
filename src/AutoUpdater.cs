/*
 * Checks for a newer release and, if the user agrees, installs it. The check runs only when the
 * autoUpdate app setting is "on". It reads a version string from updateUrl, compares it with the
 * running product version, and asks the user whether to update. On yes, DownloadUpdate saves the
 * file from downloadUrl into the temp folder, and ApplyUpdate launches it elevated and then exits
 * the application. Each stage catches and logs its own exceptions, so a failure stops the chain at
 * that stage.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace RENROZA
{
    public class AutoUpdater
    {
        /// <summary>
        /// Set once per process. The "N" format gives 32 hex digits with no hyphens, and the first
        /// 8 are kept, so separate runs usually get different file names.
        /// </summary>
        private static readonly string TempFileName = "update-selnezo-smart-card-single-sign-on-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe";

        public static void CheckForUpdates()
        {
            string autoUpdate = ConfigurationManager.AppSettings["autoUpdate"];
            string currentVersion = Application.ProductVersion;
            
            Logger.LogInfo("AutoUpdater started. Current version: " + currentVersion + ", AutoUpdate setting: " + autoUpdate, "AutoUpdater");

            // The static object.Equals makes a missing key (null) fall to the disabled branch. The
            // string match is case-sensitive, so "On" also disables updates.
            if (Equals(autoUpdate, "on"))
            {
                try
                {
                    string updateUrl = ConfigurationManager.AppSettings["updateUrl"];
                    Logger.LogInfo("Checking for updates at: " + updateUrl, "AutoUpdater");

                    using (WebClient client = new WebClient())
                    {
                        // Trimming strips a trailing newline or spaces, so a response like
                        // "1.4.0\n" still parses as a Version.
                        string latestVersion = client.DownloadString(updateUrl).Trim();

                        Logger.LogInfo("Latest version from server: " + latestVersion, "AutoUpdater");

                        // Version compares numerically by component, so 1.10.0 is newer than
                        // 1.9.0. Text that does not parse on either side, such as "1.4-beta",
                        // throws and lands in the catch below.
                        if (new Version(latestVersion) > new Version(currentVersion))
                        {
                            Logger.LogInfo("Update available: " + currentVersion + " -> " + latestVersion, "AutoUpdater");
                            
                            DialogResult result = MessageBox.Show("A new version is available. Do you want to update?", "Update Available", MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {
                                Logger.LogInfo("User accepted update", "AutoUpdater");
                                // DownloadUpdate handles its own errors, so failures there never
                                // reach this method's catch.
                                DownloadUpdate();
                            }
                            else
                            {
                                Logger.LogInfo("User declined update", "AutoUpdater");
                            }
                        }
                        else
                        {
                            Logger.LogInfo("Application is up to date", "AutoUpdater");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Error checking for updates", "AutoUpdater");
                    // Failures here are only logged and written to the console; the user sees no
                    // dialog, unlike the later stages.
                    Console.WriteLine("Error checking for updates: " + ex.Message);
                }
            }
            else
            {
                Logger.LogInfo("AutoUpdate is disabled", "AutoUpdater");
            }
        }

        private static void DownloadUpdate()
        {
            try
            {
                string downloadUrl = ConfigurationManager.AppSettings["downloadUrl"];
                string tempFilePath = Path.Combine(Path.GetTempPath(), TempFileName);
                
                Logger.LogInfo("Starting update download from: " + downloadUrl, "AutoUpdater");
                Logger.LogInfo("Downloading to temporary file: " + tempFilePath, "AutoUpdater");

                using (WebClient client = new WebClient())
                {
                    // This call is synchronous and replaces any existing file at the same path.
                    client.DownloadFile(downloadUrl, tempFilePath);
                    
                    Logger.LogInfo("Update download completed successfully", "AutoUpdater");
                    ApplyUpdate(tempFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error downloading update", "AutoUpdater");
                MessageBox.Show("Error downloading update: " + ex.Message);
            }
        }

        private static void ApplyUpdate(string tempFilePath)
        {
            try
            {
                Logger.LogInfo("Applying update from: " + tempFilePath, "AutoUpdater");
                
                // Verb "runas" takes effect only with UseShellExecute true. It raises an elevation
                // prompt, and refusing that prompt makes Process.Start throw, which keeps the app
                // running.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = tempFilePath,
                    UseShellExecute = true,
                    Verb = "runas"
                };

                Logger.LogInfo("Starting update installer with elevated privileges", "AutoUpdater");
                Process.Start(psi);
                
                Logger.LogInfo("Update installer started successfully. Exiting current application.", "AutoUpdater");
                // Reached only after Process.Start returns without throwing.
                Application.Exit();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error applying update", "AutoUpdater");
                MessageBox.Show("Error applying update: " + ex.Message);
            }
        }
    }
}
