using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DJVUMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Set from the UI to stop waiting on the converter; Exec checks it after each line of
        /// error output it logs.
        /// </summary>
        private bool cAbort;

        //stores the BOX_ID for the current record, retrieved from the dc.xml
        private string GetBOX_ID(string strContent, out string strBoxID)
        {
            // The box id stays empty when the content is null or empty, has no tag, or parsing
            // throws.
            strBoxID = "";
            if (!string.IsNullOrEmpty(strContent))
            {
                try
                {
                    var intStart = strContent.IndexOf("<BOX_ID>");
                    if (intStart >= 0)
                    {
                        var intEnd = strContent.IndexOf("</BOX_ID>", intStart + 8);
                        if (intEnd > intStart && (intEnd - intStart - 8) > 0)
                        {
                            strBoxID = (strContent.Substring(intStart + 8, intEnd - intStart - 8)).Trim();
                            strContent = strContent.Substring(intEnd + 9);
                        }
                    }
                }
                catch
                {
                }
            }

            // The caller gets the remaining text so it can keep scanning; it is unchanged when no
            // id was found.
            return strContent;
        }

        // runs an external program with the given arguments and returns or logs its error output
        private string Exec(string strExePath, string arguments, bool CheckOutput = false)
        {
            var Info = new ProcessStartInfo(strExePath, arguments);
            Info.UseShellExecute = false;
            Info.CreateNoWindow = true;
            Info.RedirectStandardOutput = true;
            Info.RedirectStandardError = true;
            string strOutput = null;
            StreamReader strRead = null;
            try
            {
                var newProcess = Process.Start(Info);
                // Standard output is drained in the background, so a talkative program never
                // blocks on a full pipe.
                newProcess.BeginOutputReadLine();
                if (CheckOutput)
                {
                    // Error output is read line by line, until the converter closes it, so each
                    // line reaches the log while the converter is still running.
                    strRead = newProcess.StandardError;
                    while (true)
                    {
                        strOutput = strRead.ReadLine();
                        WriteLog(strOutput);
                        if (strOutput == null)
                        {
                            break;
                        }

                        if (cAbort) break;
                        // Pumps window messages so the form stays responsive and an abort click
                        // can set cAbort.
                        Application.DoEvents();
                    }
                }
                else
                {
                    strRead = newProcess.StandardError;
                    strOutput = strRead.ReadToEnd();
                    newProcess.WaitForExit();
                }
                
                newProcess.Close();
            }
            catch (Exception exc)
            {
                // Start or read failures are shown to the user, and an empty string is returned
                // instead of throwing.
                MessageBox.Show(exc.Message, Txt.cTitle_Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                strOutput = string.Empty;
            }
            finally
            {
                // The reader is null if the process never started.
                if (strRead != null)
                {
                    strRead.Close();
                    strRead.Dispose();
                }
            }

            return strOutput;
        }
    }
}
