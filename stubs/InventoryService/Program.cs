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
    /// <summary>A console program that answers the inventory service's SOAP 1.1 methods on 127.0.0.1.</summary>
    public static class Program
    {
        /// <summary>The SOAP 1.1 envelope namespace.</summary>
        private static readonly XNamespace SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>Starts the service on the port given first, with the data file given second or inventory.xml beside the program.</summary>
        public static void Main(string[] args)
        {
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "inventory.xml");
            Start(int.Parse(args[0]), dataFile);
            Console.WriteLine("Inventory service stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Loads the data file and answers requests on the port from a background thread.</summary>
        public static HttpListener Start(int port, string dataFile)
        {
            Inventory inventory = new Inventory(XElement.Load(dataFile));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread acceptThread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(state => Serve(context, inventory));
                    }
                    catch
                    {
                    }
                }
            });
            acceptThread.IsBackground = true;
            acceptThread.Start();
            return listener;
        }

        /// <summary>
        /// Calls the method named by the first element of the request's SOAP body with that element's
        /// children as parameters, and writes its result, or a SOAP fault with the error's message.
        /// </summary>
        private static void Serve(HttpListenerContext context, Inventory inventory)
        {
            string body;
            try
            {
                XElement method = XElement.Load(context.Request.InputStream).Element(SoapNamespace + "Body").Elements().First();
                string methodName = method.Name.LocalName;
                string result = inventory.Call(methodName, parameterName => method.Elements()
                    .Where(parameter => parameter.Name.LocalName == parameterName)
                    .Select(parameter => parameter.Value)
                    .FirstOrDefault() ?? "");
                body = "<" + methodName + "Response xmlns=\"http://lanvetec.com/COWSWebservice/\">"
                    + "<" + methodName + "Result>" + SecurityElement.Escape(result) + "</" + methodName + "Result>"
                    + "</" + methodName + "Response>";
            }
            catch (Exception exception)
            {
                context.Response.StatusCode = 500;
                body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(exception.Message) + "</faultstring><detail/></soap:Fault>";
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
