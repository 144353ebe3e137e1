// Stand-in for the E-Notebook framework (LanveTec.ENFramework): the connection, command and
// error-report types that the add-ins use. The host program itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework.Server;
using LanveTec.ENStandard;

namespace LanveTec.ENFramework
{
    /// <summary>Thrown when a setting or a framework object is not as required.</summary>
    public class FrameworkException : Exception
    {
        public FrameworkException(string message) : base(message) { }
    }

    /// <summary>Helpers for values that may be null.</summary>
    public static class NonNull
    {
        public static string NonNullString(string value)
        {
            return value ?? string.Empty;
        }
    }

    /// <summary>A person known to the connection.</summary>
    public class Person
    {
        public Person(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }
    }

    /// <summary>The session of a connection; Tag holds the single-sign-on ticket.</summary>
    public class Session
    {
        public object Tag { get; set; }
    }

    /// <summary>A connection to the E-Notebook server, as given by the program that creates it.</summary>
    public abstract class ENConnection
    {
        private readonly Dictionary<int, Person> people = new Dictionary<int, Person>();
        private readonly Session session = new Session();

        protected ENConnection(string userName, object ticket)
        {
            LoggedInUserKey = 1;
            people[LoggedInUserKey] = new Person(userName);
            session.Tag = ticket;
        }

        public Dictionary<int, Person> People { get { return people; } }
        public int LoggedInUserKey { get; private set; }
        public Session Session { get { return session; } }
    }

    /// <summary>Hosts an add-in: its name, the object it is attached to, and its connection.</summary>
    public interface IAddinHost
    {
        string Name { get; }
        object Container { get; }
        ENConnection Connection { get; }
    }

    /// <summary>Server-side handler of the commands that an add-in sends through its connection.</summary>
    public interface IENCommandHandler
    {
        XmlElement DoCommand(XmlElement verbNode, XmlDocument resultDoc);
    }

    /// <summary>Builds the command documents that ENCConnection.DoCommands sends to the server.</summary>
    public static class XmlCommand
    {
        internal const string ObjectNode = "object";

        public static XmlElement AppendCommand(XmlDocument doc, string verb)
        {
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement("commands"));
            return (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(verb));
        }

        /// <summary>Writes which add-in the command is for, and a copy of its configuration.</summary>
        public static void AppendObjectNode(XmlConfigAddin addin, XmlElement command)
        {
            XmlElement node = (XmlElement)command.AppendChild(command.OwnerDocument.CreateElement(ObjectNode));
            node.SetAttribute("type", addin.GetType().AssemblyQualifiedName);
            node.SetAttribute("host", addin.Host.Name);
            node.AppendChild(command.OwnerDocument.ImportNode(addin.ConfigXmlElement, true));
        }
    }

    /// <summary>Shows an error to the user, as the host's error dialog does.</summary>
    public static class ErrorReport
    {
        public static void Show(Exception exception, string title, ENConnection connection)
        {
            MessageBox.Show(exception.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public interface ICollection
    {
        bool IsDataCollection { get; }
    }

    public interface ICollectionView
    {
        ICollection SelectedCollection { get; }
    }

    public interface ISectionView
    {
        ISection SelectedSection { get; }
    }

    /// <summary>A view of one section that is also the view of its collection.</summary>
    public class SectionView : ISectionView, ICollectionView, ICollection
    {
        public SectionView(ISection section, bool isDataCollection)
        {
            SelectedSection = section;
            IsDataCollection = isDataCollection;
        }

        public ISection SelectedSection { get; private set; }
        public bool IsDataCollection { get; private set; }
        public ICollection SelectedCollection { get { return this; } }
    }
}

namespace LanveTec.ENFramework.Server
{
    /// <summary>The server's database; it belongs to the host, so the stand-in runs nothing.</summary>
    public class DataConnection
    {
        public object ExecuteScalar(string sql)
        {
            return null;
        }
    }

    /// <summary>The server side of a connection, on which command handlers run.</summary>
    public class ENSConnection : ENConnection
    {
        private readonly DataConnection dataConnection = new DataConnection();

        public ENSConnection(string userName, object ticket) : base(userName, ticket) { }

        public DataConnection DataConnection { get { return dataConnection; } }
    }
}
