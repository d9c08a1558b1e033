/*
 * Static helpers used across the program: reading and appending single XML elements by XPath,
 * mapping an enum to names and values, running an action under a time limit, composing a caption
 * bitmap, centering a form and setting a directory's access rules. AppLicense and SystemInfo write
 * and read their data through the XML pair, and getXMLField reports a missing element by throwing,
 * so callers can catch it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Drawing;

namespace ObleVan {
    public static class TCToolbox {

        public static void appendXMLData(System.Xml.XmlDocument x, string path, string lbl, string info) {
            // A null value adds no element at all, so a later getXMLField on that field throws.
            if (info == null) return;
            string s = info.Trim().Replace("\r", "").Replace("\n", "");
            System.Xml.XmlNode node = x.SelectSingleNode(path);
            System.Xml.XmlElement ele = x.CreateElement(lbl);
            ele.InnerText = s;
            node.AppendChild(ele);
        }

        public static string getXMLField(System.Xml.XmlDocument x, string field) {
            System.Xml.XmlNode node = x.SelectSingleNode(field);
            // AppLicense.loadFromXML catches this exception and reports the load as failed.
            if (node== null) throw new NullReferenceException();
            return node.InnerText;
        }

        /// <summary>
        /// Each value is unboxed to int, which works when the enum's underlying type is int;
        /// RemoteEvent.EventTypes gives Message mapped to 0 and Shortcut to 1.
        /// </summary>
        public static IDictionary<string, int> ConvertEnumToDictionary<K>() {

            // Ensure that the type refers to an Enum.
            if (!typeof(K).BaseType.Equals(typeof(Enum))) {
                throw new InvalidCastException();
            }

            // Map each enum member name to its underlying value
            return Enum.GetValues(typeof(K)).Cast<int>().ToDictionary(currentItem => Enum.GetName(typeof(K), currentItem));
        }
        /// <summary>
        /// Calls an action with a timeout.
        /// If the action takes longer than the timeout specified, then the action is cancelled.
        /// </summary>
        /// <param name="action">Method/Action we wish to call.</param>
        /// <param name="timeoutMilliseconds">Number of milliseconds before considering action "timed out"</param>
        /// <exception cref="TimeoutException">When we have timed out the "action" passed in.</exception>
        public static void CallWithTimeout(Action action, int timeoutMilliseconds) {
            Thread threadToKill = null;
            Action wrappedAction = () => {
                threadToKill = Thread.CurrentThread;
                action();
            };

            // The wrapped action runs on a thread-pool thread and records that thread so it can be
            // aborted, and EndInvoke rethrows any exception the action raised.
            IAsyncResult result = wrappedAction.BeginInvoke(null, null);
            if (result.AsyncWaitHandle.WaitOne(timeoutMilliseconds)) {
                wrappedAction.EndInvoke(result);
            } else {
                threadToKill.Abort();
                throw new TimeoutException();
            }
        }

        public static Bitmap PaintCaption(Bitmap myCap) {
            AssemblyName assemblyName = Assembly.GetEntryAssembly().GetName();
            ResourceManager resources = new ResourceManager(assemblyName.Name + ".Properties.Resources", Assembly.GetEntryAssembly());

            resources.IgnoreCase = true;
            Bitmap logo = (Bitmap)resources.GetObject("caption_small");

            // The caption sits 4 pixels right of the logo; a 100x20 logo and a 50x30 caption give
            // a 154x30 bitmap, with the caption starting at x=104.
            Bitmap bmpNew = new Bitmap(logo.Width + myCap.Width + 4, logo.Height >= myCap.Height ? logo.Height : myCap.Height);
            using (Graphics g = Graphics.FromImage(bmpNew)) {
                g.Clear(Color.Transparent);
                g.DrawImage(logo, new Rectangle(0, 0, logo.Width, logo.Height));
                g.DrawImage(myCap, new Rectangle(logo.Width + 4, 0, myCap.Width, myCap.Height));
            }
            // Only the logo loaded here is disposed; the caller keeps myCap and owns the returned
            // bitmap.
            logo.Dispose();
            return bmpNew;

        }

        public static void CenterScreen(Form frm) {
            int width = frm.Width;
            int height = frm.Height;
            Screen myScreen = Screen.PrimaryScreen;
            int screenWidth = myScreen.Bounds.Width;
            int screenHeight = myScreen.Bounds.Height;
            // Uses the full primary-screen bounds with integer division, so an 800x600 form on a
            // 1920x1080 screen lands at 560,240.
            frm.Left = (screenWidth - width) / 2;
            frm.Top = (screenHeight - height) / 2;
        }
        /// <summary>
        /// Tool to Set the Directory Permissions, making said folder very Accesible 
        /// for Non-Admins/etc.
        /// </summary>
        /// <param name="filePath"></param>
        private static void SetDirACL(string filePath) {
            DirectorySecurity sec = Directory.GetAccessControl(filePath);
            // Inheritance from the parent is cut off and the inherited rules are dropped, leaving
            // only the explicit rules plus the three added below.
            sec.SetAccessRuleProtection(true, false);
            sec.AddAccessRule(new FileSystemAccessRule(@"\Everyone",
               FileSystemRights.FullControl,
                 InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                  PropagationFlags.InheritOnly, AccessControlType.Allow));
            sec.AddAccessRule(new FileSystemAccessRule(@"\Everyone",
                 FileSystemRights.FullControl, InheritanceFlags.None,
                  PropagationFlags.None, AccessControlType.Allow));
            // On the directory itself, Windows checks explicit deny entries before allow entries,
            // so this rule wins over the full-control grant above.
            sec.AddAccessRule(new FileSystemAccessRule(@"\Everyone",
                FileSystemRights.Delete | FileSystemRights.ReadPermissions,
                InheritanceFlags.None, PropagationFlags.None,
                AccessControlType.Deny));
            Directory.SetAccessControl(filePath, sec);
        }

    }
}
