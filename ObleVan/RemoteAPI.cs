using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using System.Xml;

namespace ObleVan
{
    /// <summary>
    /// Sends commands to the licence server named by the LicenseServer setting in App.config.
    /// </summary>
    public class RemoteAPI
    {
        SystemInfo sysInfo;
        string productId;

        public RemoteAPI(SystemInfo sysInfo, string productId)
        {
            this.sysInfo = sysInfo;
            this.productId = productId;
        }

        public APIResponce RunCommand(bool sendSysInfo, string command, string key = null)
        {
            APIResponce resp = new APIResponce();
            NameValueCollection form = new NameValueCollection();
            form["command"] = command;
            form["product"] = this.productId;
            form["uid"] = this.sysInfo.UID.getXMLOutput();
            if (sendSysInfo) form["sysinfo"] = this.sysInfo.XSysInfo.OuterXml;
            if (key != null) form["key"] = key;
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] answer = client.UploadValues(ConfigurationManager.AppSettings["LicenseServer"], form);
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(Encoding.UTF8.GetString(answer));
                    resp.Success = Convert.ToBoolean(TCToolbox.getXMLField(xd, "Response/Success"));
                    XmlNode seconds = xd.SelectSingleNode("Response/SecondsRemaining");
                    if (seconds != null) resp.SecondsRemaining = Convert.ToInt64(seconds.InnerText);
                    XmlNode keyNode = xd.SelectSingleNode("Response/Key");
                    if (keyNode != null) resp.Key = keyNode.InnerText;
                }
            }
            catch (Exception e) when (e is WebException || e is XmlException || e is NullReferenceException || e is FormatException)
            {
                resp.HadConnectError = true;
            }
            return resp;
        }
    }
}
