// Stand-in for WMI's System.Management, for which Mono only throws NotImplementedException: it
// answers "SELECT props FROM Class" from the tab-separated file <Class>.tsv in the folder that
// the environment variable WMI_DATA names (first line: the property names; then one object a line).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Every value here is the string read from the data file, or null, where WMI gives typed
        /// values. A property the query didn't select throws KeyNotFoundException, where WMI throws
        /// ManagementException.
        /// </summary>
        public object this[string propertyName] => Properties[propertyName];
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(m_objects.GetEnumerator());
        }

        public class ManagementObjectEnumerator : IDisposable
        {
            private List<ManagementObject>.Enumerator m_inner;

            internal ManagementObjectEnumerator(List<ManagementObject>.Enumerator inner)
            {
                m_inner = inner;
            }

            public ManagementBaseObject Current => m_inner.Current;

            public bool MoveNext()
            {
                return m_inner.MoveNext();
            }

            public void Dispose()
            {
            }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string m_query;

        public ManagementObjectSearcher(string queryString)
        {
            m_query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Only a bare SELECT…FROM is accepted. A WHERE clause or an unknown property gives
            // ArgumentException, where WMI throws ManagementException.
            Match match = Regex.Match(m_query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new ArgumentException("Invalid query: " + m_query);
            }
            string file = Path.Combine(Environment.GetEnvironmentVariable("WMI_DATA") ?? "", match.Groups[2].Value + ".tsv");
            string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
            string[] names = lines[0].Split('\t');
            string[] wanted = match.Groups[1].Value.Split(',').Select(p => p.Trim()).ToArray();
            var objects = new List<ManagementObject>();
            foreach (string line in lines.Skip(1))
            {
                string[] values = line.Split('\t');
                var obj = new ManagementObject();
                foreach (string name in wanted)
                {
                    int i = Array.FindIndex(names, n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (i < 0)
                    {
                        throw new ArgumentException("Invalid query: " + m_query);
                    }
                    obj.Properties[name] = i < values.Length ? values[i] : null;
                }
                objects.Add(obj);
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }
}
