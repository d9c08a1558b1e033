/*
 * Runs a loopback-only TCP server that accepts local clients and turns each encrypted text message
 * into a RemoteEvent raised through remoteEventCall. It also pushes serialized RemoteEvents to all
 * connected clients. Accepting is a self-renewing BeginAccept chain, and each client's receive
 * callback comes back to OnRecievedData, which re-arms it after each message. The client list is
 * shared between socket callback threads and SendEvent, so changes to it are made under its lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ObleVan.RemoteEvents
{
    public class RemoteEventsServer : IDisposable
    {
        Socket listener = null;
        public event RemoteEventCall remoteEventCall;
        ArrayList m_aryClients = new ArrayList();

        public RemoteEventsServer()
        {
            try
            {
                this.listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Binding to IPAddress.Loopback accepts connections from the same machine only, on
                // the fixed port 12837; if binding fails, the catch closes the socket and the
                // server never accepts.
                this.listener.Bind(new IPEndPoint(IPAddress.Loopback, 12837));
                this.listener.Listen(10);
                this.listener.BeginAccept(new AsyncCallback(this.OnConnectRequest), this.listener);
            }
            catch
            {
                if (this.listener != null) this.listener.Close();
            }
        }

        private void OnConnectRequest(IAsyncResult ar)
        {
            Socket listener = (Socket)ar.AsyncState;
            try
            {
                try
                {
                    this.NewConnection(listener.EndAccept(ar));
                }
                catch (SocketException)
                {
                    // This connection failed before it was accepted; the next one still is.
                }
                // Re-arming here keeps the accept chain going after each connection, failed or
                // not; once the listener is closed, EndAccept or this call throws
                // ObjectDisposedException and the chain ends.
                listener.BeginAccept(new AsyncCallback(this.OnConnectRequest), listener);
            }
            catch (ObjectDisposedException)
            {
                // The server was disposed.
            }
        }

        private void NewConnection(Socket sockClient)
        {
            SocketChatClient socketClient = new SocketChatClient(sockClient);
            lock (m_aryClients) m_aryClients.Add(socketClient);
            // The client is added to the list before receiving starts, so SendEvent can reach it
            // and a close seen in OnRecievedData finds it to remove.
            socketClient.SetupRecieveCallback(this);
        }

        public void OnRecievedData(IAsyncResult ar)
        {
            SocketChatClient client = (SocketChatClient)ar.AsyncState;
            byte[] data = client.GetRecievedData(ar);

            // A zero-length read means the peer closed its side, so the socket is closed and the
            // client dropped without re-arming its receive.
            if (data.Length < 1)
            {
                //Close the socket and remove the client.
                client.Sock.Close();
                lock (m_aryClients) m_aryClients.Remove(client);
            }
            else
            {
                string str = Crypt.Decrypt(data);
                char[] delimiter = new char[] { '.' };
                // Messages are Name.payload, split at the first dot only, so Name.a.b gives name
                // Name and data a.b; text that doesn't decrypt or has no dot is skipped.
                string[] split = (str == null) ? null : str.Split(delimiter, 2);
                IDictionary<string, int> enumDict = TCToolbox.ConvertEnumToDictionary<RemoteEvent.EventTypes>();
                int eventType;
                // The name must be a key in the dictionary built from EventTypes; unknown names
                // are dropped without reply.
                if (split != null && split.Length == 2 && enumDict.TryGetValue(split[0], out eventType))
                {
                    RemoteEvent evt = new RemoteEvent();
                    evt.EventType = (RemoteEvent.EventTypes)eventType;
                    evt.Data = split[1];
                    if (this.remoteEventCall != null) this.remoteEventCall(evt);
                }
                // Receive is re-armed after every non-empty message, handled or not, so one bad
                // message does not end the client's connection.
                client.SetupRecieveCallback(this);
            }
        }

        public void SendEvent(RemoteEvent.EventTypes ty, object data)
        {
            byte[] buffer;

            using (MemoryStream stream = new MemoryStream())
            {
                // Outgoing events are BinaryFormatter-serialized RemoteEvents, not the encrypted
                // dotted text used inbound, so data must be serializable or Serialize throws
                // before anything is sent.
                BinaryFormatter formatter = new BinaryFormatter();
                stream.Position = 0;

                RemoteEvent evt = new RemoteEvent();
                evt.EventType = ty;
                evt.Data = data;

                formatter.Serialize(stream, evt);

                stream.Flush();

                buffer = stream.ToArray();
                stream.Close();
            }

            lock (m_aryClients)
            {
                // Iterating a copy lets a failed client be removed from the live list inside the
                // loop, and the lock keeps OnRecievedData from changing the list meanwhile.
                foreach (SocketChatClient client in m_aryClients.ToArray())
                {
                    try
                    {
                        client.Sock.Send(buffer, buffer.Length, SocketFlags.None);
                    }
                    catch
                    {
                        //sending error: the client is gone.
                        client.Sock.Close();
                        m_aryClients.Remove(client);
                    }
                }
            }
        }

        public void Dispose()
        {
            // Closing the listener ends the accept chain through the ObjectDisposedException
            // caught in OnConnectRequest; client sockets are closed but left in the list.
            this.listener.Close();
            lock (m_aryClients)
            {
                foreach (SocketChatClient client in m_aryClients) client.Sock.Close();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
