// Stand-in for Windows' WMI (System.Management), which Mono does not implement.
// Only what Form_Wave.ComReload calls: the Win32_SerialPort class, one instance
// per serial port of this machine, with its Name.
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var list = new List<ManagementObject>();
            // Any class other than Win32_SerialPort gives an empty collection in this stub, unlike
            // WMI, which queries that class; each Name here follows one fixed pattern, not the
            // driver's own port name.
            if (className == "Win32_SerialPort")
            {
                foreach (string port in SerialPort.GetPortNames())
                {
                    var mo = new ManagementObject();
                    mo.properties["Name"] = "Communications Port (" + port + ")";
                    list.Add(mo);
                }
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
