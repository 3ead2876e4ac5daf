using BranonorMovieLoader;
using qualeTix;

namespace Utilities.Conversion
{
    internal static class GeneralHelper
    {
        /// <summary>
        /// Write a DWORD setting.
        /// </summary>
        /// <param name="name">Value name.</param>
        /// <param name="subkey">Subkey of the settings key ("" for the key itself).</param>
        internal static void WriteDWORD(string name, string subkey, int value)
        {
            HKLM.WriteDWORD(Config.SubKey(subkey), name, value);
        }
    }
}
