/*
 * Adds a toolbar command that refreshes the remaining quantity of selected inventory containers
 * from an inventory web service. On click, the command collects the ticked rows of a configured
 * table field and maps each row index to its barcode. It joins the barcodes into a comma list and
 * sends them as a command document over the connection; DoCommand calls the SOAP
 * FetchContainerRemainingQuantity method and wraps the reply under a result element. The reply is
 * matched back to rows by barcode, writing the quantity and a sync timestamp into configured
 * columns. The row-to-barcode dictionary is instance state shared by these steps and is emptied
 * after every click.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using LanveTec.ENFramework;
using LanveTec.ENStandard;
using LanveTec.ENFramework.Client.Data;
using LanveTec.ENFramework.Client;
using LanveTec.ENFramework.Server;
using LanveTec.ENFramework.FormHelpers;
using LanveTec.ENFramework.Client.RefTools;
using LanveTec.ENStandard.Grid;

namespace LanveTec.ENMarket.InventoryIntegration
{
    /// <summary>
    /// Serves both as the toolbar command (IENCommand) and as the command handler whose DoCommand
    /// performs the web-service call; its settings come through the XmlConfigAddin base.
    /// </summary>
    internal class SyncContainerQuantity : XmlConfigAddin , IENCConfigurableAddin , IENCommand , IENCommandHandler
    {
        /// <summary>
        /// Configuration node name handed to the base class through NodeName.
        /// </summary>
        private const string nodeName = "syncContainerQuantityAddin";
        /// <summary>
        /// Attribute name shared by the request built in Clicked and the read in callWebMethod, so
        /// the two always agree.
        /// </summary>
        private const string barcodeList = "BarcodeList";
        private ISectionView sectionView;
        /// <summary>
        /// Set by GetIsEnabled from the collection view that sent the question.
        /// </summary>
        private ICollection currentCollection;
        /// <summary>
        /// Maps grid row index to that row's barcode for the current click. It is filled by
        /// populateBarcodeDictionary, read by createBarcodeListString and syncContainersTable, and
        /// emptied in Clicked's finally block so no entries carry over. Barcodes must be unique
        /// because the reply is matched back by barcode.
        /// </summary>
        private Dictionary<int, string> barcodeDictionary = new Dictionary<int, string>();

        #region .ctors

        public SyncContainerQuantity(IAddinHost host)
            : base(host)
        {
        }

        public SyncContainerQuantity(IAddinHost host, XmlElement initialData)
            : base(host, initialData)
        {
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads the comma-separated barcode list from the command node and calls
        /// FetchContainerRemainingQuantity at the configured WSDL URL. It parses the returned
        /// string as XML and imports its root under a new result element owned by resultDoc. A
        /// reply that is not well-formed XML makes LoadXml throw to the caller, and an unconfigured
        /// path makes ConfigObj.WsdlPath throw FrameworkException.
        /// </summary>
        private XmlElement callWebMethod(XmlElement verbNode, XmlDocument resultDoc)
        {
            XmlElement resultNode = resultDoc.CreateElement("result");
            string remainingQuantityXml = string.Empty;

            CowsWebService.COWSWebserviceSoap cows = new CowsWebService.COWSWebserviceSoap();
            cows.Url = this.ConfigObj.WsdlPath;

            string barcodeListString = verbNode.GetAttribute(barcodeList);
            remainingQuantityXml = cows.FetchContainerRemainingQuantity(barcodeListString);

            XmlDocument barcodeData = new XmlDocument();
            barcodeData.LoadXml(remainingQuantityXml);
            // ImportNode with deep set to true copies the whole reply tree into resultDoc, since a
            // node from another document cannot be appended directly.
            resultNode.AppendChild(resultNode.OwnerDocument.ImportNode(barcodeData.DocumentElement, true));

            return resultNode;
        }

        /// <summary>
        /// Scans all rows for each selected index and reads the barcode cell. A selected row with a
        /// null or empty barcode, or with a barcode already taken by another selected row, shows an
        /// error, empties the dictionary and stops. The caller then sees an empty dictionary and
        /// aborts the whole sync instead of syncing part of the selection. An index matching no
        /// row, or a row without a barcode cell, is skipped silently. Example: rows 0 and 2 both
        /// holding B1 give the duplicate error, and nothing is sent.
        /// </summary>
        private void populateBarcodeDictionary(TableSectionCell tabSectCell, TableProperty barcodeProperty, List<int> selectedRowIndices)
        {
            TableCell tabCell;
            string barcode;
            foreach (int rowIndex in selectedRowIndices)
            {
                foreach (TableRow row in tabSectCell.Rows)
                {
                    if (row.Index == rowIndex && row.TableCells.TryGetValue(barcodeProperty, out tabCell))
                    {
                        if (tabCell.Value != null && !string.IsNullOrEmpty(tabCell.Value.ToString()))
                        {
                            barcode = tabCell.Value.ToString();
                            // Duplicates are checked by value, because two rows with the same
                            // barcode would get the same reply entry in syncContainersTable.
                            if (!barcodeDictionary.ContainsValue(barcode))
                            {
                                barcodeDictionary.Add(rowIndex, barcode);
                            }
                            else
                            {
                                ErrorReport.Show(new InvalidOperationException("Duplicate container barcode row(s) chosen. Please choose unique container barcode row(s) and try again"), "Sync container quantity aborting", this.Connection);
                                barcodeDictionary.Clear();
                                return;
                            }
                        }
                        else
                        {
                            ErrorReport.Show(new InvalidOperationException("One or more chosen row(s) does not have Container Barcode value. Please provide barcode value and try again"), "Sync container quantity aborted", this.Connection);
                            barcodeDictionary.Clear();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends each barcode followed by the separator, then trims separators from both ends.
        /// Example: {0: A1, 3: B2} builds A1,B2 with a trailing comma, which Trim removes to leave
        /// A1,B2. An empty dictionary yields an empty string.
        /// </summary>
        private string createBarcodeListString(char separator)
        {
            string barcodeStr = string.Empty;
            foreach (KeyValuePair<int, string> kv in barcodeDictionary)
            {
                barcodeStr += kv.Value;
                barcodeStr += separator.ToString();
            }
            barcodeStr = barcodeStr.Trim(separator);
            return barcodeStr;
        }

        /// <summary>
        /// Parses the result's inner XML and aborts with an error if a non-empty
        /// cannotProceedMessage appears anywhere in it. Otherwise it maps each container element's
        /// barcode to its remainingQuantityWithUnit, then writes the quantity and the current local
        /// time into the row of each sent barcode. A null result changes nothing and shows nothing.
        /// Success is reported only when every row in barcodeDictionary was updated; otherwise a
        /// single error covers all failures.
        /// </summary>
        private void syncContainersTable(TableSectionCell tabSectCell, TableProperty remainingQtyProperty, TableProperty lastSyncedDateProperty, XmlElement result)
        {
            if (result != null)
            {
                // InnerXml drops the result wrapper and leaves the reply content to be parsed as
                // its own document; a parse failure is reported and no row is changed.
                string resultStr = result.InnerXml;
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(resultStr);
                }
                catch (Exception ex)
                {
                    ErrorReport.Show(ex, "Error parsing web method result", this.Connection);
                    return;
                }

                XmlNode messageNode = doc.SelectSingleNode("//cannotProceedMessage");
                if (messageNode != null && !string.IsNullOrEmpty(messageNode.InnerText))
                {
                    ErrorReport.Show(new InvalidOperationException(messageNode.InnerText), "Sync container quantity aborted", this.Connection);
                    return;
                }

                XmlNodeList contList = doc.SelectNodes("//container");
                Dictionary<string, string> remQtyDict = new Dictionary<string, string>();
                if (contList != null && contList.Count > 0)
                {
                    foreach (XmlElement cont in contList)
                    {
                        // Keys are matched exactly against the barcodes sent; a container without
                        // a barcode attribute gives an empty-string key, because GetAttribute
                        // returns an empty string for a missing attribute.
                        remQtyDict.Add(cont.GetAttribute("barcode"), cont.GetAttribute("remainingQuantityWithUnit"));
                    }
                }
                // An empty map means no container data came back, so no row could be updated.
                if (remQtyDict.Count == 0)
                {
                    ErrorReport.Show(new InvalidOperationException("No quantity data fetched to sync"), "Sync container quantity failed", this.Connection);
                    return;
                }

                int successfulUpdates = 0;
                if (remQtyDict.Count > 0 && barcodeDictionary.Count > 0)
                {
                    string barcodeVal;
                    int rowInd;
                    string remQty;
                    TableCell remQtyCell, dateCell;
                    foreach (KeyValuePair<int, string> kv in barcodeDictionary)
                    {
                        barcodeVal = kv.Value;
                        rowInd = kv.Key;
                        // A sent barcode missing from the reply leaves remQty null, so its row
                        // is not updated.
                        remQtyDict.TryGetValue(barcodeVal, out remQty);

                        if (!string.IsNullOrEmpty(remQty))
                        {
                            foreach (TableRow row in tabSectCell.Rows)
                            {
                                if (row.Index == rowInd)
                                {
                                    remQtyCell = row.TableCells[remainingQtyProperty];
                                    dateCell = row.TableCells[lastSyncedDateProperty];
                                    // Both target cells must exist; a row lacking either is not
                                    // counted and leads to the failure message below.
                                    if (remQtyCell != null && dateCell != null)
                                    {
                                        remQtyCell.SetCellValue(remQty, true);
                                        // The timestamp uses local time in day, abbreviated month
                                        // name, four-digit year, 24-hour time and UTC offset form,
                                        // with month names from the current culture.
                                        dateCell.SetCellValue(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss zzz"));
                                        successfulUpdates++;
                                        // Stops scanning once the row with this index has been
                                        // updated.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Compares against the number of rows sent, so a row missing from the reply
                    // counts as a failure.
                    if (successfulUpdates < barcodeDictionary.Count)
                    {
                        ErrorReport.Show(new InvalidOperationException("One or more selected container(s)' quantity failed to sync"), "Sync container quantity", this.Connection);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Selected container(s)' quantity sync successful", this.Host.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        #endregion

        #region AddinBase Method

        /// <summary>
        /// Supplies nodeName to the XmlConfigAddin base as the configuration node name.
        /// </summary>
        protected override string NodeName
        {
            get { return nodeName; }
        }

        /// <summary>
        /// Replaces the stored configuration with a clone of contents only when the outer XML
        /// differs, so an identical update keeps the existing element.
        /// </summary>
        protected override void UpdateMembers(XmlElement contents)
        {
            if (contents.OuterXml != this.ConfigXmlElement.OuterXml)
            {
                this.ConfigXmlElement = (XmlElement)contents.Clone();
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Each access builds a new wrapper over a clone of the stored configuration, so setters on
        /// the returned object never change this add-in. Clicked reads it several times per click,
        /// and every read clones again.
        /// </summary>
        internal SyncContainerQuantityConfig ConfigObj
        {
            get
            {
                return new SyncContainerQuantityConfig(this, (XmlElement)this.ConfigXmlElement.Clone());
            }
        }

        #endregion

        #region IENCConfigurableAddin Members

        /// <summary>
        /// Opens the configuration dialog only when the host is a form tool on a section type; any
        /// other host gets an error message. Returns true only when the dialog is accepted and its
        /// XML differs from the current configuration, which it then replaces. Cancel, an unchanged
        /// result or the wrong host returns false.
        /// </summary>
        bool IENCConfigurableAddin.Properties()
        {
            if (this.Host is ENCFormTool && this.Host.Container is ENCSectionType)
            {
                using (SyncContainerQuantityConfigForm configForm = new SyncContainerQuantityConfigForm())
                {
                    configForm.Initialize(this);
                    if (configForm.ShowDialog() == DialogResult.OK)
                    {
                        if (this.ConfigXmlElement.OuterXml != configForm.ConfigObj.ConfigXml.OuterXml)
                        {
                            this.ConfigXmlElement = configForm.ConfigObj.ConfigXml;
                            return true;
                        }
                    }
                }
            }
            else
                MessageBox.Show("This add-in can be configured only as a form tool", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        #endregion
        #region IENCommandHandler Members

        /// <summary>
        /// Handler entry point for a command node; all the work happens in callWebMethod.
        /// </summary>
        XmlElement IENCommandHandler.DoCommand(XmlElement verbNode, XmlDocument resultDoc)
        {
            return callWebMethod(verbNode, resultDoc);
        }

        #endregion

        #region IENCommand Members
        /// <summary>
        /// Resolves the configured table field and its four grid properties in the selected
        /// section, then gathers the rows whose selection cell is a true Boolean. It fills
        /// barcodeDictionary, sends one fetchContainerAmount command with the barcode list, and
        /// passes the reply to syncContainersTable. A missing field, table cell, row or property
        /// makes the click do nothing. Blank configuration entries throw from ConfigObj; with no
        /// catch here, that exception leaves the method after the finally block runs.
        /// </summary>
        void IENCommand.Clicked(object sender, ToolClickedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                sectionView = (ISectionView)sender;
                ISection section = sectionView.SelectedSection;
                IField field = null;
                // TryGet fills field only when the configured name exists, and the Tag check
                // confirms a table field before the cast below.
                if (section.SectionConfiguration.Fields.TryGet(this.ConfigObj.ContainersGridField, ref field) && field.Tag is TableField)
                {
                    TableSectionCell tabSectCell = (TableSectionCell)section.SectionCells[field].Tag;
                    if (tabSectCell != null && tabSectCell.Rows.Count > 0)
                    {
                        IGridProperty barcodeProp = null, selectionProp = null, remainingQtyProp = null, lastQtySyncedProp = null;
                        if (tabSectCell.Properties.TryGet(this.ConfigObj.SelectionProperty, ref selectionProp)
                            && tabSectCell.Properties.TryGet(this.ConfigObj.Barcode, ref barcodeProp)
                            && tabSectCell.Properties.TryGet(this.ConfigObj.RemainingQuantity, ref remainingQtyProp)
                            && tabSectCell.Properties.TryGet(this.ConfigObj.DateLastQuantitySynced, ref lastQtySyncedProp))
                        {

                            TableProperty selectionTabProp = (TableProperty)selectionProp;
                            TableProperty barcodeTabProp = (TableProperty)barcodeProp;
                            TableProperty remainingQtyTabProp = (TableProperty)remainingQtyProp;
                            TableProperty lastQtySyncedTabProp = (TableProperty)lastQtySyncedProp;

                            List<int> selectedRowIndices = new List<int>();
                            TableRow tabRow;
                            TableCell tabCell;
                            foreach (IGridRow row in tabSectCell.Rows)
                            {
                                tabRow = (TableRow)row;
                                tabCell = tabRow.TableCells[selectionTabProp];
                                // Only a Boolean-typed selection cell holding true counts as
                                // ticked; any other property type leaves the row unselected.
                                if (tabCell.PropertyType is BooleanPropertyType && tabCell.BooleanValue)
                                {
                                    selectedRowIndices.Add(tabRow.Index);
                                }
                            }

                            if (selectedRowIndices.Count == 0)
                            {
                                // Only Yes proceeds, adding indices 0 through Rows.Count minus 1;
                                // No and Cancel both end the click.
                                if (DialogResult.Yes == MessageBox.Show("No row(s) selected for syncing container quantity. Do you want to sync for all rows?", this.Host.Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                                {
                                    for (int i = 0; i < tabSectCell.Rows.Count; i++)
                                    {
                                        selectedRowIndices.Add(i);
                                    }
                                }
                                else
                                    return;
                            }

                            populateBarcodeDictionary(tabSectCell, barcodeTabProp, selectedRowIndices);
                            // An empty dictionary means no usable barcode was found or
                            // populateBarcodeDictionary has already reported an error.
                            if (barcodeDictionary.Count == 0)
                            {
                                return;
                            }

                            char separator = ',';
                            // build xml message
                            string barcodeListString = createBarcodeListString(separator);

                            XmlDocument doc = new XmlDocument();
                            XmlElement commandNode = XmlCommand.AppendCommand(doc, "fetchContainerAmount");
                            commandNode.SetAttribute(barcodeList, barcodeListString);
                            XmlCommand.AppendObjectNode(this, commandNode);
                            // call server
                            XmlElement result = ((ENCConnection)this.Connection).DoCommands(doc);
                            syncContainersTable(tabSectCell, remainingQtyTabProp, lastQtySyncedTabProp, result);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so one click's
                // barcodes never reach the next click through the shared field.
                barcodeDictionary.Clear();
                Cursor.Current = Cursors.Default;
            }
        }

        void IENCommand.GetIsEnabled(object sender, QuestionEventArgs e)
        {
            // Enables the command only when the selected collection is a data collection, and
            // keeps that collection in currentCollection.
            currentCollection = ((ICollectionView)sender).SelectedCollection;
            e.Response = currentCollection.IsDataCollection;
        }

        void IENCommand.GetIsVisible(object sender, QuestionEventArgs e)
        {
            // The command is always shown; whether it can be used is decided by GetIsEnabled.
            e.Response = true;
        }

        void IENCommand.GetStyle(object sender, ToolGetTypeEventArgs e)
        {
            e.ToolType = ToolType.Button;
        }

        void IENCommand.LoadMenus(object sender, ToolMenuLoadEventArgs e)
        {
        }

        void IENCommand.MenuClicked(object sender, ToolMenuItemClickedEventArgs e)
        {
        }
        #endregion
    }

    /// <summary>
    /// Config object for the SyncContainerQuantity Addin
    /// </summary>
    internal class SyncContainerQuantityConfig
    {
        /// <summary>
        /// Name of the child element holding every option as an attribute; the constants below are
        /// those attribute names.
        /// </summary>
        private const string settingsNode = "settings";
        private const string wsdlPathAttr = "wsdlPath";
        private const string containersGridFieldAttr = "containersGridField";
        private const string barcodeAttr = "barcode";
        private const string remainingQuantityAttr = "remainingQuantity";
        private const string dateLastQuantitySyncedAttr = "dateLastQuantitySynced";
        private const string selectionAttr = "selection";


        private LanveTec.ENStandard.ENAddin addin;
        /// <summary>
        /// Element read and written by every property. ConfigObj passes in a clone, so edits stay
        /// in this wrapper until ConfigXml is stored back.
        /// </summary>
        private XmlElement configXml;
        public SyncContainerQuantityConfig(LanveTec.ENStandard.ENAddin addin, XmlElement configXml)
        {
            this.addin = addin;
            this.configXml = configXml;
        }

        /// <summary>
        /// Gets and Sets the path to the Inventory System WSDL
        /// </summary>
        public string WsdlPath
        {
            // Every getter in this class follows one rule: a missing settings element or an empty
            // attribute throws FrameworkException naming the option, so callers never receive an
            // empty name.
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(wsdlPathAttr)))
                {
                    throw new FrameworkException("the Webservice path is not configured properly");
                }
                else
                    return settings.GetAttribute(wsdlPathAttr);
            }
            // Every setter creates the settings element under configXml on first use, then sets
            // the attribute. An empty value is stored, but the matching getter will throw.
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(wsdlPathAttr, value);
            }
        }

        /// <summary>
        /// Name of the section field whose table holds the containers; Clicked uses it to find the
        /// grid.
        /// </summary>
        public string ContainersGridField
        {
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(containersGridFieldAttr)))
                {
                    throw new FrameworkException("the Containers grid field name is not configured properly");
                }
                else
                    return settings.GetAttribute(containersGridFieldAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(containersGridFieldAttr, value);
            }
        }

        /// <summary>
        /// Grid property holding each row's barcode.
        /// </summary>
        public string Barcode
        {
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(barcodeAttr)))
                {
                    throw new FrameworkException("the Barcode grid property is not configured properly");
                }
                else
                    return settings.GetAttribute(barcodeAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(barcodeAttr, value);
            }
        }

        /// <summary>
        /// Grid property that receives the fetched quantity with its unit.
        /// </summary>
        public string RemainingQuantity
        {
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(remainingQuantityAttr)))
                {
                    throw new FrameworkException("the quantity grid property is not configured properly");
                }
                else
                    return settings.GetAttribute(remainingQuantityAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(remainingQuantityAttr, value);
            }
        }

        /// <summary>
        /// Grid property that receives the sync timestamp.
        /// </summary>
        public string DateLastQuantitySynced
        {
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(dateLastQuantitySyncedAttr)))
                {
                    throw new FrameworkException("the Date of last quantity synced grid property is not configured properly");
                }
                else
                    return settings.GetAttribute(dateLastQuantitySyncedAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(dateLastQuantitySyncedAttr, value);
            }
        }

        /// <summary>
        /// Grid property whose Boolean cell marks a row as chosen for syncing.
        /// </summary>
        public string SelectionProperty
        {
            get
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null || string.IsNullOrEmpty(settings.GetAttribute(selectionAttr)))
                {
                    throw new FrameworkException("the table row selection grid property is not configured properly");
                }
                else
                    return settings.GetAttribute(selectionAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(selectionAttr, value);
            }
        }

        /// <summary>
        /// Returns the wrapped element itself, not a copy; Properties stores the dialog's element
        /// as the add-in's new configuration.
        /// </summary>
        public XmlElement ConfigXml
        {
            get { return configXml; }
        }
    }
}
