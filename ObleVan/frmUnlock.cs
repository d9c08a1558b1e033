using System;
using System.Drawing;
using System.Windows.Forms;
using ralralio;

namespace ObleVan
{
    /// <summary>
    /// Sends the typed licence key to the licence server; only its success saves a full licence.
    /// </summary>
    public class frmUnlock : TrueForm
    {
        TextBox txtKey;
        Label lblStatus;

        public frmUnlock(TrueApp app)
        {
            this.appContext = app;
            this.Name = "frmUnlock";
            this.Text = "Unlock " + Application.ProductName;
            this.SkinScheme = WindowSkinScheme.Fixed;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(420, 190);
            Label lblPrompt = new Label { Text = "Enter your licence key:", Location = new Point(20, 45), AutoSize = true };
            this.txtKey = new TextBox { Name = "txtKey", Location = new Point(20, 70), Width = 380 };
            this.lblStatus = new Label { Name = "lblStatus", Location = new Point(20, 100), Size = new Size(380, 36), ForeColor = Color.Firebrick };
            Button btnUnlock = new Button { Name = "btnUnlock", Text = "Unlock", Location = new Point(230, 140) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(320, 140), DialogResult = DialogResult.Cancel };
            btnUnlock.Click += (sender, e) => Unlock();
            this.AcceptButton = btnUnlock;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lblPrompt, this.txtKey, this.lblStatus, btnUnlock, btnCancel });
        }

        void Unlock()
        {
            string key = this.txtKey.Text.Trim();
            if (key.Length == 0)
            {
                this.lblStatus.Text = "Please enter your licence key.";
                return;
            }
            APIResponce resp = this.appContext.ApplicationAPI.RunCommand(false, "Unlock", key);
            if (resp.HadConnectError)
            {
                this.lblStatus.Text = "The licence server could not be reached. Please try again later.";
            }
            else if (!resp.Success)
            {
                this.lblStatus.Text = "This licence key was refused.";
            }
            else
            {
                AppLicense appLicense = new AppLicense();
                appLicense.Demo = false;
                appLicense.Key = resp.Key ?? key;
                appLicense.UIDInfo = this.appContext.SysInfo.UID;
                this.appContext.ApplicationDataFile.License = appLicense;
                this.appContext.ApplicationDataFile.Save();
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
