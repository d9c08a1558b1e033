// Stand-in for Windows' WMI (System.Management) on Linux: only what SystemInfo calls.
// Each "Select X from Win32_Y" is answered from this machine (/proc/cpuinfo, /sys/class/dmi/id,
// /etc/machine-id); a value the machine does not have is null. Mono's own System.Management
// throws NotImplementedException, so the Mono build loads this assembly instead.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Unlike the WMI class, which takes any query text and reports a bad one only when Get runs,
    /// this stub throws ArgumentException here for anything but a single-property Select from a
    /// Win32_ class.
    /// </summary>
    public class ManagementObjectSearcher
    {
        static readonly Dictionary<string, Func<string>> sources = new Dictionary<string, Func<string>>
        {
            { "Processor.ProcessorId", () => CpuInfo("vendor_id") + CpuInfo("cpu family") + CpuInfo("model") + CpuInfo("stepping") },
            { "BaseBoard.Product", () => ReadFile("/sys/class/dmi/id/board_name") },
            { "BaseBoard.Manufacturer", () => ReadFile("/sys/class/dmi/id/board_vendor") },
            { "BaseBoard.Version", () => ReadFile("/sys/class/dmi/id/board_version") },
            { "BIOS.Version", () => ReadFile("/sys/class/dmi/id/bios_version") },
            { "OperatingSystem.SerialNumber", () => ReadFile("/etc/machine-id") },
        };

        readonly string property;
        readonly string table;

        public ManagementObjectSearcher(string queryString)
        {
            Match m = Regex.Match(queryString, @"^\s*Select\s+(\w+)\s+from\s+Win32_(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ArgumentException("Unsupported query: " + queryString);
            property = m.Groups[1].Value;
            table = m.Groups[2].Value;
        }

        public ManagementObject[] Get()
        {
            Func<string> source;
            string value = sources.TryGetValue(table + "." + property, out source) ? source() : null;
            return new[] { new ManagementObject(property, value) };
        }

        static string ReadFile(string path)
        {
            try { return File.ReadAllText(path).Trim(); }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        static string CpuInfo(string key)
        {
            string text = ReadFile("/proc/cpuinfo") ?? "";
            Match m = Regex.Match(text, "^" + Regex.Escape(key) + @"\s*:\s*(.*)$", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value.Trim() : null;
        }
    }

    public class ManagementObject
    {
        readonly string property;
        readonly string value;

        internal ManagementObject(string property, string value)
        {
            this.property = property;
            this.value = value;
        }

        public object this[string propertyName]
        {
            // A name other than the selected property gives null here, where the library's indexer
            // throws ManagementException.
            get { return string.Equals(propertyName, property, StringComparison.OrdinalIgnoreCase) ? value : null; }
        }
    }
}
