using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ExcelHelperLibrary
{
    public static class ImageExtractHelper
    {
        /// <summary>
        /// Failures are only printed to the console. Files already saved stay in place.
        /// </summary>
        public static void ExtractImages(string excelFilePath)
        {
            try
            {
                // The "output" folder is resolved against the current working directory.
                using (FileStream fileStream = new FileStream(excelFilePath, FileMode.Open, FileAccess.Read))
                {
                    IWorkbook workbook = new XSSFWorkbook(fileStream, false);

                    // Process each sheet in the workbook
                    for (int sheetIndex = 0; sheetIndex < workbook.NumberOfSheets; sheetIndex++)
                    {
                        ISheet sheet = workbook.GetSheetAt(sheetIndex);
                        var imageLocations = new List<(byte[] ImageData, int Row, int Column)>();

                        // Iterate over each drawing (which could include images)
                        if (sheet.DrawingPatriarch is XSSFDrawing drawing)
                        {
                            foreach (var shape in drawing.GetShapes())
                            {
                                if (shape is XSSFPicture picture)
                                {
                                    // Get picture anchor information
                                    IClientAnchor anchor = picture.GetPreferredSize();

                                    // Adjust row and column indices (NPOI uses 0-based indexes, Excel uses 1-based indexes)
                                    int row = anchor.Row1 + 1;
                                    // For example, a picture anchored at Row1 0 and Col1 2 on
                                    // "Data" is saved as Data_Image_1_3.png.
                                    int col = anchor.Col1 + 1;

                                    // Only the anchor's top-left cell is kept. Pictures sharing
                                    // that cell get the same file name, so the last one written
                                    // replaces the others.
                                    imageLocations.Add((picture.PictureData.Data, row, col));
                                }
                            }
                        }

                        // Output or save the image locations
                        foreach (var (data, row, column) in imageLocations)
                        {
                            // Every picture gets a .png name, and its bytes are written unchanged.
                            Console.WriteLine($"Image at Row: {row}, Column: {column}");

                            // Generate image file path based on location
                            string imageFileName = Path.Combine("output", $"{sheet.SheetName}_Image_{row}_{column}.png");

                            // Ensure output directory exists
                            Directory.CreateDirectory("output");

                            // Save the image
                            File.WriteAllBytes(imageFileName, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
