/*
 * Command-line entry that picks a mode by argument count: one path goes to the PDF repair helper,
 * while two paths copy the first workbook's rows into a new workbook at the second path and then
 * extract the first workbook's pictures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelHelperLibrary;
using PdfHelperLibrary2;

if (args.Length == 1)
{
    var message = RepairHelper.SaveAs(args[0], out var outputFilename);
    // SaveAs signals success with an empty message, so this prints the written path on success and
    // the error text otherwise.
    Console.WriteLine(message == "" ? outputFilename : message);
}
else if (args.Length == 2)
{
    var rows = DataExtractHelper.Extract2Table(args[0]);
    if (rows == null)
    {
        Console.WriteLine($"{args[0]} could not be read");
        return;
    }
    foreach (var row in rows)
        Console.WriteLine(string.Join("\t", row));
    // Each extracted row becomes one CommonRow of a single table, so the copy gets one sheet.
    var table = new CommonTable { Rows = rows.Select(cells => new CommonRow { Cells = cells }).ToList() };
    GenerateHelper.GenerateExcel(args[1], new List<CommonTable> { table });
    ImageExtractHelper.ExtractImages(args[0]);
}
else
{
    Console.WriteLine("usage: example BOOK.xlsx COPY.xlsx | example FILE.pdf");
}
