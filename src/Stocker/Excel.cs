/*
 * Builds a formatted stock report in a new Excel workbook from the rows of FormState.dgv, then
 * optionally saves it as a file, prints it or leaves Excel open for the user. The constructor does
 * all the work in one pass: a title, a date block, a header row, the data rows and a totals row,
 * followed by borders, column widths and header colours. The parameters dt and total only supply
 * row and column counts for the borders and the two totals values. Any failure is reported in a
 * message box, and a hidden Excel instance is closed at the end.
 */
using System;
using System.Data;
using MsExcel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Stocker
{
    class Excel
    {
        private MsExcel.Application excel;
        private MsExcel.Workbook wb;
        private MsExcel.Worksheet ws;
        /// <summary>
        /// Holds whichever range is being styled at the moment; it is reassigned for the totals
        /// row, the date block, the table and the header row in turn.
        /// </summary>
        private MsExcel.Range cellRange;

        public Excel(DataTable dt, DateTime date1,DateTime date2, bool export, string[] total, bool show)
        {
            try {
                //Excel file made, sheet added and customization starts!

                excel = new MsExcel.Application();
                wb = excel.Workbooks.Add(Type.Missing);
                ws = wb.ActiveSheet;
                ws.Name = "Report";
                ws.Range[ws.Cells[1, 1], ws.Cells[1, 6]].Merge();
                ws.Cells[1, 1] = "Stocker Report";
                ws.Cells[1, 1].Font.Size = 30;
                ws.Cells[1, 1].Font.Bold = true;
                ws.Rows[1].RowHeight = 60;
                ws.Cells.WrapText = true;
                ws.Cells.VerticalAlignment = MsExcel.XlVAlign.xlVAlignCenter;
                ws.Cells.HorizontalAlignment = MsExcel.XlHAlign.xlHAlignCenter;


                ws.Cells[3, 1] = "Current Date : ";
                ws.Cells[3, 1].Font.Bold = true;
                ws.Cells[3, 2] = DateTime.Now.ToShortDateString();
                ws.Range[ws.Cells[3, 2], ws.Cells[3, 3]].Merge();

                ws.Cells[4, 1] = "Report Date : ";
                ws.Cells[4, 1].Font.Bold = true;
                ws.Range[ws.Cells[4, 2], ws.Cells[4, 3]].Merge();
                // date2 is treated as an exclusive end, so one day is taken off for display; a
                // date2 of the 10th shows the 9th as the last day.
                ws.Cells[4, 2] = date1.ToShortDateString() + " To " + date2.AddDays(-1).ToShortDateString();
                ws.Columns.AutoFit();
                //First Row
                for (int i = 1; i < FormState.dgv.Columns.Count + 1; i++)
                {
                    ws.Cells[5, i] = FormState.dgv.Columns[i - 1].HeaderText;
                    ws.Cells[5, i].Font.Size = 12;
                    ws.Cells.Font.Color = ColorTranslator.ToOle(Color.Black);
                    ws.Cells[5, i].Font.Bold = true;
                }

                //Setting values

                //Rows
                for (int i = 0; i < FormState.dgv.Rows.Count-1; i++)
                {
                    //Cells
                    for (int j = 0; j < FormState.dgv.Columns.Count; j++)
                    {
                        ws.Cells[i + 6, j + 1] = FormState.dgv.Rows[i].Cells[j].Value.ToString();
                        ws.Cells[i + 6, j + 1].Font.Size = 10;
                        ws.Cells.Font.Color = ColorTranslator.ToOle(Color.Black);

                    }
                }

                // With N grid rows, data fills sheet rows 6 to N + 4, so the totals go on row N +
                // 5, directly under the data. For example, 4 grid rows give data on rows 6 to 8
                // and totals on row 9.
                cellRange = ws.Range[ws.Cells[FormState.dgv.Rows.Count + 5, 3], ws.Cells[FormState.dgv.Rows.Count + 5, 6]];
                ws.Cells[FormState.dgv.Rows.Count + 5, 3] = "Total Qty:";
                // total[1] is written as the quantity and total[0] as the sum.
                ws.Cells[FormState.dgv.Rows.Count + 5, 4] = total[1];
                ws.Cells[FormState.dgv.Rows.Count + 5, 5] = "Total Sum:";
                ws.Cells[FormState.dgv.Rows.Count + 5, 6] = total[0];
                cellRange.Font.Bold = true;
                cellRange.Interior.Color = ColorTranslator.ToOle(Color.Black);
                cellRange.RowHeight = 20;
                cellRange.Font.Color = ColorTranslator.ToOle(Color.White);

                // The finally block reads this flag to decide whether Excel is closed or left open
                // for the user.
                excel.Visible = show;
                excel.DisplayAlerts = false;

               

                //Colouring
                cellRange = ws.Range[ws.Cells[3, 1], ws.Cells[4, 3]];
                cellRange.EntireColumn.AutoFit();
                cellRange.EntireRow.AutoFit();
                MsExcel.Borders border = cellRange.Borders;
                border.LineStyle = MsExcel.XlLineStyle.xlContinuous;
                border.Weight = 2d;

                // The border area is sized from dt rather than from the grid, running from the
                // header row to row dt.Rows.Count + 5.
                cellRange = ws.Range[ws.Cells[5, 1], ws.Cells[dt.Rows.Count + 5, dt.Columns.Count]];
                cellRange.EntireColumn.AutoFit();
                cellRange.EntireRow.AutoFit();
                border = cellRange.Borders;
                border.LineStyle = MsExcel.XlLineStyle.xlContinuous;
                border.Weight = 2d;

                //To Know what columns dimension are.
                ws.Columns[1].ColumnWidth = 16;//Stock NO
                ws.Columns[2].ColumnWidth = 20;//Stock Name
                ws.Columns[3].ColumnWidth = 20;//Stock Group
                ws.Columns[4].ColumnWidth = 10;//Selling Price
                ws.Columns[5].ColumnWidth = 13;//QTY in stock
                ws.Columns[6].ColumnWidth = 15;

                cellRange = ws.Range[ws.Cells[5, 1], ws.Cells[5, 6]];
                cellRange.Interior.Color = ColorTranslator.ToOle(Color.Black);
                cellRange.RowHeight = 20;
                cellRange.Font.Color = ColorTranslator.ToOle(Color.White);

                // The timestamp forms part of the file name, so slashes and colons are replaced
                // with dashes.
                string dtInfo = DateTime.Now.ToString();
                dtInfo = dtInfo.Replace('/', '-');
                dtInfo = dtInfo.Replace(':', '-');

                // CreateDirectory leaves an existing folder as it is, so the folder does not need
                // to be checked first.
                System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Reports");

                if (export) wb.SaveAs(Environment.CurrentDirectory + "\\Reports\\Report_" + dtInfo + ".xlsx",Type.Missing,Type.Missing, Type.Missing, Type.Missing, Type.Missing, MsExcel.XlSaveAsAccessMode.xlNoChange,Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // A hidden run prints on A5 paper and is then closed by the finally block.
                if (!show)
                {
                    ws.PageSetup.PaperSize = MsExcel.XlPaperSize.xlPaperA5;
                    ws.PageSetup.LeftMargin = 0.1;
                    ws.PageSetup.RightMargin = 0.1;
                    ws.PageSetup.TopMargin =0.75;
                    ws.PageSetup.BottomMargin = 0.75;
                    ws.PageSetup.HeaderMargin = 0.3;
                    ws.PageSetup.FooterMargin = 0.3;
                    ws.PageSetup.Zoom = false;
                    ws.PrintOutEx();
                }
            }
            catch
            {
                // Any exception thrown while building, saving or printing the report ends up here,
                // whatever its actual cause.
                MessageBox.Show("File Failed to made, Excel version is old or \n" +
                    "Software is not compatible with Excel Version.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            finally
            {
                //A hidden Excel would stay running: quit it.
                if (excel != null && !excel.Visible)
                {
                    // The workbook is closed without saving, so only a report already written by
                    // SaveAs is kept.
                    if (wb != null) wb.Close(false);
                    excel.Quit();
                }
            }
        }
        //Same function as FormCustomColor but conflict occurs by those using words exact same for function, so just copied creating for this class!
        public void  FormattingExcelCells(MsExcel.Range range, string HTMLcolorCode, System.Drawing.Color fontColor,bool isBold)
        {
            // The fill colour comes from an HTML colour string, such as "#FFFFFF", converted to an
            // OLE colour for Excel.
            range.Interior.Color = ColorTranslator.ToOle(ColorTranslator.FromHtml(HTMLcolorCode));
            range.Font.Color = ColorTranslator.ToOle(fontColor);
            // Bold is only ever switched on here; passing false leaves the existing weight
            // unchanged rather than clearing it.
            if(isBold) range.Font.Bold = isBold;
        }
    }
 
}
