/*
 * Writes the tables to a new .xlsx file, one worksheet per table, with each row's strings placed
 * from column A. The file is created or overwritten only after every sheet is built.
 */
using System.Collections.Generic;
using System.IO;

using NPOI.XSSF.UserModel;

namespace ExcelHelperLibrary
{
    public static class GenerateHelper
    {
        public static void GenerateExcel(string fileName, List<CommonTable> tables)
        {
            XSSFWorkbook workbook = new XSSFWorkbook();
            foreach (CommonTable table in tables)
            {
                // The sheet count is read before the new sheet exists, so the first table gets
                // "Sheet1".
                var sheet = workbook.CreateSheet("Sheet" + (workbook.NumberOfSheets + 1));
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    var row = sheet.CreateRow(i);
                    var curRow = table.Rows[i];
                    for (var j = 0; j < curRow.Cells.Count; j++)
                    {
                        // Every value is stored as text, even numbers.
                        row.CreateCell(j).SetCellValue(curRow.Cells[j]);
                    }
                }
            }
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fileStream, false);
            }
        }
    }
    public class CommonTable
    {
        public List<CommonRow> Rows;
    }
    public class CommonRow
    {
        public List<string> Cells;
    }
}
