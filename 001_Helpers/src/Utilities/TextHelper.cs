using System;
using BranonorMovieLoader;
using qualeTix;

namespace Utilities.Text
{
    internal static class TextHelper
    {
        /// <summary>
        /// Write a string setting.
        /// </summary>
        /// <param name="name">Value name.</param>
        /// <param name="subkey">Subkey of the settings key ("" for the key itself).</param>
        internal static void WriteSZ(string name, string subkey, string value)
        {
            HKLM.WriteSZ(Config.SubKey(subkey), name, value);
        }

        /// <summary>
        /// Write a multi-string setting.
        /// </summary>
        /// <returns>True when the value was written.</returns>
        internal static bool WriteMultiSZ(string name, string subkey, string[] values)
        {
            try
            {
                HKLM.WriteMultiSZ(Config.SubKey(subkey), name, values);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
