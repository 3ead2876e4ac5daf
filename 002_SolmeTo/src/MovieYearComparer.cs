/*
 * Orders movies by release year, newest first.
 */
#region Using directives

using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;


#endregion

namespace SolmeTo
{
    internal class MovieYearComparer : System.Collections.IComparer
    {
        [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(String st1, String st2);

        public int Compare(Object x, Object y)
        {
            int year1 = String.IsNullOrEmpty(((Movie)x).Year) ? 0 : int.Parse(((Movie)x).Year);
            int year2 = String.IsNullOrEmpty(((Movie)y).Year) ? 0 : int.Parse(((Movie)y).Year);
            // year2 - year1 reverses the order: x = 2001 and y = 1999 give sign(-2) = -1, so 2001
            // comes first. A missing year counts as 0 and sorts last; any other Year must be an
            // integer string, or int.Parse throws.
            return Math.Sign(year2 - year1);
        }
    }
}
