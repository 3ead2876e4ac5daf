using qualeTix;

namespace BranonorMovieLoader
{
    /// <summary>
    /// The movie loader's settings, kept as values of the media center key that the add-in reads.
    /// </summary>
    internal static class Config
    {
        internal const string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Branonor";

        /// <summary>
        /// The settings key, or a subkey of it.
        /// </summary>
        internal static string SubKey(string subkey)
        {
            return string.IsNullOrEmpty(subkey) ? Key : Key + "\\" + subkey;
        }

        /// <summary>
        /// Root folder of the loader's library.
        /// </summary>
        internal static string Root
        {
            get { return HKLM.ReadSZ(Key, "NiveusMovieLoaderRoot", string.Empty); }
        }

        /// <summary>
        /// Drive that discs are ripped from.
        /// </summary>
        internal static string RipDrive
        {
            set { HKLM.WriteSZ(Key, "NiveusMovieLoaderRipDrive", value); }
        }
    }
}
