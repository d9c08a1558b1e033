/*
 * Collects hardware and Windows details of the current machine through WMI queries, the kernel32
 * volume call and ipconfig output, and writes each value as an element of an XML document. The
 * constructor loads the XML skeleton and then runs GetSystemInfo, which fills it and builds a UID
 * from the same values. The UID's MBHash and GPUHash are hashes, while the Windows serial, the C:
 * volume serial and one network address are kept as plain text. Both results are read through the
 * XSysInfo and UID properties once the constructor has returned.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Management;

namespace ObleVan {

    /// <summary>
    /// Builds a Unique Identification Scheme.                                       
    /// This scheme is used to verify a license key was meant for current machine.
    /// </summary>
    public class SystemInfo {
        
        /// <summary>
        /// Holds one child element per collected value under the fixed skeleton the constructor
        /// loads.
        /// </summary>
        XmlDocument _xmlSysInfo;
        UID _UID;

        /// <summary>
        /// The only use of this call is reading the volume serial number; the other buffers are
        /// passed because the signature requires them.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, UInt32 VolumeNameSize, ref UInt32 VolumeSerialNumber, ref UInt32 MaximumComponentLength, ref UInt32 FileSystemFlags, StringBuilder FileSystemNameBuffer, UInt32 FileSystemNameSize);

        public SystemInfo() {
            _xmlSysInfo = new XmlDocument();
            // The skeleton must exist before GetSystemInfo runs, because appendXMLData finds each
            // parent by XPath, and a missing parent would make its AppendChild throw.
            _xmlSysInfo.LoadXml("<SysInfo><Motherboard></Motherboard><Environment></Environment><HDD></HDD><WinInfo></WinInfo><NIC><LAN></LAN><WIFI></WIFI></NIC></SysInfo>");
            GetSystemInfo();
            return;
        }

        public XmlDocument XSysInfo {
            get {
                return _xmlSysInfo;
            }
        }

        public UID UID {
            get {
                return _UID;
            }
        }

        private void GetSystemInfo() {
            string VD = "";
            string VM = "";
            string VX = "";

            // Get the first CPU id 
            string pCPUId = RunQuery("Processor", "ProcessorId");
            string pPN = RunQuery("BaseBoard", "Product");
            string pPM = RunQuery("BaseBoard", "Manufacturer");
            string pPV = RunQuery("BaseBoard", "Version");
            string pMODEL = RunQuery("BaseBoard", "Model");
            string pMDRIVESS = RunQuery("DiskDrive", "Signature");
            string pBIOSV = RunQuery("BIOS", "Version");
            string pGPU = RunQuery("VideoController", "Caption");
            // OEM markers and dashes are stripped so the serial becomes one unbroken string, and
            // this exact text becomes the WKEY field.
            string pWinSerial = RunQuery("OperatingSystem", "SerialNumber").Replace("OEM", "").Replace("-", "");
            // Only drive C: is read, and the serial comes back as a decimal number.
            string pVolSerial = GetVolumeSerial("C");
            string ipAll = IPConfig();


            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Motherboard", "ProcessorID", pCPUId);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Motherboard", "Product", pPN);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Motherboard", "Manufacturer", pPM);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Motherboard", "Version", pPV);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Motherboard", "Model", pMODEL);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/HDD", "DriveSignature", pMDRIVESS);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo", "BIOSVersion", pBIOSV);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo", "VideoController", pGPU);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/WinInfo", "Serial", pWinSerial);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/HDD", "VolCSerial", pVolSerial);

            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Environment", "ProcessorCount", Environment.ProcessorCount.ToString());
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Environment", "MachineName", Environment.MachineName);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/Environment", "UserDomainName", Environment.UserDomainName);

            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/WinInfo", "Edition", OSInfo.Name + " " + OSInfo.Edition);
            TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/WinInfo", "Version", OSInfo.VersionString);

            // VD joins six motherboard, processor and BIOS strings in a fixed order; changing that
            // order or set changes MBHash, and then no stored license would match in VerifyUID.
            VD += pCPUId;
            VD += pPN;
            VD += pPM;
            VD += pPV;
            VD += pMODEL;
            VD += pBIOSV;
            VM += pGPU;
            VX += pWinSerial;
            string VA = pVolSerial;

            // Singleline lets the dots cross line breaks, and the lazy quantifiers make each regex
            // take the first matching adapter block; group 1 is the Description text and group 2
            // the Physical Address, each running to the end of its line.
            Regex lanRE = new Regex(@"Ethernet adapter.*?:.*?Description.*?: ([^\n]+).*?Physical Address.*?: ([^\n]+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Regex wifiRE = new Regex(@"Wireless LAN adapter.*?:.*?Description.*?: ([^\n]+).*?Physical Address.*?: ([^\n]+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match lanMatch = lanRE.Match(ipAll);
            Match wifiMatch = wifiRE.Match(ipAll);
            string MAC = "";
            if (lanMatch.Success) {
                TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/NIC/LAN", "Adapter", lanMatch.Groups[1].ToString());
                TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/NIC/LAN", "MAC", lanMatch.Groups[2].ToString());
                MAC += lanMatch.Groups[2].ToString().Replace("-","");
            }
            // When a Wi-Fi adapter matches, its address without dashes replaces any LAN address
            // already in MAC, so the LAN address is kept only when no wireless adapter matches.
            if (wifiMatch.Success) {
                TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/NIC/WIFI", "Adapter", wifiMatch.Groups[1].ToString());
                TCToolbox.appendXMLData(_xmlSysInfo, "SysInfo/NIC/WIFI", "MAC", wifiMatch.Groups[2].ToString());
                if(MAC != null)
                    MAC = wifiMatch.Groups[2].ToString().Replace("-", "");
            }

            // Encode everything using the security stuffs!
            VD = encodeData(VD);
            VM = encodeData(VM);

            // Create UID
            this._UID = new UID();
            // Surrounding spaces and line breaks are removed from every field, which matters for
            // values cut from ipconfig text whose lines end in a carriage return.
            this._UID.MBHash = VD.Trim().Replace("\r", "").Replace("\n", "");
            this._UID.GPUHash = VM.Trim().Replace("\r", "").Replace("\n", "");
            this._UID.WKEY = VX.Trim().Replace("\r", "").Replace("\n", "");
            this._UID.VOLC = VA.Trim().Replace("\r", "").Replace("\n", "");
            this._UID.MAC = MAC.Trim().Replace("\r", "").Replace("\n", "");
            
            return;
        }

        private string GetVolumeSerial(string strDriveLetter) {
            UInt32 serNum = 0;
            UInt32 maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name
            strDriveLetter += ":\\"; // fix up the passed-in drive letter for the API call
            // If the call fails, serNum keeps its initial 0 and "0" is returned as the serial.
            long Ret = GetVolumeInformation(strDriveLetter,
                                VolLabel, (UInt32)VolLabel.Capacity,
                                ref serNum, ref maxCompLen, ref VolFlags,
                                FSName, (UInt32)FSName.Capacity);


            string VolSerial = Convert.ToString(serNum);

            return VolSerial;
        }

        private string IPConfig() {
            Process p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = "ipconfig.exe";
            p.StartInfo.Arguments = "/all";
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.CreateNoWindow = true; 
            try {
                p.Start();
            } catch {
                // When ipconfig cannot be started, an empty string is returned, so both adapter
                // regexes fail and MAC stays empty.
                return "";
            }
            // This waits at most 15 milliseconds, but ReadToEnd below still blocks until ipconfig
            // closes its output, so the full text is returned.
            p.WaitForExit(15);  // Don't bother waiting any longer than needed..
            string queryOutput = p.StandardOutput.ReadToEnd();

            return queryOutput;

        }

        private string encodeData(string toEncode) {
            // Empty or null input yields an empty string instead of a hash, so a machine with no
            // values for a group gets an empty UID field.
            if (toEncode == "" || toEncode == null) return "";

            MD5CryptoServiceProvider oMD5Hasher;
            oMD5Hasher = new MD5CryptoServiceProvider();
            byte[] key = Encoding.ASCII.GetBytes(toEncode);
            // MD5 gives 16 bytes, which Base64 writes as 24 characters ending in "=="; with the
            // padding removed, every result is 22 characters long.
            key = oMD5Hasher.ComputeHash(key);
            string encodedData = Convert.ToBase64String(key);

            encodedData = encodedData.Replace("=", "");
            // The one-to-one swap of plus for question mark and slash for colon keeps distinct
            // hashes distinct.
            encodedData = encodedData.Replace("+", "?");
            encodedData = encodedData.Replace("/", ":");
            return encodedData;
        }

        private string RunQuery(string TableName, string MethodName) {
            // Returns the first non-null value of the given WMI property.
            ManagementObjectSearcher oQuery = new ManagementObjectSearcher("Select " + MethodName + " from Win32_" + TableName);

            // A null property makes ToString throw NullReferenceException, which moves the loop on
            // to the next instance; if no instance has a value, the method returns "".
            foreach (ManagementObject oReturn in oQuery.Get()) {
                try {
                    return oReturn[MethodName].ToString();
                } catch (NullReferenceException) {
                    //Ignore, try next one.
                }
            }
            return "";
        }

    }
}
