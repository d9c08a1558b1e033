/*
 * Shared test support. The assembly attribute turns off parallel test runs, since the tests share
 * fixed TCP ports and the process-wide Application.OpenForms list. LicenseServerFake listens on
 * port 18095, records the form fields of every request and refuses each one. ProgramTest gives
 * each test its own temporary data folder and helpers to start TrueApp, find controls, call
 * protected methods, make trial licences, close dialogs and pump messages; its Dispose closes all
 * open forms and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using ObleVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleVan.Tests
{
    /// <summary>
    /// A licence server on the tests' own port (App.config) that refuses every request and keeps them.
    /// </summary>
    sealed class LicenseServerFake : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Filled on a thread-pool thread by Answer, hence the lock there; tests read it after
        /// their request has been answered.
        /// </summary>
        public readonly List<NameValueCollection> Requests = new List<NameValueCollection>();

        public LicenseServerFake()
        {
            listener.Prefixes.Add("http://localhost:18095/");
            listener.Start();
            // Only one GetContext is pending at a time, and Answer starts the next one, so
            // requests are handled one after another.
            listener.BeginGetContext(Answer, null);
        }

        void Answer(IAsyncResult ar)
        {
            HttpListenerContext context;
            // EndGetContext throws once Dispose has closed the listener; returning here then ends
            // the chain of callbacks.
            try { context = listener.EndGetContext(ar); } catch (Exception) { return; }
            // The body is parsed as URL-encoded form fields, so a test can read request["command"]
            // and the others.
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
                lock (Requests) Requests.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            byte[] answer = Encoding.UTF8.GetBytes("<Response><Success>False</Success></Response>");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            // Rearmed only after the response is closed, so the next request waits until this one
            // is answered.
            listener.BeginGetContext(Answer, null);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// A fresh data folder for each test; the forms a test leaves open are closed after it.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits, and xUnit makes a new class instance for each
        /// test, so no two tests share a folder.
        /// </summary>
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "oblevan-test-" + Guid.NewGuid().ToString("N"));

        protected ProgramTest()
        {
            Directory.CreateDirectory(DataDir);
        }

        protected TrueApp StartApp()
        {
            // No command-line arguments, and frmMain as the main form type.
            return new TrueApp(DataDir, new string[0], typeof(frmMain));
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all child controls recursively; Single throws when no control, or more than
            // one, has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        protected static object Call(object target, string method, params object[] args)
        {
            // Finds public or non-public instance methods such as protected OnClick; a missing
            // name makes GetMethod return null and Invoke then fails with NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        protected static AppLicense Trial(UID uid, double days)
        {
            // Expires is counted from now, so negative days give a trial that has already ended.
            return new AppLicense { Demo = true, Key = "TRIAL-1", Expires = DateTime.UtcNow.AddDays(days), UIDInfo = uid };
        }

        /// <summary>
        /// Runs action and closes the first form that it opens and that fits; returns that form's type name.
        /// </summary>
        protected static string ClosesForm(Func<Form, bool> fits, Action action)
        {
            string closed = null;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, for
            // example while action shows a modal dialog; if action never pumps, nothing is closed
            // and null is returned.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && fits(f));
                // Once closed is set, later ticks do nothing, so only the first matching form is
                // closed.
                if (form == null || closed != null) return;
                closed = form.GetType().Name;
                form.Close();
            };
            timer.Start();
            action();
            timer.Dispose();
            return closed;
        }

        protected static void Pump(Func<bool> until)
        {
            // At most 100 rounds of 20 ms, about two seconds; on timeout it returns quietly and
            // the caller's assert reports the failure.
            for (int i = 0; i < 100 && !until(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // ToList takes a copy first, because closing a form changes OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            Directory.Delete(DataDir, true);
        }
    }
}
