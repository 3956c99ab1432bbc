/*
 * Tests for RepairHelper.SaveAs: a two-page PDF made with iTextSharp must be copied beside the
 * input under an "-repaired-" name with its page count intact, and a file that is not a PDF must
 * produce a non-empty message.
 */
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfHelperLibrary2;
using Xunit;

public class PdfTests
{
    [Fact]
    public void SaveAsWritesARepairedCopyBesideTheInput()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var input = Path.Combine(folder, "in.pdf");
        using (var fs = new FileStream(input, FileMode.Create))
        {
            var document = new Document();
            PdfWriter.GetInstance(document, fs);
            document.Open();
            document.Add(new Paragraph("one"));
            document.NewPage();
            document.Add(new Paragraph("two"));
            document.Close();
        }

        Assert.Equal("", RepairHelper.SaveAs(input, out var output));

        Assert.Equal(folder, Path.GetDirectoryName(output));
        // The name is the input's base name, "-repaired-", a 17-digit stamp and the .pdf
        // extension.
        Assert.Matches(@"^in-repaired-\d{17}\.pdf$", Path.GetFileName(output));
        using var reader = new PdfReader(output);
        Assert.Equal(2, reader.NumberOfPages);
    }

    [Fact]
    public void SaveAsReturnsTheMessageForAFileThatIsNotAPdf()
    {
        var input = Path.Combine(Directory.CreateTempSubdirectory().FullName, "text.pdf");
        File.WriteAllText(input, "not a pdf");

        Assert.NotEqual("", RepairHelper.SaveAs(input, out var output));
        // Even when repair fails, the output path is still filled in beside the input.
        Assert.StartsWith(Path.Combine(Path.GetDirectoryName(input), "text-repaired-"), output);
    }
}
