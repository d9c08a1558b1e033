using System;

namespace ObleVan.RemoteEvents {
    public delegate void RemoteEventCall(RemoteEvent x);

    /// <summary>
    /// An event between the main window and its clients. A client sends Crypt.Encrypt("&lt;EventType&gt;.&lt;data&gt;");
    /// the server sends events serialized with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class RemoteEvent {
        public enum EventTypes {
            Message,
            Shortcut
        }

        /// <summary>
        /// Data must itself be serializable, or BinaryFormatter cannot send the event.
        /// </summary>
        public EventTypes EventType;
        public object Data;
    }
}
