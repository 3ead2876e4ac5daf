/*
 * Holds the add-in's settings. The static constructor reads them once from the current user's
 * registry, and read-only properties hand them out, so later registry edits show only after a
 * restart. The movie folders are stored as the names of three registry values rather than as
 * paths, and the browse page reads each value on every refresh.
 */
using System;
using System.Runtime;
using System.ServiceProcess;
using System.IO;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Microsoft.MediaCenter.Hosting;
using System.Windows.Forms;
using BranonorMovieLoader;

namespace SolmeTo
{
    static class Settings
    {
        private static String _rootKey = null;
        private static Int32 _movie_search_depth = 0;
        private static String _movie_info_cache = null;
        private static String[] _mediaPath = null;

        static Settings()
        {
            _rootKey = "SOFTWARE\\Nine Lives\\Nebula\\MovieLibrary";
            // Defaults to 3: the folder search then looks up to three levels below each movie
            // folder, and a value of 0 or less finds nothing.
            _movie_search_depth = HKCU.ReadDWORD(_rootKey, "FolderSearchDepth", 3);
            // Falls back to the CoolPlayer folder in the user's application data.
            _movie_info_cache = HKCU.ReadSZ(_rootKey, "MovieInfoCache", System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CoolPlayer"));
            _mediaPath = new String[3];
            _mediaPath[0] = "MoviesPath";
            _mediaPath[1] = "MoviesPath1";
            _mediaPath[2] = "MoviesPath2";
        }

        /// <summary>
        /// The current user's key that holds the settings.
        /// </summary>
        internal static String RootKey
        {
            get
            {
                return (_rootKey);
            }
        }

        internal static Int32 FolderSearchDepth
        {
            get
            {
                return (_movie_search_depth);
            }
        }

        internal static String MovieInfoCache
        {
            get
            {
                return (_movie_info_cache);
            }
        }

        /// <summary>
        /// Returns the same array on every call, so a change made by one caller would be seen by
        /// every other reader.
        /// </summary>
        internal static String[] MovieFolders
        {
            get
            {
                return (_mediaPath);
            }
        }

        internal static String[] MovieSearchTypes
        {
            get
            {
                return (Movie.searchLocations);
            }
        }
    }
}
