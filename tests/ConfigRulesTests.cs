/*
 * Checks the add-ins' configuration objects directly on XML, with no add-in behind them. Required
 * settings throw FrameworkException when read, not when constructed. maxhits falls back to a
 * default that is written into the XML. Attribute mappings are parsed, filtered and written back
 * through the dictionary properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LanveTec.ENFramework;
using Xunit;

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    /// <summary>The rules of the add-ins' configuration objects.</summary>
    public class ConfigRulesTests
    {
        [Fact]
        public void MissingRequiredSettingsThrow()
        {
            // Password and target grid accept a present but empty attribute as "", while the four
            // other getters throw because their attributes are absent.
            InvCompoundConfig empty = new InvCompoundConfig(null, TestXml.Element("<c><settings password='' targetGridField=''/></c>"));
            foreach (Func<object> get in new Func<object>[] { () => empty.CoeAppServerName, () => empty.WsdlPath, () => empty.AuthenticationType, () => empty.Username })
                Assert.Throws<FrameworkException>(get);
            Assert.Equal("", empty.Password);
            Assert.Equal("", empty.TargetGridFieldName);
            InvCompoundConfig none = new InvCompoundConfig(null, TestXml.Element("<c/>"));
            // Without the attribute, even Password and TargetGridFieldName throw.
            Assert.Throws<FrameworkException>(() => none.Password);
            Assert.Throws<FrameworkException>(() => none.TargetGridFieldName);
            // Unlike Password, an empty wsdlPath still throws; the five absent sync settings throw
            // too.
            SyncContainerQuantityConfig sync = new SyncContainerQuantityConfig(null, TestXml.Element("<c><settings wsdlPath=''/></c>"));
            foreach (Func<object> get in new Func<object>[] { () => sync.WsdlPath, () => sync.ContainersGridField, () => sync.Barcode, () => sync.RemainingQuantity, () => sync.DateLastQuantitySynced, () => sync.SelectionProperty })
                Assert.Throws<FrameworkException>(get);
        }

        [Fact]
        public void MaxHitsFallsBackToFifteenAndWritesItBack()
        {
            // Both an absent and a non-numeric maxhits yield 15.
            foreach (string xml in new[] { "<c/>", "<c><settings maxhits='many'/></c>" })
            {
                InvCompoundConfig config = new InvCompoundConfig(null, TestXml.Element(xml));
                Assert.Equal(15, config.MaxHits);
                // Reading the fallback also writes "15" into the settings element, which must
                // exist afterward even when the XML started as "<c/>".
                Assert.Equal("15", ((XmlElement)config.ConfigXml.SelectSingleNode("settings")).GetAttribute("maxhits"));
            }
            Assert.Equal(40, new InvCompoundConfig(null, TestXml.Element("<c><settings maxhits='40'/></c>")).MaxHits);
        }

        [Fact]
        public void AttributeMappingsRoundTrip()
        {
            // The second CAS and BARCODE entries, the empty key and the empty value are all
            // dropped. Mapped='yes' and a missing Mapped both read as false.
            InvCompoundConfig config = new InvCompoundConfig(null, TestXml.Element(
                "<c><compoundAttributes><compoundAttribute Key='CAS' Value='CAS No' Mapped='True'/><compoundAttribute Key='CAS' Value='Second'/>" +
                "<compoundAttribute Key='' Value='No key'/><compoundAttribute Key='NAME' Value=''/><compoundAttribute Key='MW' Value='Weight' Mapped='yes'/></compoundAttributes>" +
                "<containerAttributes><containerAttribute cnKey='BARCODE' cnValue='Barcode' Mapped='True'/><containerAttribute cnKey='BARCODE' cnValue='Again'/></containerAttributes></c>"));
            Dictionary<string, AttributeMapping> compounds = config.CompoundAttributes;
            // Only two compounds survive, in document order, and the dictionary is keyed by Key,
            // as compounds["MW"] below shows.
            Assert.Equal("CAS=CAS No:True MW=Weight:False", Describe(compounds));
            Assert.Equal("BARCODE=Barcode:True", Describe(config.ContainerAttributes));
            compounds["MW"].Mapped = true;
            // Added under the key "LOC", but read back under its field name LOCATION, since only
            // the mapping's own values are written.
            compounds.Add("LOC", new AttributeMapping("LOCATION", "Location", false));
            config.CompoundAttributes = compounds;
            // An empty dictionary removes every container mapping.
            config.ContainerAttributes = new Dictionary<string, AttributeMapping>();
            Assert.Equal("CAS=CAS No:True MW=Weight:True LOCATION=Location:False", Describe(config.CompoundAttributes));
            Assert.Empty(config.ContainerAttributes);
        }

        static string Describe(Dictionary<string, AttributeMapping> mappings)
        {
            return string.Join(" ", mappings.Values.Select(m => m.DBField + "=" + m.Alias + ":" + m.Mapped));
        }
    }
}
