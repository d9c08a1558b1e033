using System;
using System.Net.Sockets;

namespace ObleVan.RemoteEvents
{
    /// <summary>
    /// One client connection of the RemoteEventsServer.
    /// </summary>
    public class SocketChatClient
    {
        byte[] m_byBuff = new byte[8192];

        public Socket Sock { get; private set; }

        public SocketChatClient(Socket sock)
        {
            this.Sock = sock;
        }

        /// <summary>
        /// Waits for the next data from the client and hands it to the server's OnRecievedData.
        /// </summary>
        public void SetupRecieveCallback(RemoteEventsServer server)
        {
            try
            {
                this.Sock.BeginReceive(m_byBuff, 0, m_byBuff.Length, SocketFlags.None, new AsyncCallback(server.OnRecievedData), this);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// The bytes received; an empty array when the client has gone.
        /// </summary>
        public byte[] GetRecievedData(IAsyncResult ar)
        {
            int received = 0;
            try
            {
                received = this.Sock.EndReceive(ar);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
            byte[] data = new byte[received];
            Array.Copy(m_byBuff, data, received);
            return data;
        }
    }
}
