/*
 * Rewrites a PDF by parsing it with iTextSharp and saving it unchanged through a stamper to a
 * timestamped sibling file, returning an empty string on success or the error message.
 */
using System;
using System.IO;
using iTextSharp.text.pdf;

namespace PdfHelperLibrary2
{
    /// <summary>
    /// Repairs a PDF document using iTextSharp
    /// </summary>
    public static class RepairHelper
    {
        public static string SaveAs(String inputFilename, out string outputFilename)
        {
            var folderName = Path.GetDirectoryName(inputFilename);
            var nameWithoutExtension = Path.GetFileNameWithoutExtension(inputFilename);
            // For example, a.pdf becomes a-repaired- plus a 17-digit local timestamp plus .pdf in
            // the same folder.
            outputFilename = Path.Combine(folderName, string.Format("{0}-repaired-{1:yyyyMMddHHmmssfff}.pdf",
                nameWithoutExtension, DateTime.Now));
            try
            {
                // Disposing the untouched stamper writes the parsed document to the stream before
                // that stream closes.
                using (var reader = new PdfReader(inputFilename))
                using (var fs = new FileStream(outputFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                using (new PdfStamper(reader, fs))
                {
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
