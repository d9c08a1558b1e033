using System;
using System.Linq;

namespace ObleVan {
    /// <summary>
    /// Holds the license data of the trial software. It can be written out as XML
    /// and loaded back into a live object.
    /// </summary>
    public class AppLicense {

        /// <summary>
        /// Construction leaves every field at its default: no UID, Expires null, Demo and
        /// Invalidated false.
        /// </summary>
        private string _key;
        private bool _demo;
        private bool _isInvalidated;
        private UID _UID;
        private DateTime? _expires;
        
        public string Key {
            get {
                return _key;
            }
            set {
                _key = value;
            }
        }

        public bool Demo {
            get {
                return _demo;
            }
            set {
                _demo = value;
            }
        }

        public bool Invalidated {
            get {
                return _isInvalidated;
            }
            set {
                _isInvalidated = value;
            }
        }

        public UID UIDInfo {
            get {
                return _UID;
            }
            set {
                _UID = value;
            }
        }

        public DateTime? Expires {
            get {
                return _expires;
            }
            set {
                _expires = value;
            }
        }

        public AppLicense() {
            return;
        }

        /// <summary>
        /// Given the time limit for the program, calculate the expiration date.
        /// </summary>
        /// <param name="seconds"></param>
        public void CalcExpiration(long seconds) {
            // The period counts from the moment of the call in UTC, so 86400 seconds gives an
            // expiry exactly one day from now.
            DateTime? exp = DateTime.UtcNow;
            exp = exp.Value.AddSeconds(seconds);
            this._expires = exp;
        }

        /// <summary>
        /// Text telling the user how many days of the trial remain.
        /// </summary>
        public string RemaingTimeDisplay {
            get {
                if (this.Expires == null) return null;
                // Ceiling rounds any part of a day up, so 1.2 days left shows as 2 days.
                int daysRemaining = (int)Math.Ceiling((this.Expires.Value - DateTime.UtcNow).TotalDays);
                return "There " + (daysRemaining > 1 ? "are " : "is ") + Convert.ToString(daysRemaining) + " day" + ((daysRemaining > 1) ? "s" : "") + " remaining in your free trial.";
            }
        }

        /// <summary>
        /// Set the "Invalid" flag on our License if the UID asked for
        /// is not the same as the UID saved in the License Data
        /// </summary>
        /// <param name="goodUID"></param>
        public void VerifyUID(UID goodUID) {
            // One differing field is enough to invalidate. The flag is only ever set here, never
            // cleared, and UIDInfo must already be assigned.
            if (goodUID.GPUHash != this.UIDInfo.GPUHash ||
                goodUID.MAC != this.UIDInfo.MAC ||
                goodUID.MBHash != this.UIDInfo.MBHash ||
                goodUID.VOLC != this.UIDInfo.VOLC ||
                goodUID.WKEY != this.UIDInfo.WKEY) {
                    this.Invalidated = true;
            }
        }

        public string getXMLOutput() {
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.LoadXml("<License></License>");

            System.Xml.XmlNode node = xd.SelectSingleNode("License");
            // The UID XML goes in first because setting InnerXml replaces every child; the license
            // fields are appended after it.
            node.InnerXml = this.UIDInfo.getXMLOutput();

            TCToolbox.appendXMLData(xd, "License", "Key", this.Key);
            TCToolbox.appendXMLData(xd, "License", "Demo", Convert.ToString(this.Demo));
            TCToolbox.appendXMLData(xd, "License", "Invalidated", Convert.ToString(this.Invalidated));
            // Expires is stored as a Windows file time in UTC, or the literal "null", which
            // loadFromXML checks for.
            string dt = this.Expires != null ? Convert.ToString(this.Expires.Value.ToFileTimeUtc()) : "null";
            TCToolbox.appendXMLData(xd, "License", "Expires", dt);
            // Stamps the time of writing; loadFromXML compares the clock against it on the next
            // load.
            TCToolbox.appendXMLData(xd, "License", "LastCheck", Convert.ToString(DateTime.UtcNow.ToFileTimeUtc()));
            // Only the children are returned, without the enclosing License element.
            return node.InnerXml;
        }

        public bool loadFromXML(string XMLData) {
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            // Malformed XML is not caught here; LoadXml throws an XmlException to the caller.
            xd.LoadXml(XMLData);
            // UIDInfo is replaced before parsing, so a failed load never leaves the previous UID
            // in place.
            this.UIDInfo = new UID();

            bool tmp = this.UIDInfo.loadFromXML(XMLData);
            if (tmp == false) return false;
            try {
                // getXMLField throws NullReferenceException for a missing node, which the catch
                // below turns into false. Fields read before a failure stay assigned.
                this.Key = TCToolbox.getXMLField(xd, "License/Key");

                this.Demo = Convert.ToBoolean(TCToolbox.getXMLField(xd, "License/Demo"));
                this.Invalidated = Convert.ToBoolean(TCToolbox.getXMLField(xd, "License/Invalidated"));

                string expvar = TCToolbox.getXMLField(xd, "License/Expires");
                if(expvar == "null") {
                    this.Expires = null;
                } else {
                    Int64 expires = Convert.ToInt64(TCToolbox.getXMLField(xd, "License/Expires"));
                    this.Expires = DateTime.FromFileTimeUtc(expires);
                }

                Int64 lastCheck = Convert.ToInt64(TCToolbox.getXMLField(xd, "License/LastCheck"));
                DateTime checkTime = DateTime.FromFileTimeUtc(lastCheck);
                // A negative span means the saved check lies in the future. With a last check at
                // 12:00 and a clock reading 10:30 the span is -90 minutes, so the license is
                // invalidated; a shift under an hour passes.
                if((DateTime.UtcNow - checkTime).TotalMinutes < -60) {
                    // Time has gone backwards by at least 1 hour.. It's likely the user
                    // has changed his system clock.
                    this.Invalidated = true;
                }

            } catch (NullReferenceException) {
                // A required field is missing from the license data.
                return false;
            } catch (FormatException) {
                // Any error caused during boolean and int conversions.
                return false;
            }
            return true;
        }

    }
}
