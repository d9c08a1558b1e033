using System;
using System.Drawing;
using System.Windows.Forms;
using ralralio;

namespace ObleVan
{
    /// <summary>
    /// The first window without a full licence: start a free trial, go on with a running one, or unlock.
    /// </summary>
    public class frmStart : TrueForm
    {
        Label lblMessage;
        FlowLayoutPanel pnlButtons;

        public frmStart()
        {
            this.Name = "frmStart";
            this.Text = Application.ProductName;
            this.SkinScheme = WindowSkinScheme.Fixed;
            this.MaximizeBox = false;
            this.ClientSize = new Size(440, 200);
            this.lblMessage = new Label { Name = "lblMessage", Location = new Point(20, 45), Size = new Size(400, 80), TextAlign = ContentAlignment.MiddleCenter };
            this.pnlButtons = new FlowLayoutPanel { Name = "pnlButtons", Location = new Point(20, 130), Size = new Size(400, 36), FlowDirection = FlowDirection.RightToLeft };
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AppReg.Mode mode = this.appContext.ApplicationMode;
            AddButton("Exit", this.Close);
            AddButton("Unlock", this.appContext.DoUnlock);
            if (mode == AppReg.Mode.Trial)
            {
                this.lblMessage.Text = this.appContext.ApplicationDataFile.License.RemaingTimeDisplay;
                AddButton("Continue", this.appContext.ShowAppForm);
            }
            else if (mode == AppReg.Mode.TrialExpired)
            {
                this.lblMessage.Text = "Your free trial has expired. Unlock " + Application.ProductName + " to go on using it.";
            }
            else
            {
                this.lblMessage.Text = "Welcome to " + Application.ProductName + ". Start your free trial, or unlock it with your licence key.";
                AddButton("Start trial", this.appContext.NewTrial);
            }
        }

        void AddButton(string text, Action action)
        {
            Button button = new Button { Name = "btn" + text.Replace(" ", ""), Text = text, AutoSize = true };
            button.Click += (sender, e) => action();
            this.pnlButtons.Controls.Add(button);
        }
    }
}
