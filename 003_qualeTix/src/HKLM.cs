/*
 * Reads and writes values under HKEY_LOCAL_MACHINE, opening the root and the named subkey afresh
 * for every call and closing both when done. Reads fall back to the caller's default when the
 * subkey or value is missing, while writes create the subkey path as needed and need rights to
 * change HKLM.
 */
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32;

namespace qualeTix
{
    /// <summary>
    /// HKLM helper class.
    /// </summary>
    internal static class HKLM
    {
        /// <summary>
        /// Read an SZ key from HKLM.
        /// </summary>
        /// <param name="path">Subkey to open.</param>
        /// <param name="name">Value to retrive.</param>
        /// <param name="defaultvalue">Defauly value if does not exist.</param>
        /// <returns>
        /// Value of key if present, default otherwise.
        /// </returns>
        internal static string ReadSZ(string path, string name, string defaultvalue)
        {
            string value;
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                using (RegistryKey key = hklm.OpenSubKey(path))
                {
                    // If the key exists but the value is stored as another kind, such as a DWORD,
                    // the cast to string throws instead of returning the default.
                    value = key == null ? defaultvalue : (string)key.GetValue(name, defaultvalue);
                }
            }
            return value;
        }

        /// <summary>
        /// Like ReadSZ but for a multi-string value returned as a string array; a stored value of
        /// another kind makes the cast throw.
        /// </summary>
        internal static string[] ReadMultiSZ(string path, string name, string[] defaultvalue)
        {
            string[] value;
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                using (RegistryKey key = hklm.OpenSubKey(path))
                {
                    value = key == null ? defaultvalue : (string[])key.GetValue(name, defaultvalue);
                }
            }
            return value;
        }

        /// <summary>
        /// Check if a subkey exists in HKLM.
        /// </summary>
        /// <param name="path">Path to subkey.</param>
        /// <returns></returns>
        internal static bool KeyExists(string path)
        {
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                using (RegistryKey key = hklm.OpenSubKey(path))
                {
                    // True only when the subkey could be opened for reading; the key is closed
                    // again straight away.
                    return key != null;
                }
            }
        }

        /// <summary>
        /// Check if HKLM key has value specfied.
        /// </summary>
        /// <param name="path">Path to key.</param>
        /// <param name="name">Value name.</param>
        /// <returns></returns>
        internal static bool ValueExists(string path, string name)
        {
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                using (RegistryKey key = hklm.OpenSubKey(path))
                {
                    // A missing key and a missing value both give false; an empty string value
                    // still counts as present, since only null is tested.
                    return key == null ? false : key.GetValue(name) != null;
                }
            }
        }

        internal static void WriteDWORD(string path, string name, int value)
        {
            Write(path, name, value, RegistryValueKind.DWord);
        }

        internal static void WriteSZ(string path, string name, string value)
        {
            Write(path, name, value, RegistryValueKind.String);
        }

        internal static void WriteMultiSZ(string path, string name, string[] value)
        {
            Write(path, name, value, RegistryValueKind.MultiString);
        }

        /// <summary>
        /// CreateSubKey opens the key for writing, creating it and any missing parents first, so
        /// callers need not check KeyExists; an existing value of the same name is replaced, even
        /// if it had another kind.
        /// </summary>
        private static void Write(string path, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                using (RegistryKey key = hklm.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    key.SetValue(name, value, kind);
                }
            }
        }
    }
}
