/*
 * Adds a compound search to a toolbar and command framework, and handles its own commands on the
 * receiving side. The sending methods (Search, ConstructDataAndLookUpPrivilege, InitializeCtrl)
 * build XML command documents and post them through the connection's DoCommands. On the receiving
 * side, DoCommand routes each verb by its local name to a handler that calls the SOAP proxy and
 * wraps the reply string in XML. Settings live in an XML element, and ConfigObj wraps a fresh
 * clone of it on every read. HasSearchPrivilege turns the privilege reply into a yes or no plus a
 * user message. In ENotebook mode, both sending paths read the session tag through the static
 * control reference, so that reference must be set before they run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Data.SqlTypes;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Schema;
using LanveTec.ENFramework;
using LanveTec.ENFramework.Client;
using LanveTec.ENFramework.Client.DataGridAddin;
using LanveTec.ENFramework.Server;
using LanveTec.ENStandard;
using System.Collections.Generic;
using LanveTec.ENStandard.Chemistry.RxnToolBar;
using LanveTec.ENMarket.InventoryIntegration.CowsWebService;
using System.Net.Security;
using DevExpress.XtraGrid;
using System.Drawing.Design;
using LanveTec.ENFramework.Server.Security;


namespace LanveTec.ENMarket.InventoryIntegration
{
    /// <summary>
    /// The verb names posted by the sending methods are exactly the cases DoCommand switches on, so
    /// renaming a verb on one side means renaming it on the other.
    /// </summary>
    public class CompoundSelectorAddin : XmlConfigAddin, IENCConfigurableAddin, IRxnToolBarAddin, IENCommandHandler, IENCommand
    {
        internal const string mimeXml = "text/xml";
        const string nodeName = "invCompoundAddin";
        /// <summary>
        /// These three strings are the search modes. Search writes one as the SEARCHTYPE attribute,
        /// and XmlSearch compares that attribute against the same constants to choose the service
        /// search type.
        /// </summary>
        internal const string ByHitListID = "ByHitListID";
        internal const string GetHitListNames = "GetHitListNames";
        internal const string ByHitListName = "ByHitListName";

        /// <summary>
        /// searchCmd is both the verb Search posts and the case DoCommand sends to XmlSearch.
        /// queryString names the attribute that carries the query text between them.
        /// </summary>
        const string searchCmd = "search";
        const string queryString = "queryString";
        const string searchResults = "searchResults";

        /// <summary>
        /// Holds the control most recently made by CreateControl; each call replaces it.
        /// </summary>
        private CompoundSelectorCtl mInvCompoundCtl;

        /// <summary>
        /// Rewritten by GetIsEnabled and GetIsVisible whenever the sender is a collection view, so
        /// it holds the collection from the latest such query.
        /// </summary>
        internal LanveTec.ENFramework.ICollection currentCollection;

        /// <summary>
        /// Set from the sender in Clicked just before the add-compound dialog is shown.
        /// </summary>
        internal ISectionView sectionView;

        /// <summary>
        /// Static, so it is shared by every instance. In ENotebook mode its Connection.Session.Tag
        /// becomes the SessionTag attribute in both Search and ConstructDataAndLookUpPrivilege.
        /// </summary>
        public static CompoundSelectorCtl referenceToAddinCtrl = null;

        public CompoundSelectorAddin(IAddinHost host) : base(host)
        {
        }

        public CompoundSelectorAddin(IAddinHost host, XmlElement initialData) : base(host, initialData)
        {
        }

        bool IRxnToolBarAddin.CheckUpdate()
        {
            return true;
        }

        IRxnToolBarAddinControl IRxnToolBarAddin.CreateControl()
        {
            mInvCompoundCtl = new CompoundSelectorCtl();
            return mInvCompoundCtl;
        }

        ICollection<string> IRxnToolBarAddin.Structures
        {
            get
            {
                return null;
            }
        }

        StructureProperties IRxnToolBarAddin.GetStructureProperties(string name)
        {
            return null;
        }

        /// <summary>
        /// Posts a getValues verb, which DoCommand routes to GetSupplierValues; the returned
        /// element is not kept.
        /// </summary>
        private void InitializeCtrl()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement command = XmlCommand.AppendCommand(doc, "getValues");
            XmlCommand.AppendObjectNode(this, command);
            ((ENCConnection)Connection).DoCommands(doc);
        }

        protected override string NodeName
        {
            get
            {
                return nodeName;
            }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK and the edited XML text differs from
        /// the stored text. The check compares OuterXml strings, so any textual difference, such as
        /// reordered attributes, counts as a change.
        /// </summary>
        bool IENCConfigurableAddin.Properties()
        {
            using (CompoundSelectorAddinConfigForm configForm = new CompoundSelectorAddinConfigForm())
            {
                configForm.Initialize(this);
                DialogResult dlgResult = configForm.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // Assigning only on a real change keeps the return value meaningful to callers
                    // that decide from it whether the settings need saving.
                    if (this.ConfigXmlElement.OuterXml != configForm.ConfigObj.ConfigXml.OuterXml)
                    {
                        this.ConfigXmlElement = configForm.ConfigObj.ConfigXml;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Stores a clone rather than the element passed in, so later edits to contents cannot
        /// alter the stored settings. Equal OuterXml leaves the current element untouched.
        /// </summary>
        protected override void UpdateMembers(XmlElement contents)
        {
            if (contents.OuterXml != ConfigXmlElement.OuterXml)
            {
                this.ConfigXmlElement = (XmlElement)contents.Clone();
            }
        }

        /// <summary>
        /// Every read builds a new wrapper over a new clone, so setters on the returned object
        /// never persist. To change settings, assign ConfigXmlElement.
        /// </summary>
        internal InvCompoundConfig ConfigObj
        {
            get
            {
                // Return a clone so the clients can't change the doc's guts
                return new InvCompoundConfig(this, (XmlElement)ConfigXmlElement.Clone());
            }
        }

        /// <summary>
        /// Builds and posts a search verb, then returns the searchResults element produced by
        /// XmlSearch. In Specified mode the configured credentials go into the query string. In
        /// ENotebook mode only the session tag is sent, as its own attribute.
        /// </summary>
        internal XmlElement Search(string querystringParam, string searchMode)
        {
            XmlDocument doc = new XmlDocument();
            string userName = string.Empty;
            string password = string.Empty;
            XmlElement command = XmlCommand.AppendCommand(doc, searchCmd);
            command.SetAttribute("SEARCHTYPE", searchMode);
            if (this.ConfigObj.AuthenticationType == AuthenticationType.Specified)
            {
                userName = this.ConfigObj.Username;
                password = this.ConfigObj.Password;
            }
            else if (this.ConfigObj.AuthenticationType == AuthenticationType.ENotebook)
            {
                command.SetAttribute("SessionTag", Convert.ToString(referenceToAddinCtrl.Connection.Session.Tag));
            }
            // Every mode except ByHitListName gets the credential prefix, so querystringParam must
            // start with "&" to stay a separate parameter. For example, user "u1", password "p1"
            // and "&q=5" give "CSUserName=u1&CSUserID=p1&q=5". In ENotebook mode both values are
            // empty, giving "CSUserName=&CSUserID=&q=5".
            if (searchMode != ByHitListName)
            {
                querystringParam = "CSUserName=" + userName + "&CSUserID=" + password + querystringParam;
            }
            command.SetAttribute(queryString, querystringParam);
            XmlCommand.AppendObjectNode(this, command);
            return ((ENCConnection)Connection).DoCommands(doc);
        }

        /// <summary>
        /// Runs on the handling side. Its output is always a searchResults element, empty when
        /// there is no reply, otherwise holding the parsed reply's root element.
        /// </summary>
        private XmlElement XmlSearch(XmlElement verbNode, XmlDocument resultDoc)
        {
            XmlElement searchResultsNode = resultDoc.CreateElement(searchResults);
            string wsdl = this.ConfigObj.WsdlPath;
            string results = string.Empty;
            // IndexOf is case-sensitive and matches "http" anywhere in the path. Any path without
            // it is read as a file under the current directory, and that file's text is used as
            // the results instead of calling the service.
            if (wsdl.IndexOf("http") < 0)
            {
                using (StreamReader sr = File.OpenText(Environment.CurrentDirectory + "\\" + wsdl))
                {
                    results = sr.ReadToEnd();
                }

            }
            else
            {
                COWSWebserviceSoap servicewsdl = new COWSWebserviceSoap();
                servicewsdl.Url = this.ConfigObj.WsdlPath;
                string queryStrResult = verbNode.GetAttribute(queryString);
                string fieldNameValues = "";
                string appServer = this.ConfigObj.CoeAppServerName;
                string tableName = "Inventory";
                string searchType = "";
                int maxHits = this.ConfigObj.MaxHits;
                // Any SEARCHTYPE value other than the three constants leaves searchType empty. The
                // attribute must exist on the verb, which Search always ensures.
                if (verbNode.Attributes["SEARCHTYPE"].Value == ByHitListID)
                {
                    searchType = ByHitListID;
                }
                if (verbNode.Attributes["SEARCHTYPE"].Value == GetHitListNames)
                {
                    searchType = GetHitListNames;
                }
                if (verbNode.Attributes["SEARCHTYPE"].Value == ByHitListName)
                {
                    searchType = ByHitListName;
                }
                // If the authentication type is neither Specified nor ENotebook, no call is made,
                // results stays empty and an empty searchResults element is returned.
                if (this.ConfigObj.AuthenticationType == AuthenticationType.Specified)
                {
                    string userName = this.ConfigObj.Username;
                    string password = this.ConfigObj.Password;
                    results = servicewsdl.Search(queryStrResult, fieldNameValues, userName, password, appServer, tableName, searchType, maxHits);
                }
                else if (this.ConfigObj.AuthenticationType == AuthenticationType.ENotebook)
                {
                    string clientGUID = verbNode.GetAttribute("SessionTag");
                    results = servicewsdl.SearchSSO(queryStrResult, fieldNameValues, clientGUID, appServer, tableName, searchType, maxHits);
                }
            }
            if (!String.IsNullOrEmpty(results))
            {
                XmlDocument xmlResults = new XmlDocument();
                // A reply that is not XML becomes an exception. Text starting with "ERROR" is
                // passed on verbatim; anything else carries only the parser's message.
                try
                {
                    xmlResults.LoadXml(results);
                }
                catch (XmlException xmle)
                {
                    if (results.StartsWith("ERROR"))
                        throw new Exception(results);

                    throw new Exception(xmle.Message);
                }

                if (xmlResults.DocumentElement != null)
                {
                    // The parsed root belongs to another document, so it has to be imported into
                    // resultDoc before it can be appended.
                    searchResultsNode.AppendChild(searchResultsNode.OwnerDocument.ImportNode(xmlResults.DocumentElement, true));
                }

            }
            return searchResultsNode;
        }

        /// <summary>
        /// Verbs without a matching case return null.
        /// </summary>
        XmlElement IENCommandHandler.DoCommand(System.Xml.XmlElement verbNode, System.Xml.XmlDocument resultDoc)
        {
            switch (verbNode.LocalName)
            {
                case searchCmd:
                    return XmlSearch(verbNode, resultDoc);
                case "getValues":
                    return GetSupplierValues(verbNode, resultDoc);
                case "privilegeLookUp":
                    return LookUpPrivilege(verbNode, resultDoc);
            }
            return null;
        }

        /// <summary>
        /// Method to get the values for the Supplier field
        /// </summary>
        /// <param name="verbNode">Xml containing the parameters sent from the client</param>
        /// <param name="resultDoc">Result Xml doc</param>
        /// <returns>Empty Xml element named after the request</returns>
        XmlElement GetSupplierValues(XmlElement verbNode, XmlDocument resultDoc)
        {
            XmlElement returnNode = resultDoc.CreateElement(verbNode.Name);
            DataConnection containerDB = ((ENSConnection)Connection).DataConnection;
            containerDB.ExecuteScalar("select lpad(person_id,3,0) || ' : ' || first_name || ' ' || last_name from cs_security.people");
            return returnNode;
        }

        /// <summary>
        /// Reads the credentials or session tag from the attributes set by
        /// ConstructDataAndLookUpPrivilege. The service address comes from this instance's
        /// configuration. The reply text is placed as the element's inner text for
        /// GetUserPrivileges to parse.
        /// </summary>
        private XmlElement LookUpPrivilege(XmlElement verbNode, XmlDocument resultdoc)
        {
            XmlElement returnNode = resultdoc.CreateElement("privilegeLookUp");
            COWSWebserviceSoap servicewsdl = new COWSWebserviceSoap();
            string resultString = string.Empty;
            string appServerName = verbNode.GetAttribute("CoeAppServer");
            servicewsdl.Url = this.ConfigObj.WsdlPath;
            if (ConfigObj.AuthenticationType == AuthenticationType.Specified)
            {
                string usernameToLookup = verbNode.GetAttribute("CSUserName");
                string passwordToLookup = verbNode.GetAttribute("CSUserID");
                resultString = servicewsdl.GetPrivileges(usernameToLookup, passwordToLookup, appServerName);
            }
            else if (ConfigObj.AuthenticationType == AuthenticationType.ENotebook)
            {
                string clientGUID = verbNode.GetAttribute("SessionTag");
                resultString = servicewsdl.GetPrivilegesSSO(clientGUID, appServerName);
            }
            // A null reply becomes an empty string, which GetUserPrivileges then reports as
            // "Empty".
            returnNode.InnerText = (!string.IsNullOrEmpty(resultString)) ? resultString : string.Empty;
            return returnNode;
        }

        private string GetLoggedInUserName()
        {
            // Upper-cased to match the upper-casing of the configured username in
            // HasSearchPrivilege.
            return Connection.People[Connection.LoggedInUserKey].UserName.ToUpper();
        }

        /// <summary>
        /// Returns true only when the privilege XML loads, contains no ERRORS/ERROR nodes and has
        /// at least one INV_BROWSE_ALL element equal to 1. Every false return fills the out
        /// message.
        /// </summary>
        internal bool HasSearchPrivilege(out string returnMessageOnErrorOrUnPrivileged)
        {
            returnMessageOnErrorOrUnPrivileged = string.Empty;
            string noPrivilegeString = string.Empty;
            string message = string.Empty;
            string sUserName = string.Empty;
            XmlDocument privilegeDoc = new XmlDocument();

            // Builds the hint shown when the service rejects the identity. Outside ENotebook mode
            // the hint names the configured username in upper case.
            if (this.ConfigObj.AuthenticationType != AuthenticationType.ENotebook)
            {
                sUserName = ConfigObj.Username.ToUpper();
                noPrivilegeString = "This may be because you have used " + sUserName + " who is not a CBOE user";
            }
            else
            {
                noPrivilegeString = "This may be because you are not a CBOE User";
                sUserName = GetLoggedInUserName();
            }

            message = GetUserPrivileges(ref privilegeDoc);
            // No child nodes means GetUserPrivileges loaded nothing, so message holds its status
            // code or the service's raw reply text.
            if (privilegeDoc.ChildNodes.Count == 0)
            {
                if (message.Equals("WSDLOrHostmissing"))
                {
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: WSDL path or Host name missing";
                    return false;
                }
                else if (message.StartsWith("Fail:"))
                {
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: " + message.Replace("Fail:", string.Empty);
                    return false;
                }
                else if (message.Equals("Empty"))
                {
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: No response from server";
                    return false;
                }
                else if (message.Equals("ERROR: Not a valid Ticket"))
                {
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: " + noPrivilegeString;
                }
                else
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: " + message;
                return false;
            }
            // A reply shaped as an ERRORS root with ERROR children means the service reported
            // failures instead of privileges.
            XPathNodeIterator errorIterator = privilegeDoc.CreateNavigator().Select("ERRORS/ERROR");

            if (errorIterator != null && errorIterator.Count > 0)
            {
                string errorMessage = "";
                XmlNodeList errorNodeList = privilegeDoc.SelectNodes("ERRORS/ERROR");
                if (errorNodeList != null)
                {
                    // Joins every ERROR text with a newline after each entry, so the logon-denied
                    // phrase can be found whichever entry holds it.
                    for (int index = 0; index <= errorNodeList.Count - 1; index++)
                    {
                        errorMessage += errorNodeList[index].InnerText + Environment.NewLine;
                    }
                }
                if (errorMessage.Contains("Invalid username/password.  Logon denied"))
                {
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: " + noPrivilegeString;
                }
                else
                    returnMessageOnErrorOrUnPrivileged = "Sorry, an error occurred performing the search: " + errorMessage;
                return false;
            }

            string optionString = string.Empty;
            // Matches any INV_BROWSE_ALL element at any depth whose string value compares equal to
            // the number 1. Both "1" and "1.0" pass, while "0" or a missing element fails.
            XmlNodeList browseAllNodes = privilegeDoc.SelectNodes("//INV_BROWSE_ALL[.=1]");
            // optionString can only be empty or "Search" here, so the check below is really
            // whether the browse privilege was found.
            if (browseAllNodes == null || browseAllNodes.Count <= 0)
            {
                optionString += "Search";
            }
            if (!string.IsNullOrEmpty(optionString))
            {
                returnMessageOnErrorOrUnPrivileged = "Sorry, you don't have sufficient user privileges to search Inventory. Please contact your administrator";
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns a status string: "WSDLOrHostmissing" when the service path or host is not
        /// configured, "Fail:" plus the exception text, "Empty" for no reply, "OK" after a
        /// successful parse, or the raw reply text when it is not XML. privilegeXmlDoc is filled in
        /// place only on "OK".
        /// </summary>
        public string GetUserPrivileges(ref XmlDocument privilegeXmlDoc)
        {
            XmlElement vbNode = null;
            string result = "Empty";
            if (string.IsNullOrEmpty(ConfigObj.WsdlPath) || string.IsNullOrEmpty(ConfigObj.CoeAppServerName))
            {
                return "WSDLOrHostmissing";
            }

            try
            {
                vbNode = ConstructDataAndLookUpPrivilege();
            }
            catch (System.Exception e)
            {
                result = "Fail:" + e.Message;
                return result;
            }
            // vbNode is the element returned by DoCommands, whose inner text is the reply string
            // set by LookUpPrivilege.
            if (vbNode != null && !(string.IsNullOrEmpty(vbNode.InnerText)))
            {
                try
                {
                    privilegeXmlDoc.LoadXml(vbNode.InnerText);
                    result = "OK";
                }
                catch (XmlException)
                {
                    // Non-XML text is returned unchanged. For example, "ERROR: Not a valid Ticket"
                    // is what HasSearchPrivilege compares against exactly.
                    result = vbNode.InnerText;
                    return result;
                }

            }
            else
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Create the Verb node to communicate to the Daemon.
        /// </summary>
        internal XmlElement ConstructDataAndLookUpPrivilege()
        {
            // Attribute names here must match those LookUpPrivilege reads: CSUserName, CSUserID,
            // SessionTag and CoeAppServer. Exceptions thrown from DoCommands surface in
            // GetUserPrivileges as "Fail:" results.
            XmlDocument doc = new XmlDocument();
            XmlElement command = XmlCommand.AppendCommand(doc, "privilegeLookUp");
            if (ConfigObj.AuthenticationType == AuthenticationType.Specified)
            {
                command.SetAttribute("CSUserName", ConfigObj.Username);
                command.SetAttribute("CSUserID", ConfigObj.Password);
            }
            else if (ConfigObj.AuthenticationType == AuthenticationType.ENotebook)
            {
                command.SetAttribute("SessionTag", Convert.ToString(referenceToAddinCtrl.Connection.Session.Tag));
            }
            command.SetAttribute("CoeAppServer", ConfigObj.CoeAppServerName);
            command.SetAttribute("WSDL", ConfigObj.WsdlPath);
            XmlCommand.AppendObjectNode(this, command);
            return ((ENCConnection)Connection).DoCommands(doc);
        }

        void IENCommand.Clicked(object sender, ToolClickedEventArgs e)
        {
            // The sender is cast without a check, so this command must only be raised by a section
            // view.
            sectionView = (ISectionView)sender;
            using (AddCompoundUI uiform = new AddCompoundUI(this))
                uiform.ShowDialog();
        }

        void IENCommand.GetIsEnabled(object sender, QuestionEventArgs e)
        {
            // Enabled only when the sender is a collection view whose selected collection is a
            // data collection. As a side effect, currentCollection is updated.
            if (sender is ICollectionView)
            {
                currentCollection = ((ICollectionView)sender).SelectedCollection;                
                e.Response = currentCollection.IsDataCollection;                
            }
            else            
                e.Response = false;            
        }

        /// <summary>
        /// Uses the same rule as GetIsEnabled, so the button is visible exactly when it is enabled.
        /// </summary>
        void IENCommand.GetIsVisible(object sender, QuestionEventArgs e)
        {
            if (sender is ICollectionView)
            {
                currentCollection = ((ICollectionView)sender).SelectedCollection;                
                e.Response = currentCollection.IsDataCollection;                
            }
            else            
                e.Response = false;            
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
    }
}
