// Stand-in for the Registry library that the program keeps its settings with. It hands on to
// Microsoft.Win32.Registry, which Mono keeps in files under the user's home.
using Microsoft.Win32;

namespace Registry
{
    public class Registry
    {
        RegistryKey root = Microsoft.Win32.Registry.CurrentUser;

        // The hive numbers are the native ones: 0x80000001 (2147483649) is the current user's.
        public void RootKey(uint hive)
        {
            root = RegistryKey.OpenBaseKey((RegistryHive)(int)hive, RegistryView.Default);
        }

        // The stored value, or null where the key or the value is missing.
        public object GetValue(string subKey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public void SetStringValue(string subKey, string name, string value)
        {
            using (RegistryKey key = root.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }

        public void CreateSubKey(string parentKey, string subKey)
        {
            root.CreateSubKey(parentKey == "" ? subKey : parentKey + "\\" + subKey).Close();
        }
    }
}
