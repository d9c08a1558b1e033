using System;
using System.Drawing;
using System.Windows.Forms;
using ralralio;

namespace ObleVan
{
    /// <summary>
    /// The saved licence belongs to another machine: ask the licence server to move it here, or leave.
    /// </summary>
    public class frmUIDFailed : TrueForm
    {
        Label lblStatus;

        public frmUIDFailed(TrueApp app)
        {
            this.appContext = app;
            this.Name = "frmUIDFailed";
            this.Text = Application.ProductName;
            this.SkinScheme = WindowSkinScheme.Fixed;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(440, 200);
            Label lblMessage = new Label { Text = "The licence of " + Application.ProductName + " belongs to another machine. You can ask to move it to this machine.", Location = new Point(20, 45), Size = new Size(400, 50) };
            this.lblStatus = new Label { Name = "lblStatus", Location = new Point(20, 100), Size = new Size(400, 36), ForeColor = Color.Firebrick };
            Button btnMove = new Button { Name = "btnMove", Text = "Move licence here", Location = new Point(200, 145), AutoSize = true };
            Button btnExit = new Button { Name = "btnExit", Text = "Exit", Location = new Point(340, 145), DialogResult = DialogResult.Cancel };
            btnMove.Click += (sender, e) => MoveLicense();
            this.CancelButton = btnExit;
            this.Controls.AddRange(new Control[] { lblMessage, this.lblStatus, btnMove, btnExit });
        }

        void MoveLicense()
        {
            AppLicense appLicense = this.appContext.ApplicationDataFile.License;
            APIResponce resp = this.appContext.ApplicationAPI.RunCommand(true, "MoveLicense", appLicense.Key);
            if (resp.HadConnectError)
            {
                this.lblStatus.Text = "The licence server could not be reached. Please try again later.";
            }
            else if (!resp.Success)
            {
                this.lblStatus.Text = "The licence server refused to move the licence to this machine.";
            }
            else
            {
                appLicense.UIDInfo = this.appContext.SysInfo.UID;
                appLicense.Invalidated = false;
                this.appContext.ApplicationDataFile.Save();
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
