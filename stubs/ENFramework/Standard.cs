// Stand-in for the E-Notebook standard add-in library (LanveTec.ENStandard): the add-in base
// classes and the reaction toolbar interfaces. The host program itself is not rebuilt.
using System.Collections.Generic;
using System.Xml;
using LanveTec.ENFramework;

namespace LanveTec.ENStandard
{
    /// <summary>An add-in on its host.</summary>
    public abstract class ENAddin
    {
        protected ENAddin(IAddinHost host)
        {
            Host = host;
        }

        public IAddinHost Host { get; private set; }
        public ENConnection Connection { get { return Host.Connection; } }
    }

    /// <summary>An add-in whose configuration is one XML element named by NodeName.</summary>
    public abstract class XmlConfigAddin : ENAddin
    {
        protected XmlConfigAddin(IAddinHost host) : base(host)
        {
            ConfigXmlElement = new XmlDocument().CreateElement(NodeName);
        }

        protected XmlConfigAddin(IAddinHost host, XmlElement initialData) : this(host)
        {
            UpdateMembers(initialData);
        }

        public XmlElement ConfigXmlElement { get; protected set; }

        protected abstract string NodeName { get; }

        protected abstract void UpdateMembers(XmlElement contents);
    }
}

namespace LanveTec.ENStandard.Chemistry.RxnToolBar
{
    public class StructureProperties
    {
    }

    /// <summary>The control that a reaction toolbar add-in gives.</summary>
    public interface IRxnToolBarAddinControl
    {
    }

    /// <summary>An add-in of the reaction toolbar.</summary>
    public interface IRxnToolBarAddin
    {
        bool CheckUpdate();
        IRxnToolBarAddinControl CreateControl();
        ICollection<string> Structures { get; }
        StructureProperties GetStructureProperties(string name);
    }
}

namespace CSResourceLibrary.Properties
{
    /// <summary>The host's shared art; the icon is a blank placeholder.</summary>
    public static class Resources
    {
        public static System.Drawing.Icon ENotebook32bit
        {
            get { return new System.Drawing.Icon(typeof(Resources).Assembly.GetManifestResourceStream("ENotebook32bit.ico")); }
        }
    }
}
