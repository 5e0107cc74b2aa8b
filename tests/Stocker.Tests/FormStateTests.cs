/*
 * Drives FormState against the Excel stub. Each test writes a two-item Stock.csv into a new temp
 * folder made current, shows the form, sets the date range and clicks one button. Export is
 * checked on the .xlsx read back with MiniExcel, and Print on the captured console output and an
 * empty Reports folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Xunit;

namespace Stocker.Tests
{
    //FormState's grid, the working folder and the console are shared: these tests stay in one class.
    public class FormStateTests
    {
        private static readonly DateTime First = new DateTime(2026, 11, 1), Last = new DateTime(2026, 11, 30);

        private static void Click(Func<FormState, Button> button)
        {
            // A new folder on each call keeps one test's Reports files away from another's, and
            // makes the relative Stock.csv and Reports paths resolve here.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            File.WriteAllLines("Stock.csv", new[] { "Stock No,Stock Name,Stock Group,Selling Price,Qty In Stock", "S1,Hammer,Tools,2.50,4", "S2,Saw,Tools,10.00,3" });
            bool failed = false;
            using (var form = new FormState())
            using (var timer = new Timer { Interval = 1000, Enabled = true })
            {
                //Closes the message box of a failed report.
                timer.Tick += (s, e) => { if (Application.OpenForms.Count > 1) { failed = true; Application.OpenForms[1].Close(); } };
                form.Show();
                form.dtpFrom.Value = First;
                form.dtpTo.Value = Last;
                // PerformClick runs the whole report before the form is disposed.
                button(form).PerformClick();
            }
            Assert.False(failed);
        }

        [Fact]
        public void ExportSavesTheReport()
        {
            Click(form => form.btnExport);

            // The file is read without a header row, so keys are column letters and rows[0] is
            // sheet row 1. The title is in A1, the range in B4, stock rows start at row 6 and
            // totals are in row 8.
            var rows = MiniExcel.Query(Directory.GetFiles("Reports", "Report_*.xlsx").Single()).Cast<IDictionary<string, object>>().ToList();
            Assert.Equal("Stocker Report", rows[0]["A"]);
            Assert.Equal(First.ToShortDateString() + " To " + Last.ToShortDateString(), rows[3]["B"]);
            Assert.Equal(new object[] { "S1", "Hammer", "Tools", "2.50", "4", "10.00" }, rows[5].Values);
            Assert.Equal(new object[] { null, null, "Total Qty:", "7", "Total Sum:", "40.00" }, rows[7].Values);
        }

        [Fact]
        public void PrintWritesTheReportAndSavesNothing()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { Click(form => form.btnPrint); }
            finally { Console.SetOut(console); }

            string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("S2\tSaw\tTools\t10.00\t3\t30.00", lines[6]);
            Assert.Equal("\t\tTotal Qty:\t7\tTotal Sum:\t40.00", lines[7]);
            // GetFiles throws when Reports is missing, so Print must still create the folder, just
            // with nothing in it.
            Assert.Empty(Directory.GetFiles("Reports"));
            // Running holds the instances not yet quit, so this passes if Print either quits its
            // Excel or leaves it visible.
            Assert.DoesNotContain(Microsoft.Office.Interop.Excel.Application.Running, excel => !excel.Visible);
        }
    }
}
