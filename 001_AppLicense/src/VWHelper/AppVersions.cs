namespace VWHelper
{
    public static class AppVersions
    {
        /// <summary>
        /// The product's version: that of the licence assembly.
        /// </summary>
        public static string getVersion(string appProductName)
        {
            // Formatted as four dot-separated numbers, for example 1.2.0.0.
            return typeof(AppVersions).Assembly.GetName().Version.ToString();
        }
    }
}
