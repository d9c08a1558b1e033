using System;
using System.Xml;

namespace ObleVan
{
    /// <summary>
    /// The machine identity a licence is bound to.
    /// </summary>
    public class UID
    {
        public string GPUHash { get; set; }
        public string MAC { get; set; }
        public string MBHash { get; set; }
        public string VOLC { get; set; }
        public string WKEY { get; set; }

        public string getXMLOutput()
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml("<UID></UID>");
            TCToolbox.appendXMLData(xd, "UID", "GPUHash", this.GPUHash);
            TCToolbox.appendXMLData(xd, "UID", "MAC", this.MAC);
            TCToolbox.appendXMLData(xd, "UID", "MBHash", this.MBHash);
            TCToolbox.appendXMLData(xd, "UID", "VOLC", this.VOLC);
            TCToolbox.appendXMLData(xd, "UID", "WKEY", this.WKEY);
            return xd.OuterXml;
        }

        /// <summary>
        /// Reads the UID element found anywhere in the XML; false when a field is missing.
        /// </summary>
        public bool loadFromXML(string XMLData)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(XMLData);
            try
            {
                this.GPUHash = TCToolbox.getXMLField(xd, "//UID/GPUHash");
                this.MAC = TCToolbox.getXMLField(xd, "//UID/MAC");
                this.MBHash = TCToolbox.getXMLField(xd, "//UID/MBHash");
                this.VOLC = TCToolbox.getXMLField(xd, "//UID/VOLC");
                this.WKEY = TCToolbox.getXMLField(xd, "//UID/WKEY");
            }
            catch (NullReferenceException)
            {
                return false;
            }
            return true;
        }
    }
}
