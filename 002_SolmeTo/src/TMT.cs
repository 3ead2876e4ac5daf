#region Using directives

using System.IO;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;


using ehiProxy;
using Microsoft.Win32;


#endregion

namespace SolmeTo
{
    internal static class TMT
    {
        /// <summary>
        /// Only the drive root and the file name are kept, for example "D:\VIDEO_TS\VTS_01_1.VOB"
        /// becomes "D:\\VTS_01_1.VOB". The root already ends in a backslash, so the separator is
        /// doubled.
        /// </summary>
        internal static void PlayMovie(string sourceurl)
        {
            // We have to remove the directory path to the movie content (VOB file) as Media Center will add it back on again
            string targetdir = sourceurl.Substring(0, Path.GetPathRoot(sourceurl).Length);
            string result = Path.GetFileName(sourceurl);
            result = targetdir + "\\" + result;
            AddInCommon.log.writeVerbose("TMT::PlayMovie - {0}", result);
            AddInHost.Current.MediaCenterEnvironment.PlayMedia(MediaType.Dvd, result, false);

        }
    
    }

}
