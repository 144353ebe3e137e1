/*
 * Reads and writes an add-in's settings directly on a configuration XML element, so every property
 * get or set goes to the XML and nothing is cached. Scalar settings are attributes of a single
 * "settings" child element, while the compound and container attribute mappings are lists of child
 * elements under their own nodes. Getters for required settings throw FrameworkException when the
 * value is absent, and setters create the settings element on first use. The mapping properties
 * convert between those XML lists and dictionaries of AttributeMapping keyed by database field
 * name, and MaxHits falls back to a default that it writes back.
 */
using System;
using System.Xml;
using LanveTec.COE.Framework.Util;
using LanveTec.ENFramework;
using LanveTec.ENStandard;
using LanveTec.COE.Framework.Common;
using System.Collections.Generic;
using LanveTec.COE.Framework.Controls.Tcl;
using LanveTec.COE.Framework.Common.Messaging;
using WebControls = LanveTec.COE.Framework.Controls.WebControls;
using LanveTec.COE.Framework.Controls;
using LanveTec.COE.Framework.COEConfigurationService;
using System.Windows.Forms;
using LanveTec.COE.Framework.COESecurityService;
using LanveTec.COE.Framework.Resources;

using LanveTec.COE.Framework.Common.PossibleValues;
using WindowsControls = LanveTec.COE.Framework.Controls.WindowsControls;
using LanveTec.COE.Framework.COEHitListService.ContrainerHitListService;
using LanveTec.COE.Framework.Controls.Services;
using LanveTec.COE.Framework.COEFormService;

namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary> Summary description for CompoundConfig.</summary>
    internal class InvCompoundConfig
	{
		#region Constructor

        /// <summary>
        /// Keeps a reference to configXml rather than a copy, so every setter changes the caller's
        /// element; new elements are created through its OwnerDocument.
        /// </summary>
        public InvCompoundConfig(ENAddin addin, XmlElement configXml)
		{
			this.addin = addin;
			this.configXml = configXml;
		}

		#endregion
		
		#region Properties
        /// <summary>
        /// SelectSingleNode and SelectNodes take these names as relative XPath, so each lookup
        /// matches only direct children of configXml or of the list element.
        /// </summary>
        private const string settingsNode = "settings";
        private const string coeAppServerNameAttr = "coeAppServerName";
        private const string wsdlPathAttr = "wsdlPath";
        private const string authenticationTypeAttr = "authenticationType";
        private const string usernameAttr = "username";
        private const string passwordAttr = "password";
        private const string targetGridFieldNameAttr = "targetGridField";
        private const string maxHitsAttr = "maxhits";
        private const string compoundAttributesNode = "compoundAttributes";
        private const string compoundAttributeNode = "compoundAttribute";
        private const string compoundAttributeKeyAttr = "Key";
        private const string compoundAttributeValueAttr = "Value";
        private const string compoundAttributeMappedAttr = "Mapped";
        private const string containerAttributesNode = "containerAttributes";
        private const string containerAttributeNode = "containerAttribute";
        /// <summary>
        /// Container entries keep their key and value under cnKey and cnValue, while both lists use
        /// Mapped for the flag.
        /// </summary>
        private const string containerAttributeKeyAttr = "cnKey";
        private const string containerAttributeValueAttr = "cnValue";
        private const string containerAttributeMappedAttr = "Mapped";
        /// <summary>
        /// Used by MaxHits whenever the stored value is missing or cannot be converted; for example
        /// maxhits="abc" reads as 15 and the attribute is rewritten as "15".
        /// </summary>
        private const int maxHitsDefaultSize = 15;

        public string CoeAppServerName
        {
            get
            {
                // Only the first settings child is used. An empty attribute is treated the same as
                // a missing one, because GetAttribute returns an empty string rather than null
                // when the attribute is absent.
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null || String.IsNullOrEmpty(settings.GetAttribute(coeAppServerNameAttr)))
                {
                    throw new FrameworkException("the COE application server name is not configured properly");
                }
                return settings.GetAttribute(coeAppServerNameAttr);
            }
            set
            {
                // If no settings element exists, one is appended at the end of configXml, so
                // setting any scalar property is enough to start a fresh configuration; later
                // setters reuse that element.
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(coeAppServerNameAttr, value);
            }
        }

        /// <summary>
        /// Same read and write rules as CoeAppServerName, stored in the wsdlPath attribute.
        /// </summary>
        public string WsdlPath
        {
            get
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null || String.IsNullOrEmpty(settings.GetAttribute(wsdlPathAttr)))
                {
                    throw new FrameworkException("the WSDL path is not configured properly");
                }
                return settings.GetAttribute(wsdlPathAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(wsdlPathAttr, value);
            }
        }

        public AuthenticationType AuthenticationType
        {
            get
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null || String.IsNullOrEmpty(settings.GetAttribute(authenticationTypeAttr)))
                {
                    throw new FrameworkException("the authentication setting is not configured properly");
                }
                // The text is parsed as Int16 and cast to the enum. Non-numeric text throws
                // FormatException and a number outside the Int16 range throws OverflowException
                // instead of FrameworkException, while a number that names no enum member is
                // returned unchanged.
                return (AuthenticationType)Int16.Parse(settings.GetAttribute(authenticationTypeAttr));
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                // Written as the enum's integer value, for example a member with value 2 is stored
                // as "2", which is the form the getter parses.
                settings.SetAttribute(authenticationTypeAttr, ((int)value).ToString());
            }
        }

        public string Username
        {
            get
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null || String.IsNullOrEmpty(settings.GetAttribute(usernameAttr)))
                {
                    throw new FrameworkException("the username is not configured properly");
                }
                return settings.GetAttribute(usernameAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(usernameAttr, value);
            }
        }

        public string Password
        {
            get
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                // GetAttribute returns an empty string, not null, so only a missing settings
                // element throws here; an absent or empty password is returned as an empty string.
                if (settings == null || settings.GetAttribute(passwordAttr) == null)
                {
                    throw new FrameworkException("the password is not configured properly");
                }
                return settings.GetAttribute(passwordAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(passwordAttr, value);
            }
        }

        public string TargetGridFieldName
        {
            get
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                // As with Password, only a missing settings element throws; an absent attribute
                // reads as an empty string.
                if (settings == null || settings.GetAttribute(targetGridFieldNameAttr) == null)
                {
                    throw new FrameworkException("the target grid field is not configured properly");
                }
                return settings.GetAttribute(targetGridFieldNameAttr);
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                settings.SetAttribute(targetGridFieldNameAttr, value);
            }
        }

        public int MaxHits
        {
            get
            {
                int hits;
                try
                {
                    XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                    if (settings == null || settings.GetAttribute(maxHitsAttr) == null)
                    {                        
                        throw new FrameworkException("MaxHits is not configured properly");
                    }
                    // Any failure in this block falls through to the default: a missing settings
                    // element, an empty attribute (Convert.ToInt32 throws FormatException on ""),
                    // text that is not an integer, or a value beyond the Int32 range.
                    hits = Convert.ToInt32(settings.GetAttribute(maxHitsAttr));
                }
                catch(Exception)
                {
                 // Writing the default through the setter also creates the settings element if it
                 // was missing, so this getter changes configXml and the next read finds 15
                 // without failing.
                 MaxHits = maxHitsDefaultSize;
                 hits = maxHitsDefaultSize;
                }
                return hits;                
            }
            set
            {
                XmlElement settings = (XmlElement)this.configXml.SelectSingleNode(settingsNode);
                if (settings == null)
                {
                    settings = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(settingsNode));
                }
                // The range is not checked, so zero or negative counts are written and later read
                // back as they are.
                settings.SetAttribute(maxHitsAttr, value.ToString());
            }
        }

        public Dictionary<string, AttributeMapping> CompoundAttributes
        {
            get
            {                
                // A new dictionary is built on every read, so changes to the returned dictionary
                // or its entries reach the XML only when the whole dictionary is assigned back
                // through the setter.
                Dictionary<string, AttributeMapping> attributes = new Dictionary<string, AttributeMapping>();
                XmlElement compounds = (XmlElement)this.configXml.SelectSingleNode(compoundAttributesNode);
                if (compounds != null)
                {
                    XmlNodeList compoundnodes = compounds.SelectNodes(compoundAttributeNode);

                    if (compoundnodes != null)
                    {
                        foreach (XmlElement compound in compoundnodes)
                        {
                            // Entries with an empty Key or Value are skipped, and a missing
                            // attribute counts as empty because GetAttribute returns an empty
                            // string.
                            if ((ENFramework.NonNull.NonNullString(compound.GetAttribute(compoundAttributeKeyAttr)) != "")
                                && (ENFramework.NonNull.NonNullString(compound.GetAttribute(compoundAttributeValueAttr)) != ""))
                            {
                                bool mapped;
                                String strMapped = compound.GetAttribute(compoundAttributeMappedAttr);
                                // TryParse ignores case, so "true" and "TRUE" both load as mapped;
                                // when Mapped is absent or holds any other text, mapped stays
                                // false and the entry loads as unmapped.
                                Boolean.TryParse(strMapped, out mapped);
                                AttributeMapping attrMapping = new AttributeMapping(compound.GetAttribute(compoundAttributeKeyAttr),
                                    compound.GetAttribute(compoundAttributeValueAttr), mapped);
                                
                                // With duplicate keys the first element in document order wins and
                                // later ones are ignored. Keys are compared case-sensitively by
                                // the default comparer, so "A" and "a" both load as separate
                                // entries.
                                if (!attributes.ContainsKey(compound.GetAttribute(compoundAttributeKeyAttr)))
                                {
                                    attributes.Add(compound.GetAttribute(compoundAttributeKeyAttr), attrMapping);
                                }
                            }
                        }
                    }
                }
                return attributes;
            }
            set
            {
                // This setter replaces the list instead of merging. The old list element is
                // removed and a fresh one is appended at the end of configXml, so any entry left
                // out of the new dictionary is dropped. Value must not be null, since enumerating
                // it happens after the old list is already gone.
                XmlElement compounds = (XmlElement)this.configXml.SelectSingleNode(compoundAttributesNode);
                if (compounds != null)
                {
                    compounds.ParentNode.RemoveChild(compounds);
                }

                compounds = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(compoundAttributesNode));
                Dictionary<string, AttributeMapping> attributes = value;
                foreach (string key in attributes.Keys)
                {
                    // Entries with an empty key or a null mapping are skipped. The element takes
                    // its Key from the mapping's DBField rather than from the dictionary key, so a
                    // mapping filed under a different key is written under its own DBField.
                    if (!String.IsNullOrEmpty(key) && attributes[key] != null)
                    {
                        AttributeMapping attrMapping = attributes[key];
                        XmlElement attributeElement = (XmlElement)compounds.AppendChild(compounds.OwnerDocument.CreateElement(compoundAttributeNode));
                        attributeElement.SetAttribute(compoundAttributeKeyAttr, attrMapping.DBField);
                        attributeElement.SetAttribute(compoundAttributeValueAttr, attrMapping.Alias);
                        // Boolean.ToString writes "True" or "False", which the getter's
                        // case-insensitive TryParse reads back.
                        attributeElement.SetAttribute(compoundAttributeMappedAttr, attrMapping.Mapped.ToString());
                    }
                }
            }
        }

        public Dictionary<string, AttributeMapping> ContainerAttributes
        {
            get
            {
                // Same reading rules as CompoundAttributes, applied to containerAttribute elements
                // with cnKey and cnValue; the two lists are read and written independently.
                Dictionary<string, AttributeMapping> attributes = new Dictionary<string, AttributeMapping>();
                XmlElement container = (XmlElement)this.configXml.SelectSingleNode(containerAttributesNode);
                if (container != null)
                {
                    XmlNodeList containernodes = container.SelectNodes(containerAttributeNode);

                    if (containernodes != null)
                    {
                        foreach (XmlElement cont in containernodes)
                        {
                            if ((ENFramework.NonNull.NonNullString(cont.GetAttribute(containerAttributeKeyAttr)) != "")
                                && (ENFramework.NonNull.NonNullString(cont.GetAttribute(containerAttributeValueAttr)) != ""))
                            {
                                bool mapped;
                                String strMapped = cont.GetAttribute(containerAttributeMappedAttr);
                                Boolean.TryParse(strMapped, out mapped);
                                AttributeMapping attrMapping = new AttributeMapping(cont.GetAttribute(containerAttributeKeyAttr),
                                    cont.GetAttribute(containerAttributeValueAttr), mapped);
                                if (!attributes.ContainsKey(cont.GetAttribute(containerAttributeKeyAttr)))
                                {
                                    attributes.Add(cont.GetAttribute(containerAttributeKeyAttr), attrMapping);
                                }
                            }
                        }
                    }
                }
                return attributes;
            }
            set
            {
                // Same remove-then-rebuild as the compound setter. Each setter appends its list
                // last, so assigning one list can move it after the other list among configXml's
                // children without changing either list's content.
                XmlElement container = (XmlElement)this.configXml.SelectSingleNode(containerAttributesNode);
                if (container != null)
                {
                    container.ParentNode.RemoveChild(container);
                }

                container = (XmlElement)configXml.AppendChild(configXml.OwnerDocument.CreateElement(containerAttributesNode));
                Dictionary<string, AttributeMapping> attributes = value;
                foreach (string key in attributes.Keys)
                {
                    if (!String.IsNullOrEmpty(key) && attributes[key] != null)
                    {
                        AttributeMapping attrMapping = attributes[key];
                        XmlElement attributeElement = (XmlElement)container.AppendChild(container.OwnerDocument.CreateElement(containerAttributeNode));
                        attributeElement.SetAttribute(containerAttributeKeyAttr, attrMapping.DBField);
                        attributeElement.SetAttribute(containerAttributeValueAttr, attrMapping.Alias);
                        attributeElement.SetAttribute(containerAttributeMappedAttr, attrMapping.Mapped.ToString());
                    }
                }
            }  
        }

        /// <summary>
        /// Returns the live element that every property reads and writes, so a caller sees all
        /// changes made through the setters, including the default written by MaxHits.
        /// </summary>
        public XmlElement ConfigXml
        {
            get
            {
                return configXml;
            }
        }

		#endregion
		#region Data Members

        private ENAddin addin;
		/// <summary>
		/// The element that all properties work on; it is assigned only in the constructor.
		/// </summary>
		private XmlElement configXml;
        
		#endregion
	}
}
