using System.Drawing;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using Xunit;

namespace DJVUMigrator.Tests
{
    /// <summary>ReadFolderStructure, one output format after another, on the test DjVu.</summary>
    public class ConversionTests
    {
        private static string Convert(int type)
        {
            string output = Files.NewFolder("out");
            using (Window window = new Window())
            {
                window.Set("ExportMode", type);
                if (type >= 1 && type <= 4)
                    window.Set("pdfFocus", new SautinSoft.PdfFocus());
                window.Form.ReadFolderStructure(0, type, output, Files.Book);
            }
            return output;
        }

        [Fact]
        public void PdfHoldsEveryPageWithItsText()
        {
            string output = Convert(0);
            using (PdfDocument pdf = PdfDocument.Open(Path.Combine(output, "book.pdf")))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                Assert.Contains("Hello World", pdf.GetPage(1).Text);
                Assert.Contains("Second Page", pdf.GetPage(2).Text);
            }
        }
    }
}
