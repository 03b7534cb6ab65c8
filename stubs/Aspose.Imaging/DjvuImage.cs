// Stand-in for the Aspose.Imaging library (see Image.cs): a DjVu document, read and written
// through djvulibre's command-line tools.
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Aspose.Imaging.ImageOptions;

namespace Aspose.Imaging.FileFormats.Djvu
{
    /// <summary>
    /// Empty in this stub, unlike Aspose.Imaging's DjvuPage, which is a page image with members of
    /// its own.
    /// </summary>
    public class DjvuPage
    {
    }

    public class DjvuImage : Image
    {
        private readonly string fileName;

        internal DjvuImage(string fileName)
        {
            this.fileName = fileName;
            int count = int.Parse(DjvuLibre.Run("djvused", "-e", "n", fileName).Trim());
            Pages = new DjvuPage[count];
            for (int i = 0; i < count; i++)
                Pages[i] = new DjvuPage();
        }

        public DjvuPage[] Pages { get; private set; }

        /// <summary>
        /// PDF: every page as ddjvu renders it, with the page's text from djvutxt laid over it as
        /// invisible text, so that it can be searched and extracted. TIFF: every page in one file.
        /// </summary>
        public override void Save(string filePath, ImageOptionsBase options)
        {
            // This stub ignores MultiPageOptions, always writes every page and throws for any
            // other options, whereas Aspose.Imaging can pick pages and also saves DjVu as other
            // raster formats.
            if (options is TiffOptions)
            {
                DjvuLibre.Run("ddjvu", "-format=tiff", fileName, filePath);
            }
            else if (options is PdfOptions)
            {
                string images = Path.GetTempFileName();
                try
                {
                    DjvuLibre.Run("ddjvu", "-format=pdf", fileName, images);
                    AddText(images, filePath);
                }
                finally
                {
                    File.Delete(images);
                }
            }
            else
            {
                throw new NotSupportedException("A DjVu document is saved as PDF or TIFF only.");
            }
        }

        private void AddText(string images, string filePath)
        {
            PdfReader reader = new PdfReader(images);
            using (FileStream output = new FileStream(filePath, FileMode.Create))
            {
                PdfStamper stamper = new PdfStamper(reader, output);
                BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED);
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    string text = DjvuLibre.Run("djvutxt", "--page=" + page, fileName);
                    Rectangle size = reader.GetPageSize(page);
                    PdfContentByte over = stamper.GetOverContent(page);
                    over.BeginText();
                    over.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_INVISIBLE);
                    over.SetFontAndSize(font, 10);
                    float y = size.Height - 12;
                    foreach (string line in text.Split('\n'))
                    {
                        if (line.Trim().Length == 0)
                            continue;
                        over.SetTextMatrix(size.Left + 2, y);
                        over.ShowText(line.Trim());
                        y -= 12;
                    }
                    over.EndText();
                }
                stamper.Close();
            }
            reader.Close();
        }
    }
}
