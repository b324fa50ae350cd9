/*
 * Exports the visible contents of a DataGridView to a file the user picks in a save dialog, either
 * as an Excel workbook built through Office COM automation or as XML written from a DataTable.
 * Both exports skip hidden columns, rows and cells, and turn each cell value into a string, with
 * null becoming empty. The Excel path writes a report-time line, then headers, then data, and
 * releases its COM objects in a finally block. The XML path builds the whole table in memory and
 * writes it in one call.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace ELVERIX
{
    class ExportFileTool
    {
        public static void SaveToExcel(System.Windows.Forms.DataGridView dataGridView)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Execl files (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.Title = "Export Excel";

            // Cancelling returns before Excel is started, so nothing is left to clean up.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string filename = saveFileDialog.FileName;

            // Passed in place of optional COM arguments so that Excel uses their defaults.
            object missing = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Excel.Application excelApplication = new Microsoft.Office.Interop.Excel.ApplicationClass();
            Microsoft.Office.Interop.Excel.Workbooks workbooks = excelApplication.Workbooks;
            Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(missing);

            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Worksheet)workbook.ActiveSheet;

            // columnNum counts only visible columns, so headers sit side by side with no gaps.
            // With columns A (visible), B (hidden) and C (visible), A goes to column 1 and C to
            // column 2.
            int columnNum = 0;

            excelApplication.Cells[1, 1] = "Report time";
            excelApplication.Cells[1, 2] = System.DateTime.Now.ToString(@"dd\/MM\/yyyy HH:mm:ss");

            foreach (System.Windows.Forms.DataGridViewColumn column in dataGridView.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }

                columnNum++;
                excelApplication.Cells[2, columnNum] = column.HeaderText;
            }

            // Data starts at row 3, below the report-time row 1 and the header row 2. A hidden row
            // hits continue before rowNum++, so it leaves no blank line.
            uint rowNum = 3;

            string cellValueString;

            foreach (System.Windows.Forms.DataGridViewRow row in dataGridView.Rows)
            {
                columnNum = 0;

                if (!row.Visible)
                {
                    continue;
                }

                foreach (System.Windows.Forms.DataGridViewCell cell in row.Cells)
                {
                    if (!cell.Visible)
                    {
                        continue;
                    }

                    columnNum++;
                    cellValueString = "";
                    if (cell.Value != null)
                        cellValueString = cell.Value.ToString();

                    // The leading apostrophe makes Excel store the value as text, so "007" stays
                    // "007" instead of becoming the number 7.
                    excelApplication.Cells[rowNum, columnNum] = "'"+cellValueString;
                }

                rowNum++;
            }

            worksheet.Columns.EntireColumn.AutoFit();

            //保存工作簿 
            try
            {
                // If SaveAs throws, the finally block still closes Excel, and the exception then
                // propagates past the success message.
                workbook.SaveAs(filename, XlFileFormat.xlExcel7, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing);
            }
            finally
            {
                // Closing without saving changes: SaveAs has written the file, or it failed.
                workbook.Close(false, missing, missing);
                workbooks.Close();
                excelApplication.Quit();

                // Inner objects are released before the application that owns them.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApplication);

                // Collecting after the explicit releases lets the garbage collector free COM
                // wrappers that were never released by name, such as the Cells and Columns objects
                // used above.
                GC.Collect();
            }

            Language lang = new Language();
            MessageBox.Show(lang.GetLanguage("ExportOK"));
        }

        public static void SaveToXML(System.Windows.Forms.DataGridView dataGridView)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "XML files (*.xml)|*.xml";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.Title = "Export XML";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string filename = saveFileDialog.FileName;
            
            System.Data.DataTable datatable = new System.Data.DataTable();

            foreach (System.Windows.Forms.DataGridViewColumn column in dataGridView.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }

                // DataTable columns take the grid column's Name rather than its HeaderText, and
                // they hold strings.
                datatable.Columns.Add(column.Name);
            }

            foreach (System.Windows.Forms.DataGridViewRow row in dataGridView.Rows)
            {
                if (!row.Visible)
                {
                    continue;
                }

                DataRow datarow = datatable.NewRow();

                int columnidx = 0;

                string cellValueString;

                foreach (System.Windows.Forms.DataGridViewCell cell in row.Cells)
                {
                    if (!cell.Visible)
                    {
                        continue;
                    }

                    cellValueString = "";
                    if (cell.Value != null)
                        cellValueString = cell.Value.ToString();

                    // columnidx advances only on visible cells, so it lines up with the DataTable
                    // columns only while a cell's visibility matches its column's.
                    datarow[columnidx] = cellValueString;
                    columnidx++;
                }

                datatable.Rows.Add(datarow);
            }

            // TableName becomes the XML element that each row is written under.
            datatable.TableName = "MeterData";
            datatable.WriteXml(filename);
        }
    }
}
