/*
 * Holds a fixed table of product names, licence-server query prefixes and message texts keyed by
 * integer id. Lookups go through p3PmljJicK, which first calls Bootstrap.Warmup, which calls Load.
 * The table is therefore filled on first use and reused afterwards.
 */
using System.Collections.Generic;

namespace Internal
{
    /// <summary>
    /// The licence part's string table.
    /// </summary>
    public static class ResourceTable
    {
        private static Dictionary<int, string> strings;

        public static object p3PmljJicK(int id)
        {
            global::Scheduling.Bootstrap.Warmup();
            // An id missing from the table throws KeyNotFoundException. The return type is object,
            // so callers cast the result to string.
            return strings[id];
        }

        internal static void Load()
        {
            // Every call after the first returns here, so each later lookup reuses the same
            // dictionary instead of rebuilding it.
            if (strings != null)
            {
                return;
            }
            strings = new Dictionary<int, string>
            {
                { 740, "RvtFBX_Checker-Revit_2019" },
                { 8326, "RvtFBX_Checker_for_Revit_2019" },
                { 10462, "Contoso_Plugins" },
                { 1734, "http://vendor.example/license/verify?val_appproduct_name=" },
                { 4634, "http://vendor.example/license/activate?val_appproduct_name=" },
                { 1926, "&val_device_id=" },
                { 4894, "invalid_license_key" },
                { 4940, "The license key is not valid." },
                { 5020, "license_key_in_use" },
                { 5058, "The license key is already in use on another device." },
                { 2944, "Contoso license activation failed." },
                { 3100, "Contoso License Activation " },
                { 5168, "Do you want to continue?" },
            };
        }
    }
}

namespace Scheduling
{
    public static class Bootstrap
    {
        /// <summary>
        /// Makes the string table ready, once.
        /// </summary>
        public static void Warmup()
        {
            global::Internal.ResourceTable.Load();
        }
    }
}
