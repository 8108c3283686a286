// Stand-in for the Wi-Fi adapter, a device these machines lack: it answers the MAC address
// of the access point it is connected to from the setting CurrentAccessPointMAC.
using WELRINIX.Properties;

namespace Devices.Wifi
{
    public static class WifiAdapter
    {
        public static string GetCurrentAccessPointMAC()
        {
            return Settings.Default.CurrentAccessPointMAC;
        }
    }
}
