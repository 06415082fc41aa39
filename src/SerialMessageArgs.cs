using System;

namespace ZenvaTia
{
    /// <summary>
    /// Values are read-only after construction, so handlers cannot alter them.
    /// </summary>
    public class SerialMessageArgs : EventArgs
    {
        /// <summary>
        /// Parameter transfer class for the message received event 
        /// handler
        /// </summary>
        public SerialMessageArgs() { }
        /// <summary>
        /// Parameter transfer class for the message received event 
        /// handler
        /// </summary>
        /// <param name="msg">Received serial message</param>
        public SerialMessageArgs(string msg) { this.message = msg; }

        public SerialMessageArgs(string msg, ResponseType type) { this.message = msg; this.messageType = type; }

        ResponseType messageType;

        public ResponseType MsgType { get { return this.messageType; } }

        /// <summary>
        /// Starts empty, so the parameterless constructor gives an empty Msg, not null.
        /// </summary>
        string message = string.Empty;

        public string Msg { get { return this.message; } }
    }
}
