using System;
using System.IO;
using System.Windows.Forms;

namespace ObleVan
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ObleVan");
            Directory.CreateDirectory(dataDir);
            Application.Run(new TrueApp(dataDir, args, typeof(frmMain)));
        }
    }
}
