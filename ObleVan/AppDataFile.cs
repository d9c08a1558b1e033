/*
 * Keeps an application's settings and licence in one XML document, stored encrypted in alst.dat
 * under the given directory. The constructor reads and decrypts the file and then parses the
 * License node into an AppLicense. It falls back to an empty AppData/License/Settings skeleton
 * when the timed read throws TimeoutException, when decryption gives null or when the document has
 * no Settings node. Settings are read and written in memory by path under AppData/Settings, and
 * missing elements are built on demand. Nothing reaches disk until Save, which copies the current
 * License into the document, encrypts the whole text and rewrites the file.
 */
using System;
using System.IO;
using System.Xml;

namespace ObleVan
{
    public class AppDataFile
    {
        string documentPath;
        private XmlDocument xmlDocument = new XmlDocument();
        /// <summary>
        /// Skeleton used whenever the stored file can't supply a document; later code relies on
        /// AppData/Settings existing, and Save creates AppData/License if it is missing.
        /// </summary>
        const string newXMLData = "<AppData><License></License><Settings></Settings></AppData>";
        AppLicense m_AppLicense;

        public AppDataFile(string appDir)
        {
            this.documentPath = appDir + "\\alst.dat";

            loadXML();
            // Runs after loadXML because it reads the License node from the loaded document; a
            // null License means no usable licence was stored.
            this.License = loadLisc();
        }

        private void loadXML()
        {
            try
            {
                // readDATFile retries until the file is read and parsed, so the timeout is what
                // ends the wait when the file is missing, locked or unreadable.
                TCToolbox.CallWithTimeout(new Action(readDATFile), 300);
            }
            catch (TimeoutException)
            {
                this.xmlDocument.LoadXml(newXMLData);
            }

            // A document that parsed but lacks AppData/Settings is replaced wholesale, so
            // GetSetting, PutSetting and createMissingNode can count on that node.
            XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/Settings");
            if (SettingsNode == null)
                this.xmlDocument.LoadXml(newXMLData);
        }

        private void readDATFile()
        {
            while (true)
            {
                // Each attempt first waits 25 ms, so a failing file is polled rather than spun on;
                // any exception from opening, reading, decrypting or parsing sends the loop round
                // again.
                System.Threading.Thread.Sleep(25);
                try
                {
                    byte[] vals = null;
                    using (FileStream stream = new FileStream(this.documentPath, FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(stream);
                        long length = new System.IO.FileInfo(this.documentPath).Length;
                        vals = br.ReadBytes((int)length);
                        stream.Close();
                        string outx = Crypt.Decrypt(vals);
                        // A null result from Decrypt is treated as an empty store and gets the
                        // skeleton instead.
                        if (outx == null) this.xmlDocument.LoadXml(newXMLData); else this.xmlDocument.LoadXml(outx);
                    }
                }
                catch
                {
                    continue; 
                }
                break;
            }
        }

        public bool Save()
        {
            // Only a non-null License is written back; with none, whatever License content the
            // document already holds is saved unchanged.
            if (this.License != null)
            {
                XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/License");
                if (SettingsNode == null)
                {
                    SettingsNode = this.createMissingNode("AppData/License");
                }
                // getXMLOutput replaces the children of License, so the element itself stays and
                // loadLisc can read it back through its OuterXml.
                SettingsNode.InnerXml = this.License.getXMLOutput();
            }

            try
            {
                using (Stream stream = new System.IO.MemoryStream())
                {
                    // The document is saved to memory first so its full text can be encrypted as
                    // one string before any file is touched.
                    this.xmlDocument.Save(stream);
                    stream.Flush();
                    stream.Position = 0;
                    StreamReader reader = new StreamReader(stream);
                    string data = reader.ReadToEnd();
                    byte[] vals = Crypt.Encrypt(data);
                    // FileMode.OpenOrCreate does not truncate, so deleting first keeps trailing
                    // bytes of a longer old file out of the new one.
                    File.Delete(this.documentPath);
                    using (FileStream fs = new FileStream(this.documentPath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        BinaryWriter br = new BinaryWriter(fs);
                        br.Write(vals);
                        br.Flush();
                        fs.Flush();
                        fs.Close();
                    }
                }
                return true;

            }
            catch
            {
                // Any failure in serializing, encrypting or writing is reported only as false; the
                // in-memory document is kept either way.
                return false;
            }
        }

        private AppLicense loadLisc()
        {
            XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/License");
            if (SettingsNode == null) return null;
            AppLicense appLicense = new AppLicense();
            // The whole License element, tags included, is handed to AppLicense; if it rejects it,
            // the result is null just as when the node is missing.
            if (!appLicense.loadFromXML(SettingsNode.OuterXml)) return null;
            return appLicense;
        }

        public AppLicense License
        {
            get
            {
                return m_AppLicense;
            }
            set
            {
                m_AppLicense = value;
            }
        }

        public void DeleteSetting(string xPath)
        {
            // xPath is relative to Settings, and RemoveChild is called on Settings, so the match
            // must be a direct child of it; the change stays in memory until Save.
            XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/Settings");
            if (SettingsNode == null) return;
            XmlNode nodeValue = SettingsNode.SelectSingleNode(xPath);
            if (nodeValue == null) return;
            SettingsNode.RemoveChild(nodeValue);
        }

        public int GetSetting(string xPath, int defaultValue)
        {
            // Stored as text; a missing value yields the default's text, and stored text that
            // isn't a number makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(GetSetting(xPath, Convert.ToString(defaultValue)));
        }

        public void PutSetting(string xPath, int value)
        {
            PutSetting(xPath, Convert.ToString(value));
        }

        public bool GetSetting(string xPath, bool defaultValue)
        {
            // Convert.ToString(bool) gives True or False, which Convert.ToBoolean reads back;
            // other stored text throws FormatException.
            return Convert.ToBoolean(GetSetting(xPath, Convert.ToString(defaultValue)));
        }

        public void PutSetting(string xPath, bool value)
        {
            PutSetting(xPath, Convert.ToString(value));
        }

        public string GetSetting(string xPath, string defaultValue)
        {
            // xPath is appended below AppData/Settings, so Window/Width reads
            // AppData/Settings/Window/Width; only the first match is used.
            XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/Settings/" + xPath);
            if (SettingsNode != null)
            {
                return SettingsNode.InnerText;
            }
            else
            {
                return defaultValue;
            }
        }

        public void PutSetting(string xPath, string value)
        {
            XmlNode SettingsNode = this.xmlDocument.SelectSingleNode("AppData/Settings/" + xPath);
            if (SettingsNode == null)
            {
                SettingsNode = this.createMissingNode("AppData/Settings/" + xPath);
            }
            // InnerText replaces any child elements the node had with plain text; the change stays
            // in memory until Save.
            SettingsNode.InnerText = value;
        }

        private XmlNode createMissingNode(string xPath)
        {
            // Walks the path segment by segment, creating what is missing: for
            // AppData/Settings/Window/Width, AppData and Settings are found, then Window is
            // appended inside Settings and Width inside Window, and the Width node is returned.
            string[] vals = xPath.Split(new char[] { '/' });

            string xp = "";
            XmlNode lastNode = null;
            XmlNode rootNode = this.xmlDocument.SelectSingleNode("AppData/Settings");
            foreach (string v in vals)
            {
                xp = xp + v;
                lastNode = this.xmlDocument.SelectSingleNode(xp);
                if (lastNode == null)
                {
                    // v becomes the element name, so each segment must be a plain element name;
                    // setting InnerXml re-parses the parent's content into new nodes, which is why
                    // the node is selected again on the next line rather than kept.
                    rootNode.InnerXml = rootNode.InnerXml + "<" + v + "></" + v + ">";
                }
                rootNode = this.xmlDocument.SelectSingleNode(xp);
                xp = xp + "/";
            }
            // Returns the node for the full path, ready for its text or inner XML to be set.
            return rootNode;
        }
    }
}
