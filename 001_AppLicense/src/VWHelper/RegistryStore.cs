using Microsoft.Win32;

namespace VWHelper
{
    /// <summary>
    /// Licence records in the user's registry, under HKEY_CURRENT_USER\Software\Contoso\&lt;name&gt;.
    /// </summary>
    public class RegistryStore
    {
        private const string Root = @"Software\Contoso\";

        /// <summary>
        /// The trial record kept under the product's registry name, or null.
        /// </summary>
        public string sVvjbJ4hB(string path)
        {
            return Read(path, "Trial");
        }

        public void VTLqHKVy2(string path, string value)
        {
            Write(path, "Trial", value);
        }

        /// <summary>
        /// The activated licence entry kept under the application-product name, or null.
        /// </summary>
        public string cyhVIHQEm(string appProductName)
        {
            return Read(appProductName, "License");
        }

        public bool GjXRfVoE4(string entry, string appProductName)
        {
            Write(appProductName, "License", entry);
            return cyhVIHQEm(appProductName) == entry;
        }

        private static string Read(string name, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Root + name))
            {
                return key == null ? null : key.GetValue(valueName) as string;
            }
        }

        private static void Write(string name, string valueName, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root + name))
            {
                key.SetValue(valueName, value);
            }
        }
    }
}
