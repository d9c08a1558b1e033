/*
 * Checks the program's local storage and machine identity, each test in the empty folder that
 * ProgramTest makes for it. Settings and the licence are written by AppDataFile.Save and read back
 * by a second AppDataFile on the same folder, which proves they went through the file alst.dat and
 * not through memory. Crypt is checked on its own: a round trip, and null for bytes it did not
 * make. AppLicense XML is checked for the fields whose absence or bad form makes loading fail. The
 * last test compares SystemInfo's UID with what ipconfig.exe and /etc/machine-id report on the
 * same machine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using ObleVan;
using Xunit;

namespace ObleVan.Tests
{
    public class DataFileTests : ProgramTest
    {
        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            AppDataFile data = new AppDataFile(DataDir);
            data.PutSetting("Name", "ObleVan");
            data.PutSetting("Count", 7);
            data.PutSetting("Enabled", true);
            data.PutSetting("Gone", "x");
            data.DeleteSetting("Gone");
            Assert.True(data.Save());

            // The stored value must not appear as plain text in the file, so the file holds it in
            // an encoded form.
            Assert.DoesNotContain("ObleVan", File.ReadAllText(Path.Combine(DataDir, "alst.dat")));
            AppDataFile read = new AppDataFile(DataDir);
            Assert.Equal("ObleVan", read.GetSetting("Name", ""));
            Assert.Equal(7, read.GetSetting("Count", 0));
            Assert.True(read.GetSetting("Enabled", false));
            // A setting removed before Save comes back as the caller's default.
            Assert.Equal("none", read.GetSetting("Gone", "none"));
        }

        [Fact]
        public void DamagedOrMissingFileStartsEmpty()
        {
            // A folder with no alst.dat at all gives the default too.
            Assert.Equal("none", new AppDataFile(DataDir).GetSetting("Name", "none"));

            // Five arbitrary bytes stand for a damaged file: the constructor must not throw, and
            // both the licence and the settings come back empty.
            File.WriteAllBytes(Path.Combine(DataDir, "alst.dat"), new byte[] { 1, 2, 3, 4, 5 });
            AppDataFile data = new AppDataFile(DataDir);
            Assert.Null(data.License);
            Assert.Equal("none", data.GetSetting("Name", "none"));
        }

        [Fact]
        public void UndecryptableBytesGiveNull()
        {
            // Three bytes that Encrypt never produced give null rather than an exception.
            Assert.Null(Crypt.Decrypt(new byte[] { 9, 8, 7 }));
            Assert.Equal("Message.hi", Crypt.Decrypt(Crypt.Encrypt("Message.hi")));
        }

        [Fact]
        public void LicenceIsSavedAndReadBackForThisMachineOnly()
        {
            UID uid = new SystemInfo().UID;
            AppDataFile data = new AppDataFile(DataDir);
            // A five-day trial bound to this machine's own UID, so the later VerifyUID call
            // against the same UID keeps it valid.
            data.License = Trial(uid, 5);
            data.Save();

            AppLicense read = new AppDataFile(DataDir).License;
            Assert.True(read.Demo);
            Assert.Equal("TRIAL-1", read.Key);
            Assert.Equal(data.License.Expires, read.Expires);
            read.VerifyUID(uid);
            Assert.False(read.Invalidated);

            // This UID differs from the real one only in its MAC, and that one field is enough for
            // VerifyUID to mark the licence invalidated.
            read.VerifyUID(new UID { GPUHash = uid.GPUHash, MAC = "000000000000", MBHash = uid.MBHash, VOLC = uid.VOLC, WKEY = uid.WKEY });
            Assert.True(read.Invalidated);
        }

        [Fact]
        public void LicenceXmlRules()
        {
            string xml = "<License>" + Trial(new SystemInfo().UID, 5).getXMLOutput() + "</License>";

            // Each of these three edits makes loadFromXML return false: Demo removed, VOLC removed
            // (the greedy pattern on this one-line string cuts from the first <VOLC> to the last
            // </VOLC>), and Demo given a value that is not a boolean.
            Assert.False(new AppLicense().loadFromXML(xml.Replace("<Demo>True</Demo>", "")));
            Assert.False(new AppLicense().loadFromXML(Regex.Replace(xml, "<VOLC>.*</VOLC>", "")));
            Assert.False(new AppLicense().loadFromXML(xml.Replace("<Demo>True</Demo>", "<Demo>maybe</Demo>")));

            AppLicense setBack = new AppLicense();
            // LastCheck is set two hours ahead, as a UTC file time so that it still matches the
            // \d+ pattern; the load's result is not checked, only that the licence comes out
            // invalidated.
            setBack.loadFromXML(Regex.Replace(xml, "<LastCheck>\\d+</LastCheck>", "<LastCheck>" + DateTime.UtcNow.AddHours(2).ToFileTimeUtc() + "</LastCheck>"));
            Assert.True(setBack.Invalidated);
        }

        [Fact]
        public void MachineIdentityComesFromThisMachine()
        {
            // Runs ipconfig.exe /all; with Singleline the lazy .*? can span lines, so the match
            // takes the Physical Address of the first Ethernet adapter listed.
            Process ipconfig = Process.Start(new ProcessStartInfo("ipconfig.exe", "/all") { UseShellExecute = false, RedirectStandardOutput = true });
            Match lan = Regex.Match(ipconfig.StandardOutput.ReadToEnd(), @"Ethernet adapter.*?Physical Address.*?: ([^\n]+)", RegexOptions.Singleline);

            SystemInfo sysInfo = new SystemInfo();

            // ipconfig writes the address with dashes, while UID.MAC holds it without them.
            Assert.Equal(lan.Groups[1].Value.Replace("-", "").Trim(), sysInfo.UID.MAC);
            Assert.Equal(File.ReadAllText("/etc/machine-id").Trim(), sysInfo.UID.WKEY);
            Assert.NotEqual("0", sysInfo.UID.VOLC);
            Assert.NotEqual("", sysInfo.UID.MBHash);
            // The XML in XSysInfo must carry the same MAC and volume serial as the UID; its MAC
            // may contain dashes, so they are stripped before comparing.
            Assert.Equal(sysInfo.UID.MAC, sysInfo.XSysInfo.SelectSingleNode("SysInfo/NIC/LAN/MAC").InnerText.Replace("-", ""));
            Assert.Equal(sysInfo.UID.VOLC, sysInfo.XSysInfo.SelectSingleNode("SysInfo/HDD/VolCSerial").InnerText);
        }
    }
}
