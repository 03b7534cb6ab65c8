/*
 * Converts one DjVu document into the output format picked by a numeric saving type and writes the
 * results into a target folder. Each branch first produces either a PDF or a multi-page TIFF. When
 * the optimise-file-size checkbox is ticked, it does this by handing a command string to
 * RunBackgroundOperation; otherwise it loads the document with Aspose.Imaging and saves it
 * directly. PDF results may then be rewritten by manipulatePdf, and for Word, Excel and HTML they
 * are turned into the final file by the shared pdfFocus object before the intermediate PDF is
 * deleted. TIFF results are either kept whole or split frame by frame into JPEG, GIF, BMP, PNG or
 * PSD files, each optionally passed through AddWatermark, with UpdateProgress told about the
 * document and each page.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Aspose.Imaging.ImageOptions;
using Aspose.Imaging.FileFormats.Tiff.Enums;
using SautinSoft;

namespace DJVUMigrator
{
   public partial class MainWindow : Form
    {


       /// <summary>
       /// Converts the document at strDocumentPath into folderPath according to iSavingType. Values
       /// 0 to 10 each have a branch; any other value only reports progress and returns. num is
       /// reported to UpdateProgress as num + 1, so a zero-based document index shows as 1, 2, 3
       /// and so on. The method returns normally whether or not any output was written.
       /// </summary>
       public void ConvertDocument(int num, int iSavingType, string folderPath, string strDocumentPath)
       {
           // Everything below sits in one try whose catch is empty, so any exception ends the
           // conversion silently. Files written before the failure stay in place, and the deletes
           // of intermediate PDF or TIFF files at the end of each branch are skipped.
           try
           {
               // Reported before any work starts, with -1 as the second argument where the
               // per-page loops below pass a 1-based page number, so the document shows up in
               // progress even if conversion fails straight after.
               UpdateProgress((num + 1), -1);

               // Starts as the full input path and is trimmed below. Despite its name, it ends up
               // holding the path of the document itself, not a folder, and it is the path handed
               // to both conversion routes.
               string strSplitDjvuFolderPath = strDocumentPath;

               try
               {
                   // Cuts the path at the last ".tif", so "C:\docs\book.djvu.tif" becomes
                   // "C:\docs\book.djvu" and "x.tif.djvu" becomes "x". A ".tiff" ending is cut the
                   // same way. If ".tif" is absent, LastIndexOf gives -1, Substring(0, -1) throws
                   // ArgumentOutOfRangeException, the empty catch swallows it, and the path stays
                   // unchanged.
                   strSplitDjvuFolderPath = strSplitDjvuFolderPath.Substring(0, strSplitDjvuFolderPath.LastIndexOf(".tif"));
               }
               catch
               {
               }



               // Base name used for every output file this call writes. It stays empty if the
               // steps below find nothing to take.
               string stringResult = string.Empty;
               try
               {
                   // Only Path.DirectorySeparatorChar is looked for. A path without that character
                   // leaves stringResult empty, so outputs would be named from the extension
                   // alone, such as "folder\.pdf".
                   int i = strSplitDjvuFolderPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                   if (i != -1)
                   {
                       stringResult = strSplitDjvuFolderPath.Substring(i + 1);
                   }
                   // Drops the last extension from the file name: "book.djvu" becomes "book",
                   // "my.book.djvu" becomes "my.book", and a name with no dot is kept whole.
                   i = stringResult.LastIndexOf('.');
                   if (i != -1)
                   {
                       stringResult = stringResult.Substring(0, i);
                   }
               }
               catch
               {
               }




               // Saving type 0 keeps the PDF as the final output. The same PDF step is repeated in
               // types 1 to 4, where it is only an intermediate file.
               if (iSavingType == 0)
               {
                   // Output path is folderPath, the separator, the base name and ".pdf". For
                   // example, "C:\out" and "book" give "C:\out\book.pdf". Any existing file of
                   // that name is overwritten by both routes below.
                   string filename = string.Concat(folderPath, System.IO.Path.DirectorySeparatorChar, stringResult, @".pdf");


                   // Chooses between the external command route and the in-process Aspose route.
                   // Only one of them runs, and both aim to leave a PDF at filename.
                   if (cbxOptimiseFileSize.Checked)
                   {
                       // Any failure while building or running the command is swallowed here.
                       // Control then reaches the File.Exists check below, which skips
                       // post-processing if no PDF appeared.
                       try
                       {
                           // Stays empty when neither compression radio button is checked, so the
                           // command then carries only the fixed options and the resolution.
                           string str_imageCompressionOption = string.Empty;
                           // Fixed word placed directly after the fixed options, ahead of any
                           // compression fragment.
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           // With tbxImageCompression.Value at 3 and nbValueImageSize at 50, the
                           // fragment becomes " -f 3 -s 50".
                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           // Checked after the first radio button, so if both were checked this
                           // later assignment wins. This fragment carries only -f with the text
                           // box's raw text and has no -s part.
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           // dc_num is reused here. The image size has already been turned into
                           // text above, so overwriting it with the resolution loses nothing.
                           dc_num = this.nbValueResolution.Value;
                           // Continuing the example with resolution 300, input "C:\docs\book.djvu"
                           // and output "C:\out\book.pdf", the string is " -z=1 -y=0.5 -v=8 image
                           // -f 3 -s 50 -d=300 -m=0 -o=C:\docs\book.djvu C:\out\book.pdf". The
                           // trimmed input path follows -o= and the output path comes last.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filename;

                           // The first argument is a fixed label prefix and the second is the
                           // command string built above. The same call, with only the final path
                           // changed, is made in every branch.
                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       // Image.Load runs outside the try, so the finally below only disposes an
                       // image that actually loaded. If the loaded image is not a DjvuImage, the
                       // cast throws InvalidCastException, which ends the call through the outer
                       // catch.
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           // Each save gets fresh options objects, so no settings carry over
                           // between documents or branches.
                           Aspose.Imaging.ImageOptions.PdfOptions saveOptions = new Aspose.Imaging.ImageOptions.PdfOptions();
                           // An empty PdfDocumentInfo is attached, so the PDF gets no title or
                           // author from this code.
                           saveOptions.PdfDocumentInfo = new Aspose.Imaging.FileFormats.Pdf.PdfDocumentInfo();
                           // Sets the multi-page options the DjVu-to-PDF save uses. They are built
                           // with their parameterless constructor, so no page selection is made
                           // here.
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filename, saveOptions);
                       }
                       finally
                       {
                           // Runs even when Save throws, releasing the loaded DjVu image before
                           // the exception reaches the outer catch.
                           if (image != null) image.Dispose();
                       }
                   }


                   // This post-processing depends on webOptimization, not on the checkbox
                   // tested above, so each can be on without the other. It only runs if the PDF
                   // was actually produced.
                   if ((System.IO.File.Exists(filename)) && (webOptimization))
                   {
                       // The temp file name is fixed and the same for every call, so each run
                       // reuses one file in the system temp folder.
                       string tempLocation = System.IO.Path.GetTempPath();
                       tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.pdf";
                       // Removing any leftover first means the existence check after manipulatePdf
                       // can only see output from this run, never a file left by an earlier
                       // document.
                       if (System.IO.File.Exists(tempLocation))
                           System.IO.File.Delete(tempLocation);
                       // manipulatePdf reads the PDF at filename and is expected to write its
                       // result to tempLocation. Success is judged only by whether that file
                       // exists afterwards.
                       this.manipulatePdf(filename, tempLocation);
                       // The original PDF is replaced only when a result appeared. Otherwise the
                       // unmodified PDF stays as the output.
                       if (System.IO.File.Exists(tempLocation))
                       {
                           // Delete and then Copy with overwrite replaces the PDF in place. The
                           // copy in the temp folder is left there and is removed at the start of
                           // the next run.
                           System.IO.File.Delete(filename);
                           System.IO.File.Copy(tempLocation, filename, true);
                       }
                   }

               }
               else if (iSavingType == 1)
               {
                   // Saving type 1 produces a Word file. The PDF built below, including the
                   // optional command route and the manipulatePdf step, is the same as in type 0,
                   // but it is deleted once the .docx has been written.
                   string filename = string.Concat(folderPath, System.IO.Path.DirectorySeparatorChar, stringResult, @".pdf");


                   // Same two routes as in type 0, writing the same intermediate PDF path.
                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filename;

                           // If this step fails silently and no PDF is written, pdfFocus still
                           // opens filename below. Whatever it does with a missing file, any
                           // exception ends in the outer catch.
                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       // Same direct Aspose save as in type 0. A cast or load failure skips the
                       // Word conversion entirely.
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           Aspose.Imaging.ImageOptions.PdfOptions saveOptions = new Aspose.Imaging.ImageOptions.PdfOptions();
                           saveOptions.PdfDocumentInfo = new Aspose.Imaging.FileFormats.Pdf.PdfDocumentInfo();
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filename, saveOptions);
                       }

                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // The manipulatePdf pass runs before pdfFocus reads the PDF, so its changes
                   // reach the Word conversion.
                   if ((System.IO.File.Exists(filename)) && (webOptimization))
                   {
                       string tempLocation = System.IO.Path.GetTempPath();
                       tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.pdf";
                       if (System.IO.File.Exists(tempLocation))
                           System.IO.File.Delete(tempLocation);
                       this.manipulatePdf(filename, tempLocation);
                       if (System.IO.File.Exists(tempLocation))
                       {
                           System.IO.File.Delete(filename);
                           System.IO.File.Copy(tempLocation, filename, true);
                       }
                   }

                   // The Word file sits beside the intermediate PDF with the same base name, for
                   // example "C:\out\book.docx".
                   string filenameWord = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".docx";

                   // pdfFocus reads the intermediate PDF. If OpenPdf throws, the outer catch
                   // skips the Delete below and the PDF stays in folderPath.
                   pdfFocus.OpenPdf(filename);
                   // The conversion runs only when pdfFocus reports at least one page. A zero-page
                   // result leaves no .docx, but the PDF is still closed and deleted.
                   if (pdfFocus.PageCount > 0)
                   {
                       pdfFocus.ToWord(filenameWord);
                   }
                   // ClosePdf comes before the Delete below, ending pdfFocus's use of the PDF
                   // before it is removed.
                   pdfFocus.ClosePdf();

                   // Removes the intermediate PDF, so only the Word file remains in folderPath on
                   // success.
                   System.IO.File.Delete(filename);
               }
               else if (iSavingType == 2)
               {
                   // Saving type 2 produces an Excel file. It uses the same PDF path and the same
                   // preparation steps as types 0 and 1.
                   string filename = string.Concat(folderPath, System.IO.Path.DirectorySeparatorChar, stringResult, @".pdf");


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filename;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           Aspose.Imaging.ImageOptions.PdfOptions saveOptions = new Aspose.Imaging.ImageOptions.PdfOptions();
                           saveOptions.PdfDocumentInfo = new Aspose.Imaging.FileFormats.Pdf.PdfDocumentInfo();
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filename, saveOptions);
                       }

                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // Same replacement through the shared temp PDF as in type 0. It happens before
                   // pdfFocus opens the file.
                   if ((System.IO.File.Exists(filename)) && (webOptimization))
                   {
                       string tempLocation = System.IO.Path.GetTempPath();
                       tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.pdf";
                       if (System.IO.File.Exists(tempLocation))
                           System.IO.File.Delete(tempLocation);
                       this.manipulatePdf(filename, tempLocation);
                       if (System.IO.File.Exists(tempLocation))
                       {
                           System.IO.File.Delete(filename);
                           System.IO.File.Copy(tempLocation, filename, true);
                       }
                   }

                   // Output is the base name with ".xlsx" in folderPath.
                   string filenameExcel = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".xlsx";

                   pdfFocus.OpenPdf(filename);
                   // As with Word, an empty page count means no spreadsheet is written, while the
                   // PDF is still deleted below.
                   if (pdfFocus.PageCount > 0)
                   {
                       pdfFocus.ToExcel(filenameExcel);
                   }
                   pdfFocus.ClosePdf();

                   // Deletion only happens if everything above succeeded; any earlier exception
                   // leaves the intermediate PDF behind.
                   System.IO.File.Delete(filename);
               }
               else if (iSavingType == 3)
               {
                   // Saving type 3 runs the same steps as type 2 and writes the same .xlsx name,
                   // so the two types give identical results.
                   string filename = string.Concat(folderPath, System.IO.Path.DirectorySeparatorChar, stringResult, @".pdf");


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;

                           }

                           dc_num = this.nbValueResolution.Value;
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filename;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           Aspose.Imaging.ImageOptions.PdfOptions saveOptions = new Aspose.Imaging.ImageOptions.PdfOptions();
                           saveOptions.PdfDocumentInfo = new Aspose.Imaging.FileFormats.Pdf.PdfDocumentInfo();
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filename, saveOptions);
                       }

                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   if ((System.IO.File.Exists(filename)) && (webOptimization))
                   {
                       string tempLocation = System.IO.Path.GetTempPath();
                       tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.pdf";
                       if (System.IO.File.Exists(tempLocation))
                           System.IO.File.Delete(tempLocation);
                       this.manipulatePdf(filename, tempLocation);
                       if (System.IO.File.Exists(tempLocation))
                       {
                           System.IO.File.Delete(filename);
                           System.IO.File.Copy(tempLocation, filename, true);
                       }
                   }



                   // Same spreadsheet path as type 2: any earlier .xlsx with this base name is
                   // overwritten.
                   string filenameExcel = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".xlsx";

                   pdfFocus.OpenPdf(filename);
                   if (pdfFocus.PageCount > 0)
                   {
                       pdfFocus.ToExcel(filenameExcel);
                   }
                   pdfFocus.ClosePdf();

                   System.IO.File.Delete(filename);
               }

               else if (iSavingType == 4)
               {
                   // Saving type 4 produces HTML through the same intermediate PDF.
                   string filename = string.Concat(folderPath, System.IO.Path.DirectorySeparatorChar, stringResult, @".pdf");


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;

                           }

                           dc_num = this.nbValueResolution.Value;
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filename;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           Aspose.Imaging.ImageOptions.PdfOptions saveOptions = new Aspose.Imaging.ImageOptions.PdfOptions();
                           saveOptions.PdfDocumentInfo = new Aspose.Imaging.FileFormats.Pdf.PdfDocumentInfo();
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filename, saveOptions);
                       }

                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   if ((System.IO.File.Exists(filename)) && (webOptimization))
                   {
                       string tempLocation = System.IO.Path.GetTempPath();
                       tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.pdf";
                       if (System.IO.File.Exists(tempLocation))
                           System.IO.File.Delete(tempLocation);
                       this.manipulatePdf(filename, tempLocation);
                       if (System.IO.File.Exists(tempLocation))
                       {
                           System.IO.File.Delete(filename);
                           System.IO.File.Copy(tempLocation, filename, true);
                       }
                   }


                   // The HTML file takes the base name with ".html", for example
                   // "C:\out\book.html".
                   string filenameHtml = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".html";

                   pdfFocus.OpenPdf(filename);
                   // ToHtml runs only for a PDF with pages. Any further files pdfFocus may write
                   // alongside the HTML depend on pdfFocus itself.
                   if (pdfFocus.PageCount > 0)
                   {
                       pdfFocus.ToHtml(filenameHtml);
                   }
                   pdfFocus.ClosePdf();

                   // The PDF is removed only after ClosePdf, as in the Word branch.
                   System.IO.File.Delete(filename);
               }

               else if (iSavingType == 5)
               {
                   // Saving type 5 writes JPEG pages. A multi-page TIFF is written first at
                   // folderPath with the base name and ".tiff", the same path that type 9 keeps as
                   // its final output, and here it is split and then deleted.
                   string filenameTemp = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // Same command as in the PDF branches, but the output path is the
                           // temporary TIFF instead of a PDF.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTemp;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       // Direct route for the TIFF branches: the DjVu is loaded the same way as
                       // for PDF, then saved as TIFF.
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           // TiffOptions is built for the TiffDeflateBw expected format. The same
                           // option is used in every TIFF branch, so the intermediate TIFF always
                           // has that format whichever image type is produced from it.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTemp, saveOptions);
                           image.Dispose();
                       }
                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }

                   // Loads the intermediate TIFF whichever route wrote it. If the file is missing
                   // or is not a TiffImage, the exception ends the call through the outer catch,
                   // and any temporary TIFF is left in folderPath.
                   Aspose.Imaging.FileFormats.Tiff.TiffImage source_image = (Aspose.Imaging.FileFormats.Tiff.TiffImage)Aspose.Imaging.Image.Load(filenameTemp); try
                   {
                       int index = 0;
                       // Frames are visited in stored order, and each frame becomes one output
                       // file.
                       foreach (Aspose.Imaging.FileFormats.Tiff.TiffFrame source_frame in source_image.Frames)
                       {
                           // The page number passed to UpdateProgress is 1-based: the first frame
                           // reports 1.
                           UpdateProgress(num + 1, index + 1);

                           // File names use the zero-based index: three pages give "book-0.jpg",
                           // "book-1.jpg" and "book-2.jpg".
                           string filenameJpgNew = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".jpg";
                           // Saved with default JpegOptions, so quality and other settings come
                           // from Aspose's defaults.
                           source_frame.Save(filenameJpgNew, new JpegOptions());
                           // The index is incremented after the name is built, so filenameJpgNew
                           // below still refers to this frame's file.
                           index++;


                           // Runs only when the JPEG exists and webOptimization is set. It uses a
                           // separate fixed temp name, "tempFile.jpg", cleared first for the same
                           // reason as the PDF temp file.
                           if ((System.IO.File.Exists(filenameJpgNew)) && (webOptimization))
                           {
                               string tempLocation = System.IO.Path.GetTempPath();
                               tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.jpg";
                               if (System.IO.File.Exists(tempLocation))
                                   System.IO.File.Delete(tempLocation);
                               // Calls AddWatermark with the text "Web Optimization", the page
                               // file, the temp output and 0. The other branches pass 1 for GIF, 2
                               // for BMP, 3 for PNG and 4 for TIFF.
                               AddWatermark(filenameJpgNew, @"Web Optimization", tempLocation, 0);
                               // The page file is replaced only if AddWatermark produced the temp
                               // file; otherwise the plain JPEG stays.
                               if (System.IO.File.Exists(tempLocation))
                               {
                                   System.IO.File.Delete(filenameJpgNew);
                                   System.IO.File.Copy(tempLocation, filenameJpgNew, true);
                               }
                           }

                       }
                   }
                   finally
                   {
                       // Releases the intermediate TIFF before the Delete below removes it.
                       if (source_image != null) source_image.Dispose();
                   }

                   // Leaves only the per-page JPEGs. It is skipped if any page failed, because the
                   // exception jumps to the outer catch.
                   System.IO.File.Delete(filenameTemp);

               }
               else if (iSavingType == 6)
               {
                   // Saving type 6 writes one GIF per page, following the same steps as the JPEG
                   // branch.
                   string filenameTemp = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";

                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // The command output goes to the temporary TIFF, as in type 5.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTemp;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);

                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath); try
                       {
                           // Same TiffDeflateBw intermediate as the other TIFF branches.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTemp, saveOptions);
                           image.Dispose();
                       }

                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // Same load and cast as in type 5. A failure here leaves the temporary TIFF in
                   // place.
                   Aspose.Imaging.FileFormats.Tiff.TiffImage source_image = (Aspose.Imaging.FileFormats.Tiff.TiffImage)Aspose.Imaging.Image.Load(filenameTemp); try
                   {
                       int index = 0;
                       foreach (Aspose.Imaging.FileFormats.Tiff.TiffFrame source_frame in source_image.Frames)
                       {
                           UpdateProgress(num + 1, index + 1);

                           // Names follow the pattern "book-0.gif", "book-1.gif" and so on, using
                           // the zero-based index.
                           string filenameGifNew = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".gif";
                           // GifOptions is created with defaults for every frame.
                           source_frame.Save(filenameGifNew, new Aspose.Imaging.ImageOptions.GifOptions());
                           index++;


                           // Watermark step for GIF pages, using its own fixed temp name
                           // "tempFile.gif".
                           if ((System.IO.File.Exists(filenameGifNew)) && (webOptimization))
                           {
                               string tempLocation = System.IO.Path.GetTempPath();
                               tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.gif";
                               if (System.IO.File.Exists(tempLocation))
                                   System.IO.File.Delete(tempLocation);
                               // Passes 1 as the last argument for GIF pages.
                               AddWatermark(filenameGifNew, @"Web Optimization", tempLocation, 1);
                               if (System.IO.File.Exists(tempLocation))
                               {
                                   System.IO.File.Delete(filenameGifNew);
                                   System.IO.File.Copy(tempLocation, filenameGifNew, true);
                               }
                           }

                       }
                   }
                   finally
                   {
                       if (source_image != null) source_image.Dispose();
                   }

                   // The intermediate TIFF is deleted after source_image has been disposed in the
                   // finally above.
                   System.IO.File.Delete(filenameTemp);
               }
               else if (iSavingType == 7)
               {
                   // Saving type 7 writes one BMP per page through the same intermediate TIFF.
                   string filenameTemp = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // Command output again targets the temporary TIFF path.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTemp;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);


                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           // Same TiffDeflateBw intermediate format.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTemp, saveOptions);
                           image.Dispose();
                       }
                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // Load and cast of the intermediate TIFF; failure ends the call with the TIFF
                   // left behind.
                   Aspose.Imaging.FileFormats.Tiff.TiffImage source_image = (Aspose.Imaging.FileFormats.Tiff.TiffImage)Aspose.Imaging.Image.Load(filenameTemp);
                   try
                   {
                       int index = 0;
                       foreach (Aspose.Imaging.FileFormats.Tiff.TiffFrame source_frame in source_image.Frames)
                       {
                           UpdateProgress(num + 1, index + 1);

                           // A new BmpOptions is made for each frame, so each page gets the
                           // setting applied below.
                           Aspose.Imaging.ImageOptions.BmpOptions objBMPOptions = new BmpOptions();
                           string filenameBmpNew = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".bmp";
                           // Each page is written at 24 bits per pixel, whatever depth the TIFF
                           // frame has.
                           objBMPOptions.BitsPerPixel = 24;
                           source_frame.Save(filenameBmpNew, objBMPOptions);
                           // Incremented after use, so filenameBmpNew still names this page's
                           // file.
                           index++;


                           // Watermark step for BMP pages with temp file "tempFile.bmp".
                           if ((System.IO.File.Exists(filenameBmpNew)) && (webOptimization))
                           {
                               string tempLocation = System.IO.Path.GetTempPath();
                               tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.bmp";

                               if (System.IO.File.Exists(tempLocation))
                                   System.IO.File.Delete(tempLocation);
                               // Passes 2 as the last argument for BMP pages.
                               AddWatermark(filenameBmpNew, @"Web Optimization", tempLocation, 2);
                               if (System.IO.File.Exists(tempLocation))
                               {
                                   System.IO.File.Delete(filenameBmpNew);
                                   System.IO.File.Copy(tempLocation, filenameBmpNew, true);
                               }
                           }

                       }
                   }
                   finally
                   {
                       if (source_image != null) source_image.Dispose();
                   }

                   // Deletes the temporary TIFF once every page has been written.
                   System.IO.File.Delete(filenameTemp);

               }
               else if (iSavingType == 8)
               {
                   // Saving type 8 writes one PNG per page through the same intermediate TIFF.
                   string filenameTemp = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // The command writes to the temporary TIFF.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTemp;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);



                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);

                       try
                       {
                           // Same TiffDeflateBw intermediate format.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTemp, saveOptions);
                           image.Dispose();
                       }
                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // Load and cast of the intermediate TIFF; failure leaves it in folderPath.
                   Aspose.Imaging.FileFormats.Tiff.TiffImage source_image = (Aspose.Imaging.FileFormats.Tiff.TiffImage)Aspose.Imaging.Image.Load(filenameTemp);
                   try
                   {
                       int index = 0;
                       foreach (Aspose.Imaging.FileFormats.Tiff.TiffFrame source_frame in source_image.Frames)
                       {
                           UpdateProgress(num + 1, index + 1);

                           // New PngOptions for each frame, configured below before the save.
                           Aspose.Imaging.ImageOptions.PngOptions objPNGOptions = new PngOptions();
                           string filenamePngNew = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".png";
                           // Truecolor is the PNG color type for RGB without an alpha channel, so
                           // every page is written as colour RGB.
                           objPNGOptions.ColorType = Aspose.Imaging.FileFormats.Png.PngColorType.Truecolor;

                           source_frame.Save(filenamePngNew, objPNGOptions);
                           // Increment after the save, as in the other page loops.
                           index++;


                           // Watermark step for PNG pages with temp file "tempFile.png".
                           if ((System.IO.File.Exists(filenamePngNew)) && (webOptimization))
                           {
                               string tempLocation = System.IO.Path.GetTempPath();
                               tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.png";
                               if (System.IO.File.Exists(tempLocation))
                                   System.IO.File.Delete(tempLocation);
                               // Passes 3 as the last argument for PNG pages.
                               AddWatermark(filenamePngNew, @"Web Optimization", tempLocation, 3);
                               if (System.IO.File.Exists(tempLocation))
                               {
                                   System.IO.File.Delete(filenamePngNew);
                                   System.IO.File.Copy(tempLocation, filenamePngNew, true);
                               }
                           }

                       }
                   }
                   finally
                   {
                       if (source_image != null) source_image.Dispose();
                   }

                   // The temporary TIFF is deleted last, after all PNGs exist.
                   System.IO.File.Delete(filenameTemp);
               }
               else if (iSavingType == 9)
               {
                   // Saving type 9 keeps the multi-page TIFF as the final output. There is no
                   // per-page split, no per-page progress call and no webOptimization step in this
                   // branch.
                   string filenameTiff = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";
                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // Here the command's output path is the final TIFF, not a temporary
                           // file.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTiff;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           // Same TiffDeflateBw option as the intermediate TIFFs of the other
                           // branches, so this output matches them.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTiff, saveOptions);
                       }
                       finally
                       {
                           // Disposes the DjVu image after the save, or when it fails.
                           if (image != null) image.Dispose();
                       }
                   }
               }

               else if (iSavingType == 10)
               {
                   // Saving type 10 writes one PSD per page. Each frame is first saved as its own
                   // TIFF, optionally watermarked, then converted to PSD.
                   string filenameTemp = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @".tiff";


                   if (cbxOptimiseFileSize.Checked)
                   {
                       try
                       {
                           string str_imageCompressionOption = string.Empty;
                           string str_lblType = @"image";
                           decimal dc_num = 0;

                           if (rbImageCompression.Checked)
                           {
                               string str_IFD = this.tbxImageCompression.Value.ToString();
                               dc_num = this.nbValueImageSize.Value;
                               str_imageCompressionOption = " -f " + str_IFD + " -s " + dc_num.ToString();
                           }
                           if (rbBackgroundImageCompression.Checked)
                           {
                               str_imageCompressionOption = " -f " + this.tbxBackgroundImageCompression.Text;
                           }

                           dc_num = this.nbValueResolution.Value;
                           // The command writes the multi-page temporary TIFF, as in types 5 to 8.
                           string str_cmd = @" -z=1 -y=0.5 -v=8 " + str_lblType + str_imageCompressionOption + " -d=" + dc_num.ToString() + " -m=0 -o=" + strSplitDjvuFolderPath + " " + filenameTemp;

                           RunBackgroundOperation(@"BackGround Operation Command = ", str_cmd, true);
                       }
                       catch
                       {
                       }
                   }
                   else
                   {
                       Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strSplitDjvuFolderPath);
                       try
                       {
                           // Same TiffDeflateBw intermediate format.
                           Aspose.Imaging.ImageOptions.TiffOptions saveOptions = new Aspose.Imaging.ImageOptions.TiffOptions(Aspose.Imaging.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffDeflateBw);
                           saveOptions.MultiPageOptions = new Aspose.Imaging.ImageOptions.DjvuMultiPageOptions();
                           image.Save(filenameTemp, saveOptions);
                           image.Dispose();
                       }
                       finally
                       {
                           if (image != null) image.Dispose();
                       }
                   }


                   // Load and cast of the intermediate TIFF; a failure skips every PSD.
                   Aspose.Imaging.FileFormats.Tiff.TiffImage source_image = (Aspose.Imaging.FileFormats.Tiff.TiffImage)Aspose.Imaging.Image.Load(filenameTemp);
                   try
                   {
                       int index = 0;
                       foreach (Aspose.Imaging.FileFormats.Tiff.TiffFrame source_frame in source_image.Frames)
                       {
                           UpdateProgress(num + 1, index + 1);

                           // New per-frame TIFF options with the same TiffDeflateBw format as the
                           // intermediate file.
                           Aspose.Imaging.ImageOptions.TiffOptions stTiffOptions = new TiffOptions(TiffExpectedFormat.TiffDeflateBw);
                           // The "-0.tiff" suffix keeps each page file apart from the multi-page
                           // temp "book.tiff" in the same folder.
                           string filenameTiffFormat4 = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".tiff";
                           // The PSD shares the page file's base name, for example "book-0.psd".
                           string filenameTiffPsd = folderPath + System.IO.Path.DirectorySeparatorChar + stringResult + @"-" + index.ToString() + @".psd";
                           // Each frame is written to its own single-page TIFF first.
                           source_frame.Save(filenameTiffFormat4, stTiffOptions);
                           // Incremented after use, so both names above still refer to this frame.
                           index++;

                           // Watermark step on the page TIFF with temp file "tempFile.tiff". It
                           // comes before the PSD is made, so the PSD reflects any change made
                           // here.
                           if ((System.IO.File.Exists(filenameTiffFormat4)) && (webOptimization))
                           {
                               string tempLocation = System.IO.Path.GetTempPath();
                               tempLocation = tempLocation + System.IO.Path.DirectorySeparatorChar + @"tempFile.tiff";
                               if (System.IO.File.Exists(tempLocation))
                                   System.IO.File.Delete(tempLocation);
                               // Passes 4 as the last argument for TIFF pages.
                               AddWatermark(filenameTiffFormat4, @"Web Optimization", tempLocation, 4);
                               if (System.IO.File.Exists(tempLocation))
                               {
                                   System.IO.File.Delete(filenameTiffFormat4);
                                   System.IO.File.Copy(tempLocation, filenameTiffFormat4, true);
                               }
                           }

                           // Reloads the page TIFF from disk, which may be the replaced copy, and
                           // saves it as PSD with default PsdOptions.
                           Aspose.Imaging.Image pageImage = Aspose.Imaging.Image.Load(filenameTiffFormat4);
                           try
                           {
                               pageImage.Save(filenameTiffPsd, new PsdOptions());
                           }
                           finally
                           {
                               // The page image is disposed before the page TIFF is deleted just
                               // below.
                               if (pageImage != null) pageImage.Dispose();
                           }
                           // Only the PSD remains for this page. If the PSD save throws, the outer
                           // catch leaves this page TIFF and the multi-page TIFF behind.
                           File.Delete(filenameTiffFormat4);

                       }

                   }

                   finally
                   {
                       if (source_image != null) source_image.Dispose();
                   }

                   // Removes the multi-page intermediate TIFF, leaving only the per-page PSD
                   // files.
                   System.IO.File.Delete(filenameTemp);
               }


           }

           catch
           {
           }
       }

    }
}
