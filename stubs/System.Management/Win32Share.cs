// Stand-in for System.Management (WMI), which Mono does not implement: only the members that
// LibraryConfig calls. The Win32_Share instances live in the store file wmi-shares.txt in the
// current folder, a line a share: Name, Path, Access (account), Password, tab-separated.
// Delete, Create and SetShareInfo change the store and answer Win32_Share's return codes.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }

        internal string ClassName
        {
            get { return QueryString.Substring(QueryString.IndexOf(" from ", StringComparison.OrdinalIgnoreCase) + 6).Trim(); }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly SelectQuery m_query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            m_query = query;
        }

        public ManagementObjectCollection Get()
        {
            bool shares = string.Equals(m_query.ClassName, "Win32_Share", StringComparison.OrdinalIgnoreCase);
            return new ManagementObjectCollection(shares ? ManagementObject.Load() : new List<ManagementObject>());
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        internal const string StoreFile = "wmi-shares.txt";
        private static readonly string[] s_properties = { "Name", "Path", "Access", "Password" };
        private readonly string[] m_values;

        private ManagementObject(string[] values)
        {
            m_values = values;
        }

        public object this[string propertyName]
        {
            get { return m_values[Array.IndexOf(s_properties, propertyName)]; }
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            List<ManagementObject> shares = Load();
            int index = shares.FindIndex(share => share.m_values[0] == m_values[0]);
            switch (methodName)
            {
                case "Delete":
                    if (index < 0)
                        return 25u; // net name not found
                    shares.RemoveAt(index);
                    break;
                case "Create":
                    m_values[0] = Convert.ToString(args[1]);
                    m_values[1] = Convert.ToString(args[0]);
                    if (shares.Any(share => share.m_values[0] == m_values[0]))
                        return 22u; // duplicate share
                    if (!Directory.Exists(m_values[1]))
                        return 24u; // unknown device or directory
                    m_values[2] = Convert.ToString(args[6]);
                    m_values[3] = Convert.ToString(args[7]);
                    shares.Add(this);
                    break;
                case "SetShareInfo":
                    return index < 0 ? 25u : 0u;
                default:
                    throw new ArgumentException("Win32_Share has no method " + methodName);
            }
            File.WriteAllLines(StoreFile, shares.Select(share => string.Join("\t", share.m_values)));
            return 0u;
        }

        internal static List<ManagementObject> Load()
        {
            if (!File.Exists(StoreFile))
                return new List<ManagementObject>();
            return File.ReadAllLines(StoreFile).Where(line => line.Length > 0)
                .Select(line => new ManagementObject(line.Split('\t').Concat(new string[s_properties.Length]).Take(s_properties.Length).ToArray()))
                .ToList();
        }
    }
}
