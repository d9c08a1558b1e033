/*
 * Drives the licensing flow through TrueApp, AppReg and the licence forms. Whether a licence
 * server is reachable is chosen per test: inside a using block a LicenseServerFake answers every
 * request with a refusal, and outside it nothing listens on the port. The tests check the mode
 * AppReg.AuthorizeApp returns, the form that is shown, the status texts, the fields each request
 * carries, and that a refused or failed step writes no licence. Licences are made with
 * ProgramTest.Trial and either saved to the data folder or set in memory on the AppDataFile.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObleVan;
using Xunit;

namespace ObleVan.Tests
{
    public class LicenceTests : ProgramTest
    {
        [Fact]
        public void StartWithoutLicenceOpensFrmStart()
        {
            TrueApp app = StartApp();

            // A fresh folder holds no licence, so the app comes up unlicensed.
            Assert.Equal(AppReg.Mode.Unlicensed, app.ApplicationMode);
            // Single requires exactly one visible form, and it must be frmStart.
            Form shown = Application.OpenForms.Cast<Form>().Single(f => f.Visible);
            Assert.IsType<frmStart>(shown);
            Assert.True(((TrueForm)shown).PassedSecurityCheck);
            Assert.NotNull(Find<Button>(shown, "btnStarttrial"));
        }

        [Fact]
        public void RefusedTrialIsToldAndSavesNothing()
        {
            using (LicenseServerFake server = new LicenseServerFake())
            {
                TrueApp app = StartApp();
                Form start = Application.OpenForms.Cast<Form>().Single(f => f.Visible);

                // Starting a trial contacts the server; its refusal opens a dialog whose type name
                // must contain MessageBox, and ClosesForm closes that dialog so PerformClick can
                // return.
                Assert.Contains("MessageBox", ClosesForm(f => f != start, () => Find<Button>(start, "btnStarttrial").PerformClick()));

                // Exactly one request was sent, and its fields show what a trial request carries.
                var request = server.Requests.Single();
                Assert.Equal("NewTrial", request["command"]);
                Assert.Equal("OBLEVAN-1", request["product"]);
                // The uid field carries the machine identity as XML, and the sysinfo field the
                // SysInfo document.
                Assert.Contains("<MAC>" + app.SysInfo.UID.MAC + "</MAC>", request["uid"]);
                Assert.Contains("<SysInfo>", request["sysinfo"]);
                // The refusal saved no licence, and frmStart stays open for another try.
                Assert.Null(new AppDataFile(DataDir).License);
                Assert.True(start.Visible);
            }
        }

        [Fact]
        public void RunningTrialShowsRemainingTime()
        {
            AppDataFile data = new AppDataFile(DataDir);
            // Saved with ten days and no server listening, so the local decision gives Trial and
            // the start form offers Continue.
            data.License = Trial(new SystemInfo().UID, 10);
            data.Save();

            TrueApp app = StartApp();

            Assert.Equal(AppReg.Mode.Trial, app.ApplicationMode);
            Form start = Application.OpenForms.Cast<Form>().Single(f => f.Visible);
            Assert.Equal("There are 10 days remaining in your free trial.", Find<Label>(start, "lblMessage").Text);
            Assert.NotNull(Find<Button>(start, "btnContinue"));
        }

        [Fact]
        public void UnlockRefusesEmptyKeyAndTellsServerAnswers()
        {
            TrueApp app = StartApp();
            // The unlock form is built directly on the running app, not opened through frmStart.
            frmUnlock unlock = new frmUnlock(app);
            unlock.Show();
            TextBox key = Find<TextBox>(unlock, "txtKey");
            Label status = Find<Label>(unlock, "lblStatus");

            using (LicenseServerFake server = new LicenseServerFake())
            {
                // An empty key is rejected before any request is sent.
                Find<Button>(unlock, "btnUnlock").PerformClick();
                Assert.Equal("Please enter your licence key.", status.Text);
                Assert.Empty(server.Requests);

                // The spaces around the key are trimmed before sending, and an unlock request
                // carries no sysinfo field.
                key.Text = " ABCD-1234 ";
                Find<Button>(unlock, "btnUnlock").PerformClick();
                Assert.Equal("This licence key was refused.", status.Text);
                Assert.Equal("ABCD-1234", server.Requests.Single()["key"]);
                Assert.Null(server.Requests.Single()["sysinfo"]);
            }

            // The server is now closed, so the same click reports that it could not be reached.
            Find<Button>(unlock, "btnUnlock").PerformClick();
            Assert.Equal("The licence server could not be reached. Please try again later.", status.Text);
            // Neither a refusal nor an unreachable server closes the form with OK or saves a
            // licence.
            Assert.NotEqual(DialogResult.OK, unlock.DialogResult);
            Assert.Null(new AppDataFile(DataDir).License);
        }

        [Fact]
        public void LicenceOfAnotherMachineOpensFrmUIDFailedWhoseMoveIsRefused()
        {
            TrueApp app = StartApp();
            // A licence bound to made-up identity values is set in memory only; AuthorizeApp sees
            // that the UID differs from this machine's.
            app.ApplicationDataFile.License = Trial(new UID { GPUHash = "g", MAC = "m", MBHash = "b", VOLC = "v", WKEY = "w" }, 10);
            Assert.Equal(AppReg.Mode.FailedUID, app.ApplicationReg.AuthorizeApp());

            frmUIDFailed failed = new frmUIDFailed(app);
            failed.Show();
            using (LicenseServerFake server = new LicenseServerFake())
            {
                // Move sends MoveLicense; after the refusal the licence keeps the other machine's
                // identity (MAC "m").
                Find<Button>(failed, "btnMove").PerformClick();
                Assert.Equal("MoveLicense", server.Requests.Single()["command"]);
            }
            Assert.Equal("The licence server refused to move the licence to this machine.", Find<Label>(failed, "lblStatus").Text);
            Assert.Equal("m", app.ApplicationDataFile.License.UIDInfo.MAC);
            Assert.NotEqual(DialogResult.OK, failed.DialogResult);
        }

        [Fact]
        public void AuthorizeAppRules()
        {
            SystemInfo sysInfo = new SystemInfo();
            AppDataFile data = new AppDataFile(DataDir);
            AppReg reg = new AppReg(data, sysInfo, new RemoteAPI(sysInfo, "OBLEVAN-1"));

            // An empty data folder gives Unlicensed.
            Assert.Equal(AppReg.Mode.Unlicensed, reg.AuthorizeApp());

            // No licence server: the local decision stands.
            data.License = Trial(sysInfo.UID, 3);
            Assert.Equal(AppReg.Mode.Trial, reg.AuthorizeApp());
            data.License = Trial(sysInfo.UID, -1);
            // A trial that ended one day ago gives TrialExpired.
            Assert.Equal(AppReg.Mode.TrialExpired, reg.AuthorizeApp());

            using (LicenseServerFake server = new LicenseServerFake())
            {
                // With the server reachable, its refusal of CheckLicense turns even a valid local
                // trial into Fraud.
                data.License = Trial(sysInfo.UID, 3);
                Assert.Equal(AppReg.Mode.Fraud, reg.AuthorizeApp());
                Assert.Equal("CheckLicense", server.Requests.Single()["command"]);
            }

            // LastCheck set one day ahead still loads successfully, yet AuthorizeApp answers Fraud
            // without any server listening.
            AppLicense setBack = new AppLicense();
            string xml = "<License>" + Trial(sysInfo.UID, 3).getXMLOutput() + "</License>";
            xml = Regex.Replace(xml, "<LastCheck>\\d+</LastCheck>", "<LastCheck>" + DateTime.UtcNow.AddDays(1).ToFileTimeUtc() + "</LastCheck>");
            Assert.True(setBack.loadFromXML(xml));
            data.License = setBack;
            Assert.Equal(AppReg.Mode.Fraud, reg.AuthorizeApp());
        }
    }
}
