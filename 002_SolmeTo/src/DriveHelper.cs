/*
 * Answers whether a drive belongs to a Media Center changer, and reads single values from the
 * registry. HKLM and HKCU follow one pattern: open the subkey for reading, fetch the value with
 * the caller's default, close the key, then cast the result. A missing key or missing value yields
 * the default, so a caller only sees an exception when the stored value has a different type from
 * the one the method casts to.
 */
#region Using directives

using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;


using ehiProxy;
using Microsoft.Win32;


#endregion

namespace SolmeTo
{
    internal static class DriveHelper
    {
        /// <summary>
        /// True when the drive is the DVD drive of one of the host's changers.
        /// </summary>
        internal static bool IsInChanger(string drive)
        {
            // Compares each changer's DVD drive root with the given drive, ignoring case, so "E:\"
            // and "e:\" match. The drive must be in root form such as E:\, which is how DvdMovie
            // passes it.
            return Microsoft.MediaCenter.Hosting.AddInHost.Current.MediaCenterEnvironment.MediaChangers.Exists(
                changer => string.Equals(changer.DvdDrive.RootDirectory.Name, drive, StringComparison.OrdinalIgnoreCase));
        }
    }

    internal static class HKLM
    {
        internal static string ReadSZ(string path, string name, string defaultvalue)
        {
            string result = defaultvalue;

            // OpenSubKey opens the key read-only and returns null when it is absent, which leaves
            // the default in place.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            if (key != null)
            {
                object value = key.GetValue(name, defaultvalue);
                key.Close();
                // A DBNull result is ignored so the default survives; any other value is cast to
                // string and throws if the registry holds another type.
                if (value != System.DBNull.Value)
                    result = (string)value;
            }
            return result;
        }

        internal static string[] ReadMultiSZ(string path, string name, string[] defaultvalue)
        {
            string[] result = defaultvalue;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            if (key != null)
            {
                // A REG_MULTI_SZ value comes back as a string array, the only type the cast below
                // accepts.
                object value = key.GetValue(name, defaultvalue);
                key.Close();
                if (value != System.DBNull.Value)
                    result = (string[])value;
            }
            return result;
        }
    }

    internal static class HKCU
    {
        internal static string ReadSZ(string path, string name, string defaultvalue)
        {
            string result = defaultvalue;

            RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
            if (key != null)
            {
                object value = key.GetValue(name, defaultvalue);
                key.Close();
                if (value != System.DBNull.Value)
                    result = (string)value;
            }
            return result;
        }

        internal static string[] ReadMultiSZ(string path, string name, string[] defaultvalue)
        {
            string[] result = defaultvalue;

            RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
            if (key != null)
            {
                object value = key.GetValue(name, defaultvalue);
                key.Close();
                if (value != System.DBNull.Value)
                    result = (string[])value;
            }
            return result;
        }

        internal static int ReadDWORD(string path, string name, int defaultvalue)
        {
            int result = defaultvalue;

            RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
            if (key != null)
            {
                // A REG_DWORD value comes back as an int; Log.Initialise uses this call to read
                // LogLevel with 0 as the default.
                object value = key.GetValue(name, defaultvalue);
                key.Close();
                if (value != System.DBNull.Value)
                    result = (int)value;
            }
            return result;
        }
    }


}
