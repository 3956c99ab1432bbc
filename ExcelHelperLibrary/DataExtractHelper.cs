/*
 * Reads the first worksheet of an .xlsx file into a list of rows, each a list of cell strings. Any
 * failure, such as a missing file or an unreadable workbook, returns null instead of throwing.
 */
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelHelperLibrary
{
    public static class DataExtractHelper
    {
        public static List<List<string>> Extract2Table(string inputFileName)
        {
            try
            {
                var rowsList = new List<List<string>>();

                using (var fs = new FileStream(inputFileName, FileMode.Open, FileAccess.Read))
                using (var workbook = new XSSFWorkbook(fs, false))
                {
                    ISheet sheet = workbook.GetSheetAt(0);
                    // LastRowNum is a zero-based index of the last row, so the bound is inclusive.
                    for (int i = 0; i <= sheet.LastRowNum; i++)
                    {
                        IRow row = sheet.GetRow(i);
                        // Undefined rows are dropped, so list positions stop matching sheet rows;
                        // for example, sheet rows 0 and 2 give a two-item list.
                        if (row == null)
                            continue;
                        var rowStrList = new List<string>();
                        // LastCellNum is one past the last cell, so row lengths can differ.
                        for (var j = 0; j < row.LastCellNum; j++)
                        {
                            ICell cell = row.GetCell(j);
                            // Missing cells become empty strings, which keeps the columns aligned.
                            rowStrList.Add(cell?.ToString() ?? string.Empty);
                        }
                        rowsList.Add(rowStrList);
                    }
                }
                return rowsList;
            }
            catch (Exception)
            {
                // Callers must check for null.
                return null;
            }

        }
    }
}
