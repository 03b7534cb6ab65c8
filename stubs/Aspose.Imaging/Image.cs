// Stand-in for the Aspose.Imaging library (no registry serves it). Only the members that
// DJVUMigrator calls exist. DjVu work is handed to djvulibre's ddjvu, djvused and djvutxt,
// page images to System.Drawing and the PDF text layer to iTextSharp.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Aspose.Imaging
{
    /// <summary>
    /// A loaded image: a DjVu document or a TIFF file, told apart by the first bytes of the file.
    /// </summary>
    public abstract class Image : IDisposable
    {
        public static Image Load(string filePath)
        {
            byte[] head = new byte[8];
            using (FileStream stream = File.OpenRead(filePath))
            {
                stream.Read(head, 0, head.Length);
            }
            string magic = Encoding.ASCII.GetString(head);
            if (magic.StartsWith("AT&TFORM"))
                return new FileFormats.Djvu.DjvuImage(filePath);
            if (magic.StartsWith("II*\0") || magic.StartsWith("MM\0*"))
                return new FileFormats.Tiff.TiffImage(filePath);
            throw new NotSupportedException("Neither a DjVu nor a TIFF file: " + filePath);
        }

        public abstract void Save(string filePath, ImageOptionsBase options);

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Runs one of djvulibre's command-line tools and returns what it printed; a failure throws.
    /// </summary>
    internal static class DjvuLibre
    {
        public static string Run(string program, params string[] arguments)
        {
            StringBuilder line = new StringBuilder();
            foreach (string argument in arguments)
                line.Append(" \"").Append(argument).Append('"');
            ProcessStartInfo info = new ProcessStartInfo(program, line.ToString());
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException(program + " failed: " + error.Result.Trim());
                return output;
            }
        }
    }
}
