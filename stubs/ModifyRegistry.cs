// Stand-in for the outside registry helper Utility.ModifyRegistry, which cannot be had here: a
// small working replacement over Microsoft.Win32.Registry (which Mono keeps in a file), with only
// the members the project calls.
using Microsoft.Win32;

namespace Utility.ModifyRegistry
{
    public class ModifyRegistry
    {
        public RegistryKey BaseRegistryKey = Registry.LocalMachine;
        public string SubKey = "SOFTWARE";

        /// <summary>
        /// The value's text, or null when the key or the value is absent.
        /// </summary>
        public string Read(string name)
        {
            using (RegistryKey key = BaseRegistryKey.OpenSubKey(SubKey))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        /// <summary>
        /// Writes the value, creating the key when it is absent.
        /// </summary>
        public void Write(string name, object value)
        {
            using (RegistryKey key = BaseRegistryKey.CreateSubKey(SubKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
