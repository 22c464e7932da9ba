// Stands in for the maker's web services, which cannot be reached here: the company-file upload, the
// case record (CYNORIXRequest.CreateRecord) and the usage-tracking and feedback service.
// Run: mono SupportServer.exe <port> <data folder>; it answers on http://127.0.0.1:<port>/ (any path).
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs
{
    /// <summary>
    /// A request with ?session=S&amp;offset=N writes its body at N into uploads/S; ?session=S alone
    /// answers the SHA-256 (hex) of what uploads/S holds. Any other request is a SOAP call:
    /// CreateRecord stores its record as records/&lt;case ID&gt;.txt and answers a new case ID; every
    /// other call (tracking, feedback) is stored as calls/&lt;n&gt;.txt. Stored records hold one
    /// Name=Value line per element.
    /// </summary>
    public class SupportServer
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_folder;

        public SupportServer(int port, string folder)
        {
            m_folder = folder;
            foreach (string sub in new string[] { "uploads", "records", "calls" })
            {
                Directory.CreateDirectory(Path.Combine(folder, sub));
            }
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new SupportServer(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Support server stand-in on http://127.0.0.1:" + args[0] + "/, data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    try
                    {
                        Handle(context.Request, context.Response);
                    }
                    catch (Exception x)
                    {
                        Console.Error.WriteLine(x);
                        context.Response.StatusCode = 500;
                    }
                    context.Response.Close();
                }
                catch (Exception x)
                {
                    // The caller went away, or the server was stopped while answering.
                    Console.Error.WriteLine(x.Message);
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string answer;
            string session = request.QueryString["session"];
            if (session != null)
            {
                using (FileStream fs = new FileStream(Path.Combine(m_folder, "uploads", Path.GetFileName(session)), FileMode.OpenOrCreate))
                {
                    if (request.QueryString["offset"] != null)
                    {
                        fs.Seek(long.Parse(request.QueryString["offset"]), SeekOrigin.Begin);
                        request.InputStream.CopyTo(fs);
                        answer = fs.Length.ToString();
                    }
                    else
                    {
                        using (SHA256 sha = SHA256.Create())
                        {
                            answer = BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", "");
                        }
                    }
                }
                response.ContentType = "text/plain";
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(request.InputStream);
                XmlElement call = FirstElement(doc.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0]);
                string result = "";
                if (call.LocalName == "CreateRecord")
                {
                    string caseId = "CASE-" + (Directory.GetFiles(Path.Combine(m_folder, "records")).Length + 1).ToString("D6");
                    File.WriteAllText(Path.Combine(m_folder, "records", caseId + ".txt"), Fields(FirstElement(call)));
                    result = "<CreateRecordResult>" + caseId + "</CreateRecordResult>";
                }
                else
                {
                    string name = (Directory.GetFiles(Path.Combine(m_folder, "calls")).Length + 1).ToString("D6") + ".txt";
                    File.WriteAllText(Path.Combine(m_folder, "calls", name), call.LocalName + "\n" + Fields(call));
                }
                answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<" + call.LocalName + "Response xmlns=\"" + SecurityElement.Escape(call.NamespaceURI) + "\">" + result + "</" + call.LocalName + "Response></soap:Body></soap:Envelope>";
                response.ContentType = "text/xml; charset=utf-8";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static XmlElement FirstElement(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                {
                    return (XmlElement)child;
                }
            }
            return null;
        }

        private static string Fields(XmlElement element)
        {
            StringBuilder text = new StringBuilder();
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    text.Append(child.LocalName + "=" + child.InnerText + "\n");
                }
            }
            return text.ToString();
        }
    }
}
