/*
 * Turns one XML file into a running window. The root element's user and ticket attributes open a
 * connection, each section/table element becomes a table field of the shared Section with a bound
 * grid beside it, and each addin element is created by reflection with its first child element as
 * configuration. Commands with a button style get a tool strip button, and configurable add-ins
 * get an entry under Properties. Accepting Properties replaces that add-in's child element in the
 * loaded document and saves the whole document back to the same file, so the file is both the
 * input and the store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework;
using LanveTec.ENFramework.Client;
using LanveTec.ENStandard;
using LanveTec.ENStandard.Grid;

namespace Example
{
    /// <summary>
    /// Does the E-Notebook client's part for the inventory add-ins: from one XML file it creates the
    /// connection, one section with its tables, and the add-ins with their saved configuration, and
    /// shows the add-ins' commands, their Properties and the section's tables in one window.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>The section that the commands act on.</summary>
        public readonly Section Section = new Section();

        /// <summary>One button per add-in command, in the file's order.</summary>
        public readonly List<ToolStripButton> Buttons = new List<ToolStripButton>();

        /// <summary>
        /// Everything is built here in one pass; the Properties handlers capture doc, file and the
        /// add-in's element, so these stay in use for the window's lifetime.
        /// </summary>
        public MainForm(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            // GetAttribute returns an empty string, not null, when an attribute is absent.
            ENCConnection connection = new ENCConnection(root.GetAttribute("user"), root.GetAttribute("ticket"));
            // This one view is shared by every add-in host and every command call below.
            SectionView view = new SectionView(Section, true);
            Text = "E-Notebook example - " + Path.GetFileName(file);
            Size = new Size(900, 600);

            // Each table adds a 50 percent row, so two tables split the height equally.
            TableLayoutPanel tables = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            foreach (XmlElement t in root.SelectNodes("section/table"))
            {
                List<TableProperty> columns = new List<TableProperty>();
                // A column is a check box only when its check attribute is exactly "True"; any
                // other value, or no attribute, gives a plain property type.
                foreach (XmlElement c in t.SelectNodes("column"))
                    columns.Add(new TableProperty(c.GetAttribute("name"), c.GetAttribute("check") == "True" ? new BooleanPropertyType() : new PropertyType()));
                TableSectionCell cell = new TableSectionCell(t.GetAttribute("name"), columns.ToArray());
                foreach (XmlElement r in t.SelectNodes("row"))
                {
                    TableRow row = cell.AddRow();
                    // Row attributes are keyed by the encoded column name, because a name with a
                    // space is not a valid XML name: "Lot No" is looked up as "Lot_x0020_No". A
                    // column with no attribute keeps the cell's default.
                    foreach (TableProperty p in columns)
                        if (r.HasAttribute(XmlConvert.EncodeLocalName(p.Name)))
                            row.TableCells[p].SetCellValue(r.GetAttribute(XmlConvert.EncodeLocalName(p.Name)));
                }
                Section.AddTableField(cell.Table.TableName, cell);
                // The grid binds straight to the cell's table, so edits in the window land in the
                // table that belongs to the section; AllowUserToAddRows is off so no blank
                // placeholder row is shown.
                DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = cell.Table, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                // Tool strip buttons take no focus, so a check-box click is committed at once (Mono raises
                // no CurrentCellDirtyStateChanged for check boxes).
                grid.CellContentClick += delegate { grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
                GroupBox box = new GroupBox { Text = cell.Table.TableName, Dock = DockStyle.Fill };
                box.Controls.Add(grid);
                tables.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
                tables.Controls.Add(box);
            }

            ToolStrip strip = new ToolStrip();
            ToolStripDropDownButton properties = new ToolStripDropDownButton("Properties");
            foreach (XmlElement a in root.SelectNodes("addin"))
            {
                string name = a.GetAttribute("name");
                // The first child element, whatever its name, is the add-in's configuration; with
                // no child this is null, and the cast lets null through.
                XmlElement config = (XmlElement)a.SelectSingleNode("*");
                // A formTool value of exactly "True" hosts the add-in as a form tool with its own
                // section type instead of the shared view; both kinds of host get the same
                // connection.
                IAddinHost host = a.GetAttribute("formTool") == "True" ? new ENCFormTool(name, new ENCSectionType(), connection) : new AddinHost(name, view, connection);
                // throwOnError is true, so an unknown type name stops the constructor; the type
                // needs a constructor taking the host and the configuration element.
                object addin = Activator.CreateInstance(Type.GetType(a.GetAttribute("type"), true), host, config);
                IENCommand command = addin as IENCommand;
                if (command != null)
                {
                    ToolGetTypeEventArgs style = new ToolGetTypeEventArgs();
                    QuestionEventArgs visible = new QuestionEventArgs(), enabled = new QuestionEventArgs();
                    // Style, visibility and enabled state are read once here and not refreshed
                    // later.
                    command.GetStyle(view, style);
                    command.GetIsVisible(view, visible);
                    command.GetIsEnabled(view, enabled);
                    // Commands with any other tool type get no button but can still appear under
                    // Properties.
                    if (style.ToolType == ToolType.Button)
                    {
                        ToolStripButton button = new ToolStripButton(name) { Available = visible.Response, Enabled = enabled.Response };
                        button.Click += delegate
                        {
                            // Exceptions from the command are shown through ErrorReport under the
                            // add-in's name, so one failing command does not close the window.
                            try { command.Clicked(view, new ToolClickedEventArgs()); }
                            catch (Exception ex) { ErrorReport.Show(ex, name, connection); }
                        };
                        Buttons.Add(button);
                        strip.Items.Add(button);
                    }
                }
                IENCConfigurableAddin configurable = addin as IENCConfigurableAddin;
                if (configurable != null)
                    properties.DropDownItems.Add(name, null, delegate
                    {
                        // A false result leaves both the document and the file unchanged.
                        if (!configurable.Properties())
                            return;
                        // The add-in's current element is imported deep into this document so that
                        // it can replace the old child.
                        XmlElement saved = (XmlElement)doc.ImportNode(((XmlConfigAddin)addin).ConfigXmlElement, true);
                        // ReplaceChild needs the element now in the document, which is why config
                        // is reassigned next; otherwise a second accepted Properties call would
                        // look for an element already removed.
                        a.ReplaceChild(saved, config);
                        config = saved;
                        // The whole document is written back, including the other add-ins'
                        // settings and the tables exactly as they were loaded, not as edited in
                        // the grids.
                        doc.Save(file);
                    });
            }
            strip.Items.Add(properties);
            // The fill panel is added before the strip; docking handles the last-added control
            // first, so the strip takes the top and the tables take the rest.
            Controls.Add(tables);
            Controls.Add(strip);
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The first argument names the file; without one, example.xml beside the executable is
            // used.
            Application.Run(new MainForm(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.xml")));
        }
    }
}
