/*
 * Orders logbook items newest first by Time and, for equal times, by Text in descending
 * culture-sensitive order. Items equal on both compare as 0.
 */
using System;
using System.Collections.Generic;

namespace Obveza.Utility.DotNet
{
    public class XmlFifoLogBookLogItemComparer : IComparer<XmlFifoLogBookLogItem>
    {
        public int Compare(XmlFifoLogBookLogItem x, XmlFifoLogBookLogItem y)
        {
            int ret = y.Time.CompareTo(x.Time);
            
            if(ret != 0)
                return ret;
            
            return y.Text.CompareTo(x.Text) ;
        }
    }
   
}
