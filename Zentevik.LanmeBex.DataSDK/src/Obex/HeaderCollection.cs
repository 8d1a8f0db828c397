using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The headers of a packet in their wire order.
    /// </summary>
    internal class HeaderCollection : List<Header>
    {
        public IEnumerable<Header> Select(Predicate<Header> predicate)
        {
            foreach (Header hdr in this)
            {
                if (predicate(hdr))
                {
                    yield return hdr;
                }
            }
        }
    }
}
