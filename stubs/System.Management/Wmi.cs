// Stand-in for WMI (the framework's System.Management), used when the build is not on Windows, where Mono's own
// throws NotImplementedException. It answers the query the program makes, Win32_OperatingSystem (Caption, CSDVersion),
// from the stand-ins' host description (env SSDSCOPE_HOST, default host.txt beside this assembly; keys `os` and `csd`).
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            // The scope argument is ignored in this stub, unlike the framework, which connects to
            // that WMI namespace.
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            int from = query.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
            string className = from < 0 ? "" : query.Substring(from + 6).Trim().Split(' ')[0];
            // Any class other than Win32_OperatingSystem gives an empty collection in this stub,
            // where real WMI returns that class's instances.
            if (className.Equals("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                ManagementObject os = new ManagementObject();
                foreach (string line in File.ReadAllLines(HostFile()))
                {
                    string[] kv = line.Trim().Split(new[] { ' ' }, 2);
                    if (kv[0] == "drive" || kv[0] == "volume")
                        break;
                    if (kv[0] == "os")
                        os.Properties["Caption"] = kv.Length > 1 ? kv[1].Trim() : "";
                    else if (kv[0] == "csd")
                        os.Properties["CSDVersion"] = kv.Length > 1 ? kv[1].Trim() : "";
                }
                found.Add(os);
            }
            return new ManagementObjectCollection(found);
        }

        private static string HostFile()
        {
            string path = Environment.GetEnvironmentVariable("SSDSCOPE_HOST");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(ManagementObjectSearcher).Assembly.Location), "host.txt");
            return path;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> found)
        {
            objects = found;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get
            {
                object value;
                // An unknown property gives null in this stub, unlike the framework, which throws
                // ManagementException.
                return Properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }
}
