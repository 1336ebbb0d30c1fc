using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace VMCommon
{
    public static class VMDeviceId
    {
        private const string Separator = "DEVICE_KEY_PLACEHOLDER";

        /// <summary>
        /// This machine's identity: the first running network interface's MAC address, the machine name
        /// and the user name, joined by the separator and encrypted with it.
        /// </summary>
        public static string getDeviceId(string keyName)
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            string mac = nic == null ? "" : nic.GetPhysicalAddress().ToString();
            return VMStringCipher.Encrypt(mac + Separator + Environment.MachineName + Separator + Environment.UserName, Separator);
        }
    }
}
