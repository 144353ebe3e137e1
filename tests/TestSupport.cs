using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveTec.ENMarket.InventoryIntegration.Tests
{
    /// <summary>The inventory service stand-in, started once on a free loopback port.</summary>
    static class Service
    {
        static readonly Lazy<string> url = new Lazy<string>(() =>
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            InventoryService.Program.Start(port, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "inventory.xml"));
            return "http://127.0.0.1:" + port + "/cowswebservice.asmx";
        });

        public static string Url { get { return url.Value; } }
    }

    static class TestXml
    {
        /// <summary>The document element of the given XML.</summary>
        public static XmlElement Element(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }

    /// <summary>Answers the modal windows that an action opens, as a user would.</summary>
    static class Dialogs
    {
        /// <summary>
        /// Runs the action; every modal window it opens is handed to answer once, which fills it
        /// and closes it. Returns the "caption: text" of each message box shown.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> answer)
        {
            List<string> messages = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Modal || !form.Visible || !seen.Add(form))
                            continue;
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                            messages.Add(form.Text + ": " + text.GetValue(form));
                        answer(form);
                    }
                };
                timer.Start();
                action();
            }
            return messages;
        }

        /// <summary>Closes a message box with the given answer; other windows are left to the caller.</summary>
        public static void Press(Form form, DialogResult result)
        {
            form.DialogResult = result;
        }
    }
}
