// Stand-in for the vendor's licence server. It always refuses: every request gets
// <Response><Success>False</Success></Response>. It prints the command, product id and machine UID
// of each request it gets. Usage: mono LicenseServer.exe [prefix], prefix by default http://localhost:8095/
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace LicenseServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8095/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on " + prefix + "; it refuses every request.");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                Console.WriteLine("command={0} product={1} uid={2}", form["command"], form["product"], form["uid"]);

                byte[] answer = Encoding.UTF8.GetBytes("<Response><Success>False</Success></Response>");
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
