// Stand-in for the Aspose.Imaging library (see Image.cs): the save options and enums that
// DJVUMigrator names.
namespace Aspose.Imaging
{
    public abstract class ImageOptionsBase
    {
        public ImageOptions.MultiPageOptions MultiPageOptions { get; set; }
    }
}

namespace Aspose.Imaging.ImageOptions
{
    public class MultiPageOptions
    {
    }

    /// <summary>Asks a DjVu save for all of the document's pages.</summary>
    public class DjvuMultiPageOptions : MultiPageOptions
    {
    }

    public class PdfOptions : ImageOptionsBase
    {
        public FileFormats.Pdf.PdfDocumentInfo PdfDocumentInfo { get; set; }
    }

    public class TiffOptions : ImageOptionsBase
    {
        /// <summary>
        /// ddjvu chooses the compression itself: G4 for bilevel pages, deflate for the others.
        /// </summary>
        public TiffOptions(FileFormats.Tiff.Enums.TiffExpectedFormat expectedFormat)
        {
        }
    }

    public class JpegOptions : ImageOptionsBase
    {
    }

    public class GifOptions : ImageOptionsBase
    {
    }

    /// <summary>
    /// Pages are always written as 24-bit RGB, which is what DJVUMigrator asks for here.
    /// </summary>
    public class BmpOptions : ImageOptionsBase
    {
        public int BitsPerPixel { get; set; }
    }

    /// <summary>Pages are always written as 24-bit RGB, the Truecolor type.</summary>
    public class PngOptions : ImageOptionsBase
    {
        public FileFormats.Png.PngColorType ColorType { get; set; }
    }

    public class PsdOptions : ImageOptionsBase
    {
    }
}

namespace Aspose.Imaging.FileFormats.Pdf
{
    public class PdfDocumentInfo
    {
    }
}

namespace Aspose.Imaging.FileFormats.Png
{
    public enum PngColorType
    {
        Truecolor = 2,
    }
}

namespace Aspose.Imaging.FileFormats.Tiff.Enums
{
    public enum TiffExpectedFormat
    {
        TiffDeflateBw,
    }
}
