/*
 * Defines the XML shape of one chapter entry, plus a helper that removes a leading English article
 * from a title so titles sort by their first real word. XmlSerializer reads and writes Chapter as
 * a chapter element with chapterNum and chapterTitle children, both kept as text.
 */
#region Using directives

using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.Xml;

using ehiProxy;
using Microsoft.Win32;


#endregion

namespace SolmeTo
{
    [System.Xml.Serialization.XmlRoot("chapter")]
    public class Chapter
    {
        string m_chapternum = "";

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("chapterNum")]
        public string ChapterNum
        {
            get
            {
                return this.m_chapternum;
            }
            set
            {
                this.m_chapternum = value;
            }
        }

        string m_chaptertitle = "";

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("chapterTitle")]
        public string ChapterTitle
        {
            get
            {
                return this.m_chaptertitle;
            }
            set
            {
                this.m_chaptertitle = value;
            }
        }

    }

    internal static class StringUtilities
    {
        /// <summary>
        /// Matching is done on a trimmed, lower-cased copy, so case does not matter, but the
        /// removal is done on the trimmed original so its casing stays. For example, "  The Matrix"
        /// gives "Matrix". Only the first matching prefix is removed, and a name with no prefix
        /// comes back untrimmed.
        /// </summary>
        internal static string StripPrefixes(string displayname)
        {
            string[] removablePrefixes = new string[] { "the ", "a ", "an " };
            string name = displayname.ToLower();
            // Leading and trailing spaces are trimmed before a prefix is matched.
            name = name.Trim();

            foreach (string prefix in removablePrefixes)
            {
                // See if this prefix is in the title
                if (name.StartsWith(prefix))
                {
                    displayname = displayname.Trim().Remove(0, prefix.Length);
                    return displayname;
                }
            }
            return displayname;
        }
    }

}
