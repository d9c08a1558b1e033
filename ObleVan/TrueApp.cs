/*
 * Runs the application's Windows Forms message loop as an ApplicationContext and decides at
 * start-up which form it shows. The constructor loads the encrypted data file and builds the
 * caller's form type by reflection through a constructor that takes this TrueApp. It relaunches
 * elevated when not an administrator, then loops on AppReg.AuthorizeApp until the mode picks the
 * full form, the start form or an exit. Later, NewTrial and DoUnlock switch from the start form to
 * the full form through ShowAppForm. The message loop ends when the form that is mainForm at that
 * moment closes, matched by form Name.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Principal;
using System.ComponentModel;
using System.Resources;
using System.Text.RegularExpressions;

namespace ObleVan
{
    public class TrueApp : ApplicationContext
    {
        public AppReg.Mode ApplicationMode
        {
            get
            {
                return startMode;
            }
        }

        public AppDataFile ApplicationDataFile
        {
            get
            {
                return appData;
            }
        }

        public AppReg ApplicationReg
        {
            get
            {
                return myAppReg;
            }
        }

        public RemoteAPI ApplicationAPI
        {
            get
            {
                return appAPI;
            }
        }

        public SystemInfo SysInfo
        {
            get
            {
                return sysInfo;
            }
        }

        AppReg myAppReg;
        Form mainForm;
        string appName;
        SystemInfo sysInfo;
        RemoteAPI appAPI;
        AppDataFile appData;
        AppReg.Mode startMode;

        /// <summary>
        /// The caller's own form, created once in the constructor; mainForm is either this form or
        /// the start form.
        /// </summary>
        TrueForm appMainForm;

        public TrueApp(string iDir, string[] args, Type appFormClass)
        {            
            AssemblyName name = Assembly.GetEntryAssembly().GetName();
            this.appName = name.Name;
            this.appData = new AppDataFile(iDir);
            this.sysInfo = new SystemInfo();

            // appFormClass needs a public constructor taking exactly one TrueApp; without it, or
            // if the result isn't a TrueForm, the process exits at once.
            ConstructorInfo constructor = appFormClass.GetConstructor(new Type[] { typeof(TrueApp) });

            TrueForm appForm = null;
            if (constructor != null)
            {
                appForm = constructor.Invoke(new object[] { this }) as TrueForm;
            }

            if (appForm == null)
            {
                this.ExitThread();
                Environment.Exit(0);
            }
            else
            {
                appForm.appContext = this;
                appForm.FormClosed += new FormClosedEventHandler(Form_FormClosed);
                this.appMainForm = appForm;

                Application.ApplicationExit += new EventHandler(this.Application_ApplicationExit);

                Assembly assembly = Assembly.GetEntryAssembly();
                // Resources are looked up as the entry assembly's name plus .Properties.Resources,
                // case-insensitively; if PRODUCT_ID is absent, GetString returns null.
                ResourceManager m_resourceManager = new ResourceManager(name.Name + ".Properties.Resources", assembly);
                m_resourceManager.IgnoreCase = true;

                string productId = (string)m_resourceManager.GetString("PRODUCT_ID");

                this.appAPI = new RemoteAPI(this.sysInfo, productId);
                this.myAppReg = new AppReg(appData, sysInfo, this.appAPI);

                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                WindowsPrincipal wp = new WindowsPrincipal(wi);
                // A major version below 6 counts as administrator, so elevation is only attempted
                // on versions 6 and later.
                bool runtime_is_admin = (wp.IsInRole(WindowsBuiltInRole.Administrator) || Environment.OSVersion.Version.Major < 6);

                if (!runtime_is_admin)
                {
                    // RunElevated exits this process on every path, so the code below runs only in
                    // an administrator process.
                    RunElevated(Application.ExecutablePath, args);
                }

                while (true)
                {
                    // FailedUID followed by an OK dialog is the only case that loops to call
                    // AuthorizeApp again; every other mode either breaks with a form chosen or
                    // exits.
                    this.startMode = myAppReg.AuthorizeApp();
                    if (startMode == AppReg.Mode.Exit)
                    {
                        this.ExitThread();
                        Environment.Exit(0);
                        return;
                    }
                    else if (startMode == AppReg.Mode.FullVersion)
                    {
                        this.mainForm = (Form)this.appMainForm;
                        break;
                    }
                    else if (startMode == AppReg.Mode.Fraud)
                    {
                        MessageBox.Show("Your access to " + Application.ProductName + " is suspended. You must E-mail support@vendor.example or call 1-555-010-0199 to restore access to your software.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.ExitThread();
                        Environment.Exit(0);
                        return;
                    }
                    else if (startMode == AppReg.Mode.FailedUID)
                    {
                        frmUIDFailed fuid = new frmUIDFailed(this);
                        DialogResult dr = fuid.ShowDialog();
                        if (dr != DialogResult.OK)
                        {
                            this.ExitThread();
                            Environment.Exit(0);
                            return;
                        }
                    }
                    else
                    {
                        // Every mode not handled above shows frmStart; NewTrial and DoUnlock can
                        // later switch to the caller's form.
                        this.mainForm = new frmStart();
                        break;
                    }
                }

                // Both possible main forms must derive from TrueForm, as this cast requires.
                TrueForm runtimeForm = (TrueForm)this.mainForm;
                runtimeForm.appContext = this;
                TCToolbox.CenterScreen(this.mainForm);
                this.mainForm.FormClosed += new FormClosedEventHandler(Form_FormClosed);

                // The form's own PassedSecurityCheck decides whether it is shown at all; false
                // ends the process.
                if (runtimeForm.PassedSecurityCheck) this.mainForm.Show(); else
                {
                    this.ExitThread();
                    Environment.Exit(0);
                }
            }
        }

        public void NewTrial()
        {
            // HadConnectError is checked first, so a failed connection shows only the server
            // message and never the plain failure message.
            APIResponce resp = this.appAPI.RunCommand(true, "NewTrial");
            if (resp.HadConnectError)
            {
                Opps("{product} could not reach the licence server to start your free trial. Please try again later, or call {phone}.");
            }
            else
            {
                if (!resp.Success) Opps("Your free trial of {product} could not be started. Please call {phone}.");
                if (resp.Success)
                {
                    DateTime expires = System.DateTime.UtcNow;
                    // Expiry is counted from the current UTC time: with SecondsRemaining of
                    // 1209600, the licence expires 14 days from now.
                    expires = expires.AddSeconds(resp.SecondsRemaining);

                    AppLicense appLicense = new AppLicense();
                    appLicense.Demo = true;
                    appLicense.Key = resp.Key;
                    appLicense.Expires = expires;
                    // The licence is tied to this machine's UID from SystemInfo and saved at once,
                    // so the next start loads it back through AppDataFile.
                    appLicense.UIDInfo = this.sysInfo.UID;

                    appData.License = appLicense;
                    appData.Save();
                    ShowAppForm();
                }
            }
        }

        public void DoUnlock()
        {
            // The current main form is hidden while the modal unlock dialog runs and shown again
            // afterwards; after a successful unlock that is already the caller's form.
            this.mainForm.Visible = false;

            frmUnlock unlockFrm = new frmUnlock(this);
            TCToolbox.CenterScreen(unlockFrm);
            DialogResult dr = unlockFrm.ShowDialog();

            if (dr == DialogResult.OK)
            {
                this.startMode = AppReg.Mode.FullVersion;
                // startMode is set before the switch so ApplicationMode reports FullVersion to
                // forms that read it.
                this.appMainForm.DoUnlock();
                ShowAppForm();
            }

            this.mainForm.Visible = true;
        }

        public void ShowAppForm()
        {
            // Forms are compared by Name; if the caller's form is already the main form, nothing
            // happens.
            if (this.mainForm.Name == this.appMainForm.Name) return;
            TrueForm currentForm = (TrueForm)this.mainForm;
            currentForm.Visible = false;
            this.mainForm = this.appMainForm;
            TCToolbox.CenterScreen(this.appMainForm);
            // mainForm is reassigned before the old form closes, so Form_FormClosed sees a
            // different Name and does not end the message loop.
            currentForm.Close();
            this.mainForm.Show();
        }

        void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            TrueForm form = (TrueForm)sender;
            // Only closing the current main form ends the loop; a TrueForm that closes after being
            // replaced, such as the start form, is ignored, and any form hooked here must be a
            // TrueForm for the cast.
            if (form.Name == this.mainForm.Name) this.ExitThread();
        } 

        private void RunElevated(string fileName, string[] args)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            // Each argument quoted, backslashes before a quote or at the end doubled, so it arrives whole.
            processInfo.Arguments = String.Join(" ", Array.ConvertAll(args, arg => "\"" + Regex.Replace(Regex.Replace(arg, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\""));
            try
            {
                // The runas verb asks Windows to start the same executable with elevation.
                Process.Start(processInfo);
            }
            catch (Win32Exception)
            {
                //Do nothing. Probably the user canceled the UAC window
            }
            // This process exits whether or not the elevated copy started.
            this.ExitThread();
            Environment.Exit(0);
        }

        private void Opps(string msg)
        {
            // {product} and {phone} in a message are replaced with the product name and the PHONE
            // resource before display.
            msg = msg.Replace("{product}", Application.ProductName);
            msg = msg.Replace("{phone}", Properties.Resources.PHONE);
            MessageBox.Show("Opps! " + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Application_ApplicationExit(object sender, System.EventArgs e)
        {
            
        }
    }
}
