/*
 * Opens each add-in's configuration dialog through IENCConfigurableAddin.Properties and fills it
 * as a user would, checking both what Properties returns and what the configuration holds
 * afterward. Edit runs Properties under Dialogs.Run, fills the dialog in the callback and then
 * clicks the named button. If filling fails, the dialog is cancelled so Properties can return, and
 * the error is thrown afterward. Compound and Sync are the starting XML for the two add-ins, and
 * the edits are checked against their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework;
using LanveTec.ENFramework.Client;
using LanveTec.ENStandard;
using Xunit;

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    public class ConfigFormTests
    {
        /// <summary>
        /// authenticationType 0, maxhits 15, one mapped compound attribute and one unmapped
        /// container attribute, so every edit below shows as a change.
        /// </summary>
        const string Compound = "<invCompoundAddin><settings coeAppServerName='COE' wsdlPath='a' authenticationType='0' username='' password='' targetGridField='G' maxhits='15' /><compoundAttributes><compoundAttribute Key='MW' Value='Mass' Mapped='True' /></compoundAttributes><containerAttributes><containerAttribute cnKey='BC' cnValue='Code' Mapped='False' /></containerAttributes></invCompoundAddin>";
        const string Sync = "<syncContainerQuantityAddin><settings wsdlPath='a' containersGridField='G' barcode='B' remainingQuantity='Q' dateLastQuantitySynced='D' selection='S' /></syncContainerQuantityAddin>";
        static readonly ENCConnection Connection = new ENCConnection("scientist", "T");

        static CompoundSelectorAddin CompoundAddin(string xml) => new CompoundSelectorAddin(new AddinHost("Search", null, Connection), TestXml.Element(xml));
        /// <summary>
        /// Hosted by a form tool, because SyncRefusesUnlessFormTool shows the dialog refuses any
        /// other host.
        /// </summary>
        static SyncContainerQuantity SyncAddin(string xml) => new SyncContainerQuantity(new ENCFormTool("Sync", new ENCSectionType(), Connection), TestXml.Element(xml));
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static bool Edit(object addin, Action<Form> fill, string button)
        {
            bool changed = false;
            Exception error = null;
            // changed receives Properties' answer: true only when the dialog was accepted with
            // edits.
            Dialogs.Run(() => changed = ((IENCConfigurableAddin)addin).Properties(), f =>
            {
                try { fill(f); Find<Button>(f, button).PerformClick(); }
                catch (Exception e) { error = e; f.DialogResult = DialogResult.Cancel; }
            });
            if (error != null)
                throw error;
            return changed;
        }

        [Fact]
        public void CompoundDialogSavesEdits()
        {
            CompoundSelectorAddin addin = CompoundAddin(Compound);
            Assert.True(Edit(addin, f =>
            {
                Find<TextBox>(f, "wsdlPathTextBox").Text = "b";
                // Index 1 is read back below as the Specified authentication type.
                Find<ComboBox>(f, "authenticationComboBox").SelectedIndex = 1;
                Find<NumericUpDown>(f, "maxHitsNumericUpDown").Value = 40;
                DataGridView grid = Find<DataGridView>(f, "compoundAttributesGrid");
                grid.Rows[0].Cells[1].Value = "Weight";
                // Grid columns are key, alias and mapped, so this adds CAS under the alias "CAS
                // No", mapped.
                grid.Rows.Add("CAS", "CAS No", true);
                Find<DataGridView>(f, "containerAttributesGrid").Rows[0].Cells[2].Value = true;
            }, "okButton"));
            InvCompoundConfig config = addin.ConfigObj;
            // The unedited coeAppServerName keeps "COE" while the other three settings take the
            // edits.
            Assert.Equal("b COE Specified 40", string.Join(" ", config.WsdlPath, config.CoeAppServerName, config.AuthenticationType, config.MaxHits));
            // Compound rows in grid order come first, then containers. BC turns mapped through its
            // third cell.
            Assert.Equal(new[] { "MW=Weight:True", "CAS=CAS No:True", "BC=Code:True" },
                config.CompoundAttributes.Values.Concat(config.ContainerAttributes.Values).Select(m => m.DBField + "=" + m.Alias + ":" + m.Mapped));
        }

        [Fact]
        public void SyncDialogSavesEdits()
        {
            SyncContainerQuantity addin = SyncAddin(Sync);
            Assert.True(Edit(addin, f =>
            {
                Find<TextBox>(f, "wsdlPathTextBox").Text = "b";
                Find<TextBox>(f, "barcodeTextBox").Text = "Code";
            }, "okButton"));
            Assert.Equal("b Code S", string.Join(" ", addin.ConfigObj.WsdlPath, addin.ConfigObj.Barcode, addin.ConfigObj.SelectionProperty));
        }

        [Fact]
        public void OkWithoutChangeAndCancelReturnFalse()
        {
            // Runs the same checks on both add-ins through their shared XmlConfigAddin base.
            foreach (XmlConfigAddin addin in new XmlConfigAddin[] { CompoundAddin(Compound), SyncAddin(Sync) })
            {
                string xml = addin.ConfigXmlElement.OuterXml;
                Assert.False(Edit(addin, f => { }, "okButton"));
                Assert.False(Edit(addin, f => Find<TextBox>(f, "wsdlPathTextBox").Text = "b", "cancelButton"));
                // Neither OK without edits nor Cancel after typing may touch the stored XML.
                Assert.Equal(xml, addin.ConfigXmlElement.OuterXml);
            }
        }

        [Fact]
        public void DialogsOpenOnEmptyConfiguration()
        {
            List<string> shown = new List<string>();
            // Collects the text of each top-level TextBox and ComboBox, plus one entry per
            // top-level grid: "rows" if it holds more than one row, otherwise "".
            Action<Form> look = f => shown.AddRange(f.Controls.OfType<Control>().Where(c => c is TextBox || c is ComboBox).Select(c => c.Text)
                .Concat(f.Controls.OfType<DataGridView>().Select(g => g.Rows.Count > 1 ? "rows" : "")));
            Assert.False(Edit(CompoundAddin("<invCompoundAddin />"), look, "cancelButton"));
            Assert.False(Edit(SyncAddin("<syncContainerQuantityAddin />"), look, "cancelButton"));
            // Fourteen blanks across both dialogs means every field opened empty and no grid had
            // more than one row.
            Assert.Equal(Enumerable.Repeat("", 14), shown);
        }

        [Fact]
        public void SyncRefusesUnlessFormTool()
        {
            // An AddinHost is not a form tool, so Properties shows the error and reports no
            // change.
            IENCConfigurableAddin addin = new SyncContainerQuantity(new AddinHost("Sync", null, Connection), TestXml.Element(Sync));
            bool changed = true;
            List<string> messages = Dialogs.Run(() => changed = addin.Properties(), f => Dialogs.Press(f, DialogResult.OK));
            Assert.Equal(new[] { "Error: This add-in can be configured only as a form tool" }, messages);
            Assert.False(changed);
        }
    }
}
