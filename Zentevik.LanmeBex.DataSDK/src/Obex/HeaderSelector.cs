using System;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    internal static class HeaderSelector
    {
        /// <summary>
        /// Matches the headers with the given id.
        /// </summary>
        public static Predicate<Header> Selector(byte header_id)
        {
            return delegate(Header hdr) { return hdr.HeaderId == header_id; };
        }
    }
}
