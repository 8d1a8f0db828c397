/*
 * Defines an exception with a message and an optional inner exception, plus a subtype that only
 * forwards both constructors to it.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    class ObexException : Exception
    {
        public ObexException(string msg) : base(msg) { }
        public ObexException(string msg, Exception ex) : base(msg, ex) { }
    }

    /// <summary>
    /// Because this derives from ObexException, a catch block for ObexException also catches it.
    /// </summary>
    class ObexSerializationException : ObexException
    {
        public ObexSerializationException(string msg) : base(msg) { }
        public ObexSerializationException(string msg, Exception ex) : base(msg, ex) { }
    }
}
