/*
 * Exercises frmMain and RemoteEventsServer. The main form shows the trial line and the Unlock
 * button until DoUnlock runs, and keeps a keyboard shortcut entered in the lblShortcut box. Remote
 * clients connect over TCP on port 12837: inbound events are Crypt.Encrypt of text such as
 * "Message.hello", and outbound events arrive as BinaryFormatter-serialized RemoteEvent objects.
 * The last test drives the server on its own and checks that an unknown event type, undecryptable
 * bytes and a client that has already gone do not disturb the clients still connected.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using ObleVan;
using ObleVan.RemoteEvents;
using ShortcutControl;
using Xunit;

namespace ObleVan.Tests
{
    public class MainWindowTests : ProgramTest
    {
        static void Send(TcpClient client, byte[] data)
        {
            client.GetStream().Write(data, 0, data.Length);
            // The pause keeps successive writes apart in time, since TCP keeps no boundaries
            // between writes.
            Thread.Sleep(200);
        }

        void PressShortcut(frmMain main, Keys keys)
        {
            // OnClick and OnKeyDown are protected, so they are called by reflection: the click
            // puts the box into its active state, and the key press on the form then goes to it.
            Call(Find<CustomLabel>(main, "lblShortcut"), "OnClick", EventArgs.Empty);
            Call(main, "OnKeyDown", new KeyEventArgs(keys));
        }

        [Fact]
        public void TrialLineAndUnlockButtonUntilUnlocked()
        {
            AppDataFile data = new AppDataFile(DataDir);
            data.License = Trial(new SystemInfo().UID, 10);
            data.Save();
            frmMain main = new frmMain(StartApp());
            main.Show();
            Label trial = Find<Label>(main, "lblTrial");
            Assert.Equal("There are 10 days remaining in your free trial.", trial.Text);

            // The Unlock button opens frmUnlock, which ClosesForm closes; the trial label is still
            // the same control afterwards.
            Assert.Equal("frmUnlock", ClosesForm(f => f is frmUnlock, () => Find<Button>(main, "btnUnlock").PerformClick()));
            Assert.Same(trial, Find<Label>(main, "lblTrial"));

            // DoUnlock removes both the trial label and the Unlock button from the form.
            main.DoUnlock();
            Assert.Empty(main.Controls.Find("lblTrial", true));
            Assert.Empty(main.Controls.Find("btnUnlock", true));
        }

        [Fact]
        public void ShortcutBoxKeepsAShortcutWithModifiers()
        {
            frmMain main = new frmMain(StartApp());
            main.Show();
            CustomLabel box = Find<CustomLabel>(main, "lblShortcut");

            // A key with no modifier leaves the box active and empty, so it is not kept as a
            // shortcut.
            PressShortcut(main, Keys.K);
            Assert.True(box.IsActive);
            Assert.Equal("", box.Text);

            PressShortcut(main, Keys.K | Keys.Control | Keys.Shift);
            Assert.Equal("Control + Shift + K", box.Text);
            main.Close();

            // A new frmMain on a new TrueApp over the same folder shows the shortcut, so it
            // outlives the form that took it.
            Assert.Equal("Control + Shift + K", Find<CustomLabel>(new frmMain(StartApp()), "lblShortcut").Text);
        }

        [Fact]
        public void RemoteEventsAreShownAndTheShortcutIsSentToClients()
        {
            frmMain main = new frmMain(StartApp());
            main.Show();
            ListBox events = Find<ListBox>(main, "lstEvents");

            using (TcpClient client = new TcpClient("127.0.0.1", 12837))
            {
                client.ReceiveTimeout = 5000;
                Send(client, Crypt.Encrypt("Message.hello"));
                // Waits up to about two seconds for the event to appear in the list.
                Pump(() => events.Items.Count > 0);
                Assert.Equal("Message: hello", events.Items[0]);

                PressShortcut(main, Keys.K | Keys.Control | Keys.Shift);
                // The shortcut is sent to each connected client as a serialized RemoteEvent, which
                // the test reads straight from the socket.
                RemoteEvent sent = (RemoteEvent)new BinaryFormatter().Deserialize(client.GetStream());
                Assert.Equal(RemoteEvent.EventTypes.Shortcut, sent.EventType);
                Assert.Equal("Control + Shift + K", sent.Data);
            }

            main.Close();
            // Closing the main form stops the listener, so a new connection is refused.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 12837));
        }

        [Fact]
        public void ServerDropsUnknownEventsUndecryptableBytesAndGoneClients()
        {
            List<RemoteEvent> received = new List<RemoteEvent>();
            using (RemoteEventsServer server = new RemoteEventsServer())
            {
                server.remoteEventCall += evt => { lock (received) received.Add(evt); };
                // This client connects and leaves at once; the server must go on serving the
                // clients that come after it.
                using (TcpClient gone = new TcpClient("127.0.0.1", 12837)) Thread.Sleep(200);

                using (TcpClient client = new TcpClient("127.0.0.1", 12837))
                {
                    client.ReceiveTimeout = 5000;
                    // An unknown event type and three bytes that do not decrypt are dropped, so
                    // only "Message.ok" reaches the handler, and Single checks there is exactly
                    // one.
                    Send(client, Crypt.Encrypt("Bogus.x"));
                    Send(client, new byte[] { 1, 2, 3 });
                    Send(client, Crypt.Encrypt("Message.ok"));

                    lock (received) Assert.Equal("ok", Assert.Single(received).Data);

                    // SendEvent reaches the client still connected, even though the earlier client
                    // is gone.
                    server.SendEvent(RemoteEvent.EventTypes.Message, "back");
                    Assert.Equal("back", ((RemoteEvent)new BinaryFormatter().Deserialize(client.GetStream())).Data);
                }
            }
        }
    }
}
