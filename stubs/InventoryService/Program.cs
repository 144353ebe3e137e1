// Stand-in for the inventory web service, written for this project.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace InventoryService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "inventory.xml"));
            Console.WriteLine("Inventory service stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string dataFile)
        {
            var inv = new Inventory(XElement.Load(dataFile));
            var l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + port + "/");
            l.Start();
            new Thread(() =>
            {
                while (l.IsListening)
                    try { var c = l.GetContext(); ThreadPool.QueueUserWorkItem(_ => Serve(c, inv)); } catch { }
            }) { IsBackground = true }.Start();
            return l;
        }

        static void Serve(HttpListenerContext c, Inventory inv)
        {
            XNamespace s = "http://schemas.xmlsoap.org/soap/envelope/";
            string body;
            try
            {
                var m = XElement.Load(c.Request.InputStream).Element(s + "Body").Elements().First();
                var n = m.Name.LocalName;
                var r = inv.Call(n, k => m.Elements().Where(e => e.Name.LocalName == k).Select(e => e.Value).FirstOrDefault() ?? "");
                body = "<" + n + "Response xmlns=\"http://lanvetec.com/COWSWebservice/\"><" + n + "Result>" + SecurityElement.Escape(r) + "</" + n + "Result></" + n + "Response>";
            }
            catch (Exception e)
            {
                c.Response.StatusCode = 500;
                body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(e.Message) + "</faultstring><detail/></soap:Fault>";
            }
            var b = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + s + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            c.Response.ContentType = "text/xml; charset=utf-8";
            c.Response.ContentLength64 = b.Length;
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }
    }
}
