/*
 * Orders movies by title, ignoring a leading article and letter case. StrCmpLogicalW from Shlwapi
 * compares runs of digits as numbers, so "Part 2" sorts before "Part 10".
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
    internal class MovieTitleComparer : System.Collections.IComparer
    {

        [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(String st1, String st2);

        public int Compare(Object x, Object y)
        {
            string s = StringUtilities.StripPrefixes(((Movie)x).Title);
            string t = StringUtilities.StripPrefixes(((Movie)y).Title);

            return StrCmpLogicalW(s.ToLower(),t.ToLower());
        }

    }
}
