using System;

namespace ObleVan
{
    /// <summary>
    /// Decides how the program starts from the saved licence, this machine's UID and the licence server.
    /// </summary>
    public class AppReg
    {
        public enum Mode
        {
            Exit,
            Unlicensed,
            Trial,
            TrialExpired,
            FullVersion,
            Fraud,
            FailedUID
        }

        AppDataFile appData;
        SystemInfo sysInfo;
        RemoteAPI appAPI;

        public AppReg(AppDataFile appData, SystemInfo sysInfo, RemoteAPI appAPI)
        {
            this.appData = appData;
            this.sysInfo = sysInfo;
            this.appAPI = appAPI;
        }

        public Mode AuthorizeApp()
        {
            AppLicense license = this.appData.License;
            if (license == null) return Mode.Unlicensed;
            if (license.Invalidated) return Mode.Fraud;

            license.VerifyUID(this.sysInfo.UID);
            if (license.Invalidated) return Mode.FailedUID;

            APIResponce resp = this.appAPI.RunCommand(false, "CheckLicense", license.Key);
            if (!resp.HadConnectError && !resp.Success) return Mode.Fraud;

            if (!license.Demo) return Mode.FullVersion;
            if (license.Expires == null || license.Expires.Value <= DateTime.UtcNow) return Mode.TrialExpired;
            return Mode.Trial;
        }
    }
}
