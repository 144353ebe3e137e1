/*
 * Drives the inventory search window end to end, as a user would. Each test builds the add-in from
 * an inline XML configuration aimed at Service.Url and clicks its command on a data-collection
 * view of a section that holds the Reagents table. It then works the AddCompoundUI form through
 * its named controls. Open runs the click under Dialogs.Run, answers every other window with OK,
 * and returns the list Dialogs.Run gives back, which the tests compare with the expected message
 * box texts. Searches finish asynchronously, so the helpers poll the status bar while pumping
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework;
using LanveTec.ENFramework.Client;
using LanveTec.ENStandard.Grid;
using Xunit;

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    /// <summary>The window that the Inventory Search command opens, driven as a user would.</summary>
    public class CompoundSelectorCtlTests
    {
        /// <summary>
        /// Column order of the Reagents table, which is also the expected header order of the
        /// results grid and the order used to read reagent rows back.
        /// </summary>
        static readonly string[] Aliases = { "Substance", "CAS", "Barcode", "Location" };
        /// <summary>
        /// The target table named by targetGridField='Reagents': one property per alias, in alias
        /// order. Being an instance field, it starts empty for each test.
        /// </summary>
        readonly TableSectionCell reagents = new TableSectionCell("Reagents", Aliases.Select(a => new TableProperty(a, new PropertyType())).ToArray());
        /// <summary>
        /// Set by Open, so a test can reach the live add-in while its window is open, as
        /// FailingSearchShowsTheServerText does.
        /// </summary>
        CompoundSelectorAddin addin;

        /// <summary>Clicks the command as the user, drives the window it opens, returns the message boxes.</summary>
        List<string> Open(Action<Form> drive, string user = "scientist", string password = "secret")
        {
            // SUBSTANCE_NAME and BARCODE are mapped; CAS is not, and Location has no Mapped
            // attribute. AddToNotebookFillsTheMappedPropertiesOfTheTargetGrid relies on exactly
            // this split. authenticationType='1' makes the search log on with the username and
            // password passed in.
            XmlElement config = TestXml.Element("<invCompoundAddin><settings coeAppServerName='COE' wsdlPath='" + Service.Url + "' authenticationType='1' username='" + user + "' password='" + password + "' targetGridField='Reagents' maxhits='20'/>"
                + "<compoundAttributes><compoundAttribute Key='SUBSTANCE_NAME' Value='Substance' Mapped='True'/><compoundAttribute Key='CAS' Value='CAS' Mapped='False'/></compoundAttributes>"
                + "<containerAttributes><containerAttribute cnKey='BARCODE' cnValue='Barcode' Mapped='True'/><containerAttribute cnKey='LOCATION_NAME' cnValue='Location'/></containerAttributes></invCompoundAddin>");
            // The session user and ticket stay fixed. Only the configured logon changes between
            // tests, which lets the privilege test swap in a visitor.
            addin = new CompoundSelectorAddin(new AddinHost("Inventory Search", null, new ENCConnection("scientist", "TICKET-SCIENTIST")), config);
            Section section = new Section();
            section.AddTableField("Reagents", reagents);
            ExceptionDispatchInfo error = null;
            // The second SectionView argument marks the view as a data collection; HandlerTests
            // shows the command is enabled only then. The callback receives every window that
            // opens during the click.
            var messages = Dialogs.Run(() => ((IENCommand)addin).Clicked(new SectionView(section, true), new ToolClickedEventArgs()), form =>
            {
                // Anything other than the search window is a message box. Pressing OK lets the
                // click continue and leaves its text in the returned list.
                if (!(form is AddCompoundUI))
                {
                    Dialogs.Press(form, DialogResult.OK);
                    return;
                }
                // Driven after the timer's tick, so that the message boxes it opens are answered.
                form.BeginInvoke((Action)(() =>
                {
                    // Captured rather than thrown, because throwing here would escape on the UI
                    // message loop instead of failing the test.
                    try { drive(form); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    // Closed even after a failure, so Clicked returns and Dialogs.Run finishes
                    // instead of waiting forever.
                    form.Close();
                }));
            });
            // Rethrows the assertion from drive with its original stack trace, once the window is
            // gone.
            error?.Throw();
            return messages;
        }

        /// <summary>
        /// Searches nested controls too. Single throws unless exactly one control has that name, so
        /// a renamed control fails loudly.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static DataGridView Grid(Form form, string name = "resultsGrid") => Find<DataGridView>(form, name);

        static ToolStripItem Tool(Form form, string name) => Find<ToolStrip>(form, "toolButtonsStrip").Items[name];

        static string Status(Form form) => Find<StatusStrip>(form, "statusBar").Items[0].Text;

        /// <summary>
        /// One "|"-joined string per grid row; a null cell joins as an empty field, as in
        /// "Acetone|67-64-1|C1001|Cabinet A".
        /// </summary>
        static IEnumerable<string> Rows(Form form) => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));

        /// <summary>Pumps messages until done, at most tries * 20 ms.</summary>
        static bool Until(Func<bool> done, int tries = 500)
        {
            // Checks done before each wait. With tries = 500, it gives up after 501 false checks
            // and 500 sleeps of 20 ms, about 10 s. DoEvents runs the posted callbacks and timer
            // ticks, because the test itself is on the UI thread.
            for (; !done(); Thread.Sleep(20), Application.DoEvents())
                if (tries-- == 0)
                    return false;
            return true;
        }

        static void Search(Form form, Action start)
        {
            start();
            // The search counts as finished once the status no longer starts with "Searching"; a
            // search still running after the limit fails the test.
            Assert.True(Until(() => !Status(form).StartsWith("Searching")));
        }

        static void DirectSearch(Form form, string substance)
        {
            // Writes the value into the second cell of the single criteria row labelled Substance;
            // Single throws if that row is missing or repeated.
            Grid(form, "criteriaGrid").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Substance").Cells[1].Value = substance;
            Search(form, Tool(form, "searchButton").PerformClick);
        }

        [Fact]
        public void DirectSearchShowsTheMatchingContainersUnderTheAliases()
        {
            Assert.Empty(Open(form =>
            {
                DirectSearch(form, "acetone");
                // The grid shows every configured attribute, unmapped CAS and Location included;
                // mapping matters only when rows are added to the notebook.
                Assert.Equal(Aliases, Grid(form).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(new[] { "Acetone|67-64-1|C1001|Cabinet A", "Acetone|67-64-1|C1002|Cabinet B" }, Rows(form));
                Assert.Equal("2 hits", Status(form));
            }));
        }

        [Fact]
        public void HitListContainersComeBackByItsId()
        {
            Assert.Empty(Open(form =>
            {
                ListBox lists = Find<ListBox>(form, "hitListBox");
                // Selecting the second search kind lists the hit lists rather than containers.
                // Selecting a list then searches by that list's id.
                Search(form, () => ((ToolStripComboBox)Tool(form, "searchKindCombo")).SelectedIndex = 1);
                Assert.Equal(new[] { "Solvents", "Salts" }, lists.Items.Cast<string>());
                Search(form, () => lists.SelectedIndex = 0);
                // Barcode is the third alias, so field 2 of each row.
                Assert.Equal(new[] { "C1001", "C1003", "C1004" }, Rows(form).Select(r => r.Split('|')[2]));
            }));
        }

        [Fact]
        public void AddToNotebookFillsTheMappedPropertiesOfTheTargetGrid()
        {
            Assert.Empty(Open(form =>
            {
                DirectSearch(form, "toluene");
                ToolStripItem add = Tool(form, "addButton");
                // Adding stays disabled until result rows are selected.
                Assert.False(add.Enabled);
                Grid(form).SelectAll();
                add.PerformClick();
                Assert.Equal("2 added to Reagents", Status(form));
            }));
            // Only the mapped Substance and Barcode are filled. The unmapped CAS and Location stay
            // empty, giving "Toluene||C1004|".
            Assert.Equal(new[] { "Toluene||C1004|", "Toluene||C1005|" },
                reagents.Rows.Select(r => string.Join("|", Aliases.Select(a => r.TableCells[(TableProperty)reagents.Properties[a]].Value))));
        }

        [Fact]
        public void UserWithoutBrowsePrivilegeGetsTheMessageAndNoSearchRuns()
        {
            const string denied = "Sorry, you don't have sufficient user privileges to search Inventory. Please contact your administrator";
            Assert.Equal(new[] { "Inventory Search: " + denied }, Open(form =>
            {
                Tool(form, "searchButton").PerformClick();
                // Until returns false only if the status equals the denied text on all 51 checks,
                // about a second, so the message stays and no search replaces it.
                Assert.False(Until(() => Status(form) != denied, 50));
                Assert.Empty(Rows(form));
            }, "visitor", "visitor"));
        }

        [Fact]
        public void FailingSearchShowsTheServerText()
        {
            const string failure = "ERROR: Unknown hit list 99";
            Assert.Equal(new[] { "Inventory Search: " + failure }, Open(form =>
            {
                SearchTask task = new SearchTask();
                // The hit list id 99 is unknown to the service, so the task fails with the
                // server's error. It is wired to the window's own completion handler, just as the
                // window wires its searches.
                task.SetSearchTask(addin, "&HitListID=99", CompoundSelectorAddin.ByHitListID);
                task.SearchComplete += Find<CompoundSelectorCtl>(form, "compoundSelectorCtl1").SearchCompleted;
                task.StartTask();
                Assert.True(Until(() => Status(form) == failure));
            }));
        }
    }
}
