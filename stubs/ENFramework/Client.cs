// Stand-in for the E-Notebook client framework (LanveTec.ENFramework.Client): the client
// connection, add-in hosts and toolbar command plumbing. The host program itself is not rebuilt.
using System;
using System.Xml;
using LanveTec.ENFramework.Server;

namespace LanveTec.ENFramework
{
    /// <summary>A plain add-in host.</summary>
    public class AddinHost : IAddinHost
    {
        public AddinHost(string name, object container, ENConnection connection)
        {
            Name = name;
            Container = container;
            Connection = connection;
        }

        public string Name { get; private set; }
        public object Container { get; private set; }
        public ENConnection Connection { get; private set; }
    }
}

namespace LanveTec.ENFramework.Client
{
    /// <summary>The client's connection; DoCommands does the server's part of each command.</summary>
    public class ENCConnection : ENConnection
    {
        public ENCConnection(string userName, object ticket) : base(userName, ticket) { }

        /// <summary>
        /// Sends the command document to the server: the add-in named in its object node is created
        /// there from the configuration it carries, on a host with a server connection, and its
        /// handler's answer is returned.
        /// </summary>
        public XmlElement DoCommands(XmlDocument doc)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(doc.OuterXml);
            XmlElement verb = (XmlElement)request.DocumentElement.FirstChild;
            XmlElement objectNode = (XmlElement)verb.SelectSingleNode(XmlCommand.ObjectNode);
            ENSConnection server = new ENSConnection(People[LoggedInUserKey].UserName, Session.Tag);
            IAddinHost host = new AddinHost(objectNode.GetAttribute("host"), null, server);
            object addin = Activator.CreateInstance(Type.GetType(objectNode.GetAttribute("type"), true), host, (XmlElement)objectNode.FirstChild);
            return ((IENCommandHandler)addin).DoCommand(verb, new XmlDocument());
        }
    }

    /// <summary>The type of section that a form tool is placed on.</summary>
    public class ENCSectionType
    {
    }

    /// <summary>Hosts an add-in as a form tool.</summary>
    public class ENCFormTool : AddinHost
    {
        public ENCFormTool(string name, object container, ENConnection connection) : base(name, container, connection) { }
    }

    /// <summary>An add-in whose configuration the user can edit.</summary>
    public interface IENCConfigurableAddin
    {
        bool Properties();
    }

    /// <summary>A toolbar command of an add-in.</summary>
    public interface IENCommand
    {
        void Clicked(object sender, ToolClickedEventArgs e);
        void GetIsEnabled(object sender, System.Windows.Forms.QuestionEventArgs e);
        void GetIsVisible(object sender, System.Windows.Forms.QuestionEventArgs e);
        void GetStyle(object sender, ToolGetTypeEventArgs e);
        void LoadMenus(object sender, ToolMenuLoadEventArgs e);
        void MenuClicked(object sender, ToolMenuItemClickedEventArgs e);
    }

    public enum ToolType
    {
        Button,
    }

    public class ToolClickedEventArgs : EventArgs
    {
    }

    public class ToolGetTypeEventArgs : EventArgs
    {
        public ToolType ToolType { get; set; }
    }

    public class ToolMenuLoadEventArgs : EventArgs
    {
    }

    public class ToolMenuItemClickedEventArgs : EventArgs
    {
    }
}
