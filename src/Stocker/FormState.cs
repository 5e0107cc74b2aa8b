/*
 * Loads Stock.csv into a DataTable with a computed Total column and shows it in a grid below the
 * date pickers and two buttons. Either button sums the table and hands it, with the date range, to
 * Excel; Export and Print differ only in the flag they pass.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stocker
{
    class FormState : Form
    {
        public static DataGridView dgv;
        internal DataTable dt = new DataTable();
        internal DateTimePicker dtpFrom = new DateTimePicker { Width = 220 };
        internal DateTimePicker dtpTo = new DateTimePicker { Width = 220 };
        internal Button btnExport = new Button { Text = "Export" };
        internal Button btnPrint = new Button { Text = "Print" };

        public FormState()
        {
            Text = "Stocker";
            Width = 800;
            dt.Columns.Add("Stock No");
            dt.Columns.Add("Stock Name");
            dt.Columns.Add("Stock Group");
            dt.Columns.Add("Selling Price", typeof(decimal));
            dt.Columns.Add("Qty In Stock", typeof(int));
            // Total is computed for each row, so 2.50 * 4 gives 10.00, and it follows any change
            // to either column.
            dt.Columns.Add("Total", typeof(decimal), "[Selling Price] * [Qty In Stock]");
            //Stock.csv: a header line, then Stock No,Stock Name,Stock Group,Selling Price,Qty In Stock a line
            foreach (string line in File.ReadAllLines("Stock.csv").Skip(1))
                dt.Rows.Add(line.Split(','));

            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            panel.Controls.AddRange(new Control[] { dtpFrom, dtpTo, btnExport, btnPrint });
            dgv = new DataGridView { Dock = DockStyle.Fill };
            Controls.Add(dgv);
            // Adding the Fill grid before the Top panel lets the panel dock first, so the grid
            // fills the space below it.
            Controls.Add(panel);
            dgv.DataSource = dt;

            btnExport.Click += (s, e) => Report(true);
            btnPrint.Click += (s, e) => Report(false);
        }

        //Export saves the report and shows Excel, Print prints it; Excel.cs reports date2 less one day.
        private void Report(bool export)
        {
            // The money sum comes first and the quantity sum second: rows of 10.00 and 30.00 with
            // 4 and 3 in stock give 40.00 and 7.
            string[] total = { dt.Compute("Sum(Total)", "").ToString(), dt.Compute("Sum([Qty In Stock])", "").ToString() };
            new Excel(dt, dtpFrom.Value, dtpTo.Value.AddDays(1), export, total, export);
        }
    }
}
