/*
 * Builds the example host's window from a copy of example.xml with every wsdlPath pointed at
 * Service.Url. It presses the first toolbar button, answering every window it opens, and checks
 * the returned message texts and the Containers table. The table is read through its
 * TableSectionCell and compared with Dump snapshots, to show that aborted syncs leave it
 * unchanged. The grid bound to it is found by table name to check what the user sees.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Example;
using LanveTec.ENStandard.Grid;
using Xunit;

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    /// <summary>The example host's window, built from its file, running the sync command on its containers table.</summary>
    public class ExampleTests
    {
        const string Caption = "Sync container quantity: ";
        const string Success = Caption + "Selected container(s)' quantity sync successful";
        const string Failed = Caption + "One or more selected container(s)' quantity failed to sync";

        /// <summary>The window built from a copy of example.xml whose wsdlPath points at the stand-in.</summary>
        static MainForm Open()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.xml"));
            foreach (XmlElement settings in doc.SelectNodes("//settings[@wsdlPath]"))
                settings.SetAttribute("wsdlPath", Service.Url);
            // A fixed temp file name, overwritten by each Open.
            string file = Path.Combine(Path.GetTempPath(), "example-test.xml");
            doc.Save(file);
            return new MainForm(file);
        }

        static DataTable Containers(MainForm form)
        {
            return ((TableSectionCell)form.Section.SectionCells[form.Section.SectionConfiguration.Fields["Containers"]].Tag).Table;
        }

        /// <summary>Presses the sync button (as .NET's PerformClick, only when enabled and available), answering every window it opens.</summary>
        static string[] Sync(MainForm form, DialogResult answer)
        {
            // The first toolbar button is taken to be the sync command.
            ToolStripButton button = form.Buttons[0];
            Assert.True(button.Enabled && button.Available);
            // Every window, question or message, gets the same answer.
            return Dialogs.Run(() => button.PerformClick(), window => Dialogs.Press(window, answer)).ToArray();
        }

        static string Dump(DataTable table)
        {
            // Rows joined by "|", fields by ","; DBNull joins as an empty field.
            return string.Join("|", table.Rows.Cast<DataRow>().Select(row => string.Join(",", row.ItemArray)));
        }

        static DataGridView Grid(Control control, string table)
        {
            DataGridView grid = control as DataGridView;
            if (grid != null && ((DataTable)grid.DataSource).TableName == table)
                return grid;
            // Depth-first over child controls; the first grid bound to the named table wins.
            return control.Controls.Cast<Control>().Select(child => Grid(child, table)).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void ExampleWindowSyncsItsCheckedContainerIntoTheGrid()
        {
            using (MainForm form = Open())
            {
                form.Show();
                DataGridView grid = Grid(form, "Containers");
                Assert.Equal(new[] { Success }, Sync(form, DialogResult.OK));
                // Only the first row, checked for sync in example.xml, receives a quantity.
                Assert.Equal("12.5 mL", grid.Rows[0].Cells["Remaining quantity"].Value);
                // The sync time is written as text in this format and culture, so parsing it
                // proves the format. It must be less than a minute old.
                DateTime synced = DateTime.ParseExact((string)grid.Rows[0].Cells["Last synced"].Value, "dd-MMM-yyyy HH:mm:ss zzz", CultureInfo.CurrentCulture);
                Assert.InRange(DateTime.Now - synced, TimeSpan.Zero, TimeSpan.FromMinutes(1));
                // The second row was not checked, so it stays DBNull.
                Assert.Equal(DBNull.Value, grid.Rows[1].Cells["Remaining quantity"].Value);
            }
        }

        [Fact]
        public void BlankDuplicateOrUnknownBarcodesAbortOrFailTheirRows()
        {
            using (MainForm form = Open())
            {
                DataTable table = Containers(form);
                table.Rows[1]["Sync"] = true;
                table.Rows[1]["Barcode"] = DBNull.Value;
                string before = Dump(table);
                // A blank barcode among the checked rows aborts the whole sync before any row
                // changes.
                Assert.Equal(new[] { "Sync container quantity aborted: One or more chosen row(s) does not have Container Barcode value. Please provide barcode value and try again" }, Sync(form, DialogResult.OK));
                Assert.Equal(before, Dump(table));

                // The first row already holds C1001, so both checked rows now share a barcode.
                table.Rows[1]["Barcode"] = "C1001";
                before = Dump(table);
                Assert.Equal(new[] { "Sync container quantity aborting: Duplicate container barcode row(s) chosen. Please choose unique container barcode row(s) and try again" }, Sync(form, DialogResult.OK));
                Assert.Equal(before, Dump(table));

                // A single space is not treated as blank: the sync runs, fails only this row and
                // leaves it unfilled.
                table.Rows[1]["Barcode"] = " ";
                Assert.Equal(new[] { Failed }, Sync(form, DialogResult.OK));
                Assert.Equal("True, ,,", string.Join(",", table.Rows[1].ItemArray));

                // With one known and one unknown barcode, the known row still syncs and only the
                // unknown row fails.
                table.Rows[1]["Barcode"] = "C9999";
                Assert.Equal(new[] { Failed }, Sync(form, DialogResult.OK));
                Assert.Equal("12.5 mL", table.Rows[0]["Remaining quantity"]);
                Assert.Equal("True,C9999,,", string.Join(",", table.Rows[1].ItemArray));

                // When no checked barcode is known, the sync aborts, listing them, and changes
                // nothing.
                table.Rows[0]["Barcode"] = "C9998";
                before = Dump(table);
                Assert.Equal(new[] { "Sync container quantity aborted: None of the containers C9998,C9999 is known to the inventory" }, Sync(form, DialogResult.OK));
                Assert.Equal(before, Dump(table));
            }
        }

        [Fact]
        public void NoCheckedRowAsksFirstAndYesSyncsEveryRow()
        {
            using (MainForm form = Open())
            {
                DataTable table = Containers(form);
                // With no row checked, the sync first asks whether to sync every row.
                table.Rows[0]["Sync"] = false;
                string before = Dump(table);
                string question = Caption + "No row(s) selected for syncing container quantity. Do you want to sync for all rows?";
                // Answering No stops without changes.
                Assert.Equal(new[] { question }, Sync(form, DialogResult.No));
                Assert.Equal(before, Dump(table));

                Assert.Equal(new[] { question, Success }, Sync(form, DialogResult.Yes));
                // Yes syncs all three rows, each with its own quantity.
                Assert.Equal(new object[] { "12.5 mL", "250 mL", "1000 mL" }, table.Rows.Cast<DataRow>().Select(row => row["Remaining quantity"]));
            }
        }
    }
}
