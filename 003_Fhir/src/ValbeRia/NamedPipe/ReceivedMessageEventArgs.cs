/*
 * Wraps one received message string as event data passed to event handlers.
 */
using System;

namespace ValbeRia.NamedPipe
{
    public class ReceivedMessageEventArgs : EventArgs
    {
        public string Message {get;set;}
        public ReceivedMessageEventArgs(string message) => Message = message;
    }
}
