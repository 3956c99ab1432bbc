/*
 * xUnit tests for the Excel helpers, which build workbooks in memory with NPOI, save them into
 * fresh temporary folders and check what GenerateExcel writes and what Extract2Table and
 * ExtractImages read back or produce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExcelHelperLibrary;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

public class ExcelTests
{
    /// <summary>
    /// Each call makes its own temporary subdirectory, so tests never share or overwrite one
    /// another's workbook file.
    /// </summary>
    static string Save(XSSFWorkbook workbook)
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "book.xlsx");
        using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            workbook.Write(fs, false);
        return path;
    }

    [Fact]
    public void GenerateExcelWritesOneTextSheetPerTableAndReplacesTheFile()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "out.xlsx");
        // Putting a plain text file at the target first shows that GenerateExcel replaces an
        // existing file instead of failing on it or keeping its content.
        File.WriteAllText(path, "an older file");
        var tables = new List<CommonTable>
        {
            new CommonTable { Rows = new List<CommonRow> { new CommonRow { Cells = new List<string> { "1", "b" } } } },
            new CommonTable { Rows = new List<CommonRow> { new CommonRow { Cells = new List<string> { "c" } } } },
        };

        GenerateHelper.GenerateExcel(path, tables);

        Assert.DoesNotContain("an older file", File.ReadAllText(path));
        using var workbook = new XSSFWorkbook(path);
        Assert.Equal(2, workbook.NumberOfSheets);
        Assert.Equal("Sheet1", workbook.GetSheetAt(0).SheetName);
        Assert.Equal("Sheet2", workbook.GetSheetAt(1).SheetName);
        // The value "1" looks numeric but must come back as a string cell, showing that cells are
        // written as text.
        var cell = workbook.GetSheetAt(0).GetRow(0).GetCell(0);
        Assert.Equal(CellType.String, cell.CellType);
        Assert.Equal("1", cell.StringCellValue);
        Assert.Equal("c", workbook.GetSheetAt(1).GetRow(0).GetCell(0).StringCellValue);
    }

    [Fact]
    public void Extract2TableReadsTheFirstSheetSkippingBlankRows()
    {
        var workbook = new XSSFWorkbook();
        var first = workbook.CreateSheet("First");
        var row = first.CreateRow(0);
        row.CreateCell(0).SetCellValue("a");
        // Leaving column 1 empty and storing a number in column 2 checks that gaps read back as ""
        // and numbers read back as text, giving a, "", 3.
        row.CreateCell(2).SetCellValue(3);
        // Row 1 is never created, so this row tests that blank rows are dropped rather than
        // returned as empty lists.
        first.CreateRow(2).CreateCell(0).SetCellValue("d");
        // The second sheet's "x" must not appear in the result, since only the first sheet is
        // read.
        workbook.CreateSheet("Second").CreateRow(0).CreateCell(0).SetCellValue("x");

        var rows = DataExtractHelper.Extract2Table(Save(workbook));

        Assert.Equal(new[] { new List<string> { "a", "", "3" }, new List<string> { "d" } }, rows);
        // A path that does not exist yields null instead of throwing.
        Assert.Null(DataExtractHelper.Extract2Table(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx")));
    }

    [Fact]
    public void ExtractImagesSavesEachPictureUnderOutput()
    {
        var png = new MemoryStream();
        using (var image = new Image<Rgba32>(4, 3))
            image.SaveAsPng(png);
        var workbook = new XSSFWorkbook();
        var drawing = workbook.CreateSheet("Data").CreateDrawingPatriarch();
        var index = workbook.AddPicture(png.ToArray(), PictureType.PNG);
        drawing.CreatePicture(new XSSFClientAnchor(0, 0, 0, 0, 2, 0, 3, 1), index);
        var path = Save(workbook);
        var before = Directory.GetCurrentDirectory();
        // ExtractImages writes into an "output" folder under the current directory, so the test
        // moves into the temporary folder and restores the previous directory in finally.
        Directory.SetCurrentDirectory(Path.GetDirectoryName(path));
        try
        {
            ImageExtractHelper.ExtractImages(path);
            // A missing workbook must not throw, or the assertion below would never run.
            ImageExtractHelper.ExtractImages("missing.xlsx");

            // Byte equality proves the PNG is saved exactly as embedded.
            Assert.Equal(png.ToArray(), File.ReadAllBytes(Path.Combine("output", "Data_Image_1_3.png")));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
    }
}
