/*
 * Runs the window's ConvertDocument on the test DjVu once for each output format and checks each
 * output file. The format index follows the order of the window's "Save as" list: 0 PDF, 1 Word, 2
 * and 3 Excel, 4 HTML, 5 to 8 JPEG, GIF, BMP and PNG, 9 TIFF, 10 PSD. Convert gives every test a
 * fresh output folder. Office outputs are opened as zip packages through Part and read as raw XML.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UglyToad.PdfPig;
using Xunit;

namespace DJVUMigrator.Tests
{
    /// <summary>ConvertDocument, one output format after another, on the test DjVu.</summary>
    public class ConversionTests
    {
        /// <summary>
        /// Sets ExportMode to the requested type before converting. Types 1 to 4 (Word, both Excel
        /// types, HTML) also get a SautinSoft.PdfFocus object set as pdfFocus. The window is
        /// disposed before the folder is returned, so the tests only read finished files.
        /// </summary>
        private static string Convert(int type)
        {
            string output = Files.NewFolder("out");
            using (Window window = new Window())
            {
                window.Set("ExportMode", type);
                if (type >= 1 && type <= 4)
                    window.Set("pdfFocus", new SautinSoft.PdfFocus());
                window.Form.ConvertDocument(0, type, output, Files.Book);
            }
            return output;
        }

        [Fact]
        public void PdfHoldsEveryPageWithItsText()
        {
            // The test book has two pages: "Hello World" on the first and "Second Page" on the
            // second. PdfPig counts pages from 1.
            string output = Convert(0);
            using (PdfDocument pdf = PdfDocument.Open(Path.Combine(output, "book.pdf")))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                Assert.Contains("Hello World", pdf.GetPage(1).Text);
                Assert.Contains("Second Page", pdf.GetPage(2).Text);
            }
        }

        [Theory]
        [InlineData(5, "jpg")]
        [InlineData(6, "gif")]
        [InlineData(7, "bmp")]
        [InlineData(8, "png")]
        public void ImagesAreOneFileAPage(int type, string extension)
        {
            string output = Convert(type);
            // The types run from 5, so subtracting 5 gives the array index. For example, type 7
            // gives index 2, which is Bmp.
            ImageFormat format = new[] { ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Png }[type - 5];
            // Names are numbered from zero, one file per page: a two-page book gives book-0 and
            // book-1 and nothing else.
            Assert.Equal(new[] { "book-0." + extension, "book-1." + extension }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            for (int page = 0; page < 2; page++)
            {
                using (Image image = Image.FromFile(Path.Combine(output, "book-" + page + "." + extension)))
                {
                    // This compares the encoder GUID, so a file saved in the wrong format under
                    // the right extension still fails.
                    Assert.Equal(format.Guid, image.RawFormat.Guid);
                    Assert.Equal(new Size(400, 300), image.Size);
                }
            }
        }

        [Fact]
        public void PsdIsOneFileAPage()
        {
            string output = Convert(10);
            Assert.Equal(new[] { "book-0.psd", "book-1.psd" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            byte[] psd = File.ReadAllBytes(Path.Combine(output, "book-1.psd"));
            Assert.Equal("8BPS", System.Text.Encoding.ASCII.GetString(psd, 0, 4));
            // Three channels of 300 rows of 400 pixels, uncompressed, after a 26-byte header and
            // four empty section lengths.
            Assert.Equal(new byte[] { 0, 3, 0, 0, 1, 44, 0, 0, 1, 144, 0, 8, 0, 3 }, psd.Skip(12).Take(14));
            // 26 + 14 + 360000 = 360040 bytes. Any compression or extra section would change the
            // length.
            Assert.Equal(26 + 14 + 3 * 400 * 300, psd.Length);
        }

        [Fact]
        public void TiffHoldsEveryPage()
        {
            string output = Convert(9);
            using (Image tiff = Image.FromFile(Path.Combine(output, "book.tiff")))
                Assert.Equal(2, tiff.GetFrameCount(FrameDimension.Page));
        }

        [Fact]
        public void WordHoldsTheTextOfEveryPage()
        {
            string output = Convert(1);
            Assert.Equal(new[] { "book.docx" }, Directory.GetFiles(output).Select(Path.GetFileName));
            string text = Part(Path.Combine(output, "book.docx"), "word/document.xml");
            // IndexOf gives -1 when the text is missing. A missing "Second Page" therefore fails
            // this ordering check, and a missing "Hello World" is caught by the next line.
            Assert.True(text.IndexOf("Hello World") < text.IndexOf("Second Page"), text);
            Assert.Contains("Hello World", text);
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void ExcelHoldsTheTextOfEveryPage(int type)
        {
            string output = Convert(type);
            Assert.Equal(new[] { "book.xlsx" }, Directory.GetFiles(output).Select(Path.GetFileName));
            // Both Excel types must give a single workbook with a sheet entry, and both pages'
            // text must be on sheet1.
            Assert.Contains("<x:sheet ", Part(Path.Combine(output, "book.xlsx"), "xl/workbook.xml"));
            string sheet = Part(Path.Combine(output, "book.xlsx"), "xl/worksheets/sheet1.xml");
            Assert.Contains("Hello World", sheet);
            Assert.Contains("Second Page", sheet);
        }

        [Fact]
        public void HtmlHoldsTheTextOfEveryPage()
        {
            string output = Convert(4);
            Assert.Equal(new[] { "book.html" }, Directory.GetFiles(output).Select(Path.GetFileName));
            string html = File.ReadAllText(Path.Combine(output, "book.html"));
            Assert.Contains("<p>Hello World</p>", html);
            Assert.Contains("<p>Second Page</p>", html);
        }

        /// <summary>
        /// Reads one entry of a zip package as text. ZipArchive.GetEntry returns null for a missing
        /// name, so a missing part makes the test throw instead of compare.
        /// </summary>
        private static string Part(string package, string name)
        {
            using (ZipArchive zip = ZipFile.OpenRead(package))
            using (StreamReader reader = new StreamReader(zip.GetEntry(name).Open()))
                return reader.ReadToEnd();
        }
    }
}
