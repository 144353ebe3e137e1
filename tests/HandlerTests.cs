/*
 * Exercises the add-ins' server-side work against the service at Service.Url. Container searches
 * go through CompoundSelectorAddin.Search, with criteria written as "&FIELD=value" pairs, and
 * logons are checked by HasSearchPrivilege. Command verbs travel as XML documents through the
 * connection's DoCommands. The generated SOAP client is called directly, and the add-ins' toolbar
 * answers and assembly attributes are checked. SearchAddin builds a search add-in from raw
 * settings attributes, and SendCommand wraps one verb addressed to an add-in.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework;
using LanveTec.ENFramework.Client;
using LanveTec.ENMarket.InventoryIntegration.CowsWebService;
using LanveTec.ENStandard.Chemistry.RxnToolBar;
using Xunit;

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    /// <summary>The server-side command handlers, through DoCommands as the add-ins send them.</summary>
    public class HandlerTests
    {
        /// <summary>
        /// The settings text is inserted into the settings element as is, so callers pass whole
        /// attributes.
        /// </summary>
        internal static CompoundSelectorAddin SearchAddin(string settings)
        {
            XmlElement config = TestXml.Element("<invCompoundAddin><settings coeAppServerName='COE' wsdlPath='" + Service.Url + "' " + settings + "/></invCompoundAddin>");
            return new CompoundSelectorAddin(new AddinHost("Inventory Search", null, new ENCConnection("scientist", "TICKET-SCIENTIST")), config);
        }

        static XmlElement SendCommand(LanveTec.ENStandard.XmlConfigAddin addin, string verb, string attribute, string value)
        {
            XmlDocument doc = new XmlDocument();
            // The command element gets one attribute. The object node names the add-in the handler
            // should answer for, and DoCommands returns the answer element.
            XmlElement command = XmlCommand.AppendCommand(doc, verb);
            command.SetAttribute(attribute, value);
            XmlCommand.AppendObjectNode(addin, command);
            return ((ENCConnection)addin.Connection).DoCommands(doc);
        }

        static string Barcodes(XmlElement results)
        {
            // Reads BARCODE from every grandchild of the results element.
            return string.Join(",", results.SelectNodes("*/*/@BARCODE").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void SearchVerbAnswersDirectAndHitListSearches()
        {
            CompoundSelectorAddin addin = SearchAddin("authenticationType='1' username='scientist' password='secret' maxhits='1'");
            // With maxhits='1', only the first acetone container, C1001, comes back, although the
            // window shows two with maxhits 20.
            XmlElement results = addin.Search("&SUBSTANCE_NAME=" + Uri.EscapeDataString("acet"), "DirectSearch");
            Assert.Equal("searchResults", results.Name);
            Assert.Equal("C1001", Barcodes(results));
            // Listing hit lists needs no criteria.
            Assert.Equal("Solvents,Salts", string.Join(",", addin.Search("", CompoundSelectorAddin.GetHitListNames).SelectNodes("*/*/@NAME").Cast<XmlNode>().Select(n => n.Value)));
            Assert.Equal("C1001", Barcodes(addin.Search("&HitListID=7", CompoundSelectorAddin.ByHitListID)));
            Exception error = Assert.ThrowsAny<Exception>(() => SearchAddin("authenticationType='1' username='scientist' password='wrong'").Search("", "DirectSearch"));
            // A failed logon surfaces as an exception carrying the server's text.
            Assert.Equal("ERROR: Invalid username/password.  Logon denied", error.Message);
        }

        [Fact]
        public void SingleSignOnSearchSendsTheSessionTicket()
        {
            // authenticationType='0' uses the session ticket. The search control is created and
            // initialized with the add-in first, as the window does, before searching.
            CompoundSelectorAddin addin = SearchAddin("authenticationType='0'");
            ((ISimpleSearchContainer)((IRxnToolBarAddin)addin).CreateControl()).Initialize(addin);
            Assert.Equal("C1006", Barcodes(addin.Search("&CAS=7647", "DirectSearch")));
        }

        [Fact]
        public void SearchReadsTheResultsFileWhenThePathHasNoHttp()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "results.xml"), "<CONTAINERS><CONTAINER BARCODE='F1'/></CONTAINERS>");
            string old = Environment.CurrentDirectory;
            // The file is read relative to the current directory. That directory is process-wide,
            // so it is set to a fresh folder and restored in finally.
            Environment.CurrentDirectory = dir;
            try
            {
                XmlElement config = TestXml.Element("<invCompoundAddin><settings wsdlPath='results.xml' authenticationType='1' username='scientist'/></invCompoundAddin>");
                CompoundSelectorAddin addin = new CompoundSelectorAddin(new AddinHost("Inventory Search", null, new ENCConnection("scientist", null)), config);
                Assert.Equal("F1", Barcodes(addin.Search("", "DirectSearch")));
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void PrivilegeLookUpDecidesTheSearch()
        {
            string message;
            // A valid logon passes, and the failure message is shown if it does not.
            Assert.True(SearchAddin("authenticationType='1' username='scientist' password='secret'").HasSearchPrivilege(out message), message);
            Assert.False(SearchAddin("authenticationType='1' username='scientist' password='wrong'").HasSearchPrivilege(out message));
            // The message names the configured user in upper case.
            Assert.Equal("Sorry, an error occurred performing the search: This may be because you have used SCIENTIST who is not a CBOE user", message);
            Assert.False(SearchAddin("authenticationType='1' username='visitor' password='visitor'").HasSearchPrivilege(out message));
            Assert.Equal("Sorry, you don't have sufficient user privileges to search Inventory. Please contact your administrator", message);
            CompoundSelectorAddin sso = SearchAddin("authenticationType='0'");
            ((ISimpleSearchContainer)((IRxnToolBarAddin)sso).CreateControl()).Initialize(sso);
            Assert.True(sso.HasSearchPrivilege(out message));
            // Same single-sign-on configuration, but a session whose ticket the service does not
            // know.
            CompoundSelectorAddin unknownTicket = new CompoundSelectorAddin(new AddinHost("Inventory Search", null, new ENCConnection("guest", "NO-SUCH-TICKET")), sso.ConfigXmlElement);
            ((ISimpleSearchContainer)((IRxnToolBarAddin)unknownTicket).CreateControl()).Initialize(unknownTicket);
            Assert.False(unknownTicket.HasSearchPrivilege(out message));
            Assert.Equal("Sorry, an error occurred performing the search: This may be because you are not a CBOE User", message);
        }

        [Fact]
        public void GetValuesAnswersAnEmptyElementFromTheServerSide()
        {
            XmlElement result = SendCommand(SearchAddin("authenticationType='1'"), "getValues", "id", "1");
            // getValues is answered with an empty element of the same name.
            Assert.Equal("<getValues />", result.OuterXml);
        }

        [Fact]
        public void FetchContainerAmountAnswersTheQuantities()
        {
            XmlElement config = TestXml.Element("<syncContainerQuantityAddin><settings wsdlPath='" + Service.Url + "'/></syncContainerQuantityAddin>");
            SyncContainerQuantity addin = new SyncContainerQuantity(new ENCFormTool("Sync", new ENCSectionType(), new ENCConnection("scientist", null)), config);
            XmlElement result = SendCommand(addin, "fetchContainerAmount", "BarcodeList", "C1006,C9");
            Assert.Equal("result", result.Name);
            // C1006 has a quantity, and the unknown C9 still gets a container element with an
            // empty attribute; otherwise the join would be just "2.5 kg".
            Assert.Equal("2.5 kg|", string.Join("|", result.SelectNodes("containers/container/@remainingQuantityWithUnit").Cast<XmlNode>().Select(n => n.Value)));
        }

        [Fact]
        public void TranslateNames2IDsAnswersSynchronouslyAndAsynchronously()
        {
            COWSWebserviceSoap service = new COWSWebserviceSoap { Url = Service.Url };
            // Returns a count: three matches for Toluene and none for Water.
            Assert.Equal(3, service.TranslateNames2IDs("scientist", "secret", "SUBSTANCE_NAME=Toluene", ""));
            Assert.Equal(0, service.TranslateNames2IDs("scientist", "secret", "SUBSTANCE_NAME=Water", ""));
            int answer = -1;
            ManualResetEvent done = new ManualResetEvent(false);
            service.TranslateNames2IDsCompleted += (s, e) => { answer = e.Result; done.Set(); };
            service.TranslateNames2IDsAsync("scientist", "secret", "CAS=64-17-5", "");
            // The event fires on completion; the wait gives it 10 s before failing.
            Assert.True(done.WaitOne(10000));
            Assert.Equal(2, answer);
        }

        [Fact]
        public void ToolbarCommandsShowOnlyOnDataCollections()
        {
            IENCommand search = SearchAddin("");
            IENCommand sync = new SyncContainerQuantity(new ENCFormTool("Sync", new ENCSectionType(), new ENCConnection("scientist", null)));
            foreach (bool isData in new[] { true, false })
            {
                SectionView view = new SectionView(new Section(), isData);
                QuestionEventArgs visible = new QuestionEventArgs(), enabled = new QuestionEventArgs(), syncEnabled = new QuestionEventArgs();
                search.GetIsVisible(view, visible);
                search.GetIsEnabled(view, enabled);
                sync.GetIsEnabled(view, syncEnabled);
                // Both commands answer true only for a data-collection view.
                Assert.Equal(new[] { isData, isData, isData }, new[] { visible.Response, enabled.Response, syncEnabled.Response });
            }
            QuestionEventArgs other = new QuestionEventArgs { Response = true };
            // Any sender that is not a SectionView makes the search command invisible, even when
            // Response was already true.
            search.GetIsVisible(new object(), other);
            Assert.False(other.Response);
            ToolGetTypeEventArgs style = new ToolGetTypeEventArgs();
            search.GetStyle(null, style);
            Assert.Equal(ToolType.Button, style.ToolType);
        }

        [Fact]
        public void ReactionToolbarAddinGivesASearchControl()
        {
            IRxnToolBarAddin addin = SearchAddin("");
            Assert.IsType<CompoundSelectorCtl>(addin.CreateControl());
            // CheckUpdate answers true, and no structures are held.
            Assert.True(addin.CheckUpdate());
            Assert.Null(addin.Structures);
        }

        [Fact]
        public void AssemblyCarriesTheVersionInformation()
        {
            Assembly assembly = typeof(CompoundSelectorAddin).Assembly;
            Assert.Equal(LanveTec.ENFramework.AssemblyVersion.Version, assembly.GetName().Version.ToString());
            Assert.Equal(LanveTec.ENFramework.AssemblyVersion.AssemblyCompany, assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company);
            Assert.Equal(LanveTec.ENFramework.AssemblyVersion.AssemblyProduct, assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
            Assert.Equal(LanveTec.ENFramework.AssemblyVersion.AssemblyCopyright, assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright);
            Assert.Equal(LanveTec.ENFramework.AssemblyVersion.FileVersion, assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
        }
    }
}
