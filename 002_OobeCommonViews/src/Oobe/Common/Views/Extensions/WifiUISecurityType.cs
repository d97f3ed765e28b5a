using System;
using Tizen.Network.WiFi;

namespace Oobe.Common.Views.Extensions
{
    /// <summary>
    /// The security types a user can choose for a network added by its name.
    /// </summary>
    public enum WifiUISecurityType
    {
        None,
        WEP,
        WPAPSK,
        WPA2PSK,
        WPA2Mixed,
    }

    public static class WifiUISecurityTypeExtensions
    {
        /// <summary>
        /// The Wi-Fi translation key of the type's name; an unknown value gives its own name.
        /// </summary>
        public static string GetUIName(this WifiUISecurityType type)
        {
            switch (type)
            {
                case WifiUISecurityType.None:
                    return "WIFI_SECURITY_NONE";
                case WifiUISecurityType.WEP:
                    return "WIFI_SECURITY_WEP";
                case WifiUISecurityType.WPAPSK:
                    return "WIFI_SECURITY_WPA_PSK";
                case WifiUISecurityType.WPA2PSK:
                    return "WIFI_SECURITY_WPA2_PSK";
                case WifiUISecurityType.WPA2Mixed:
                    return "WIFI_SECURITY_WPA2_MIXED";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// The security type to set on an access point; a WPA/WPA2 mixed network is joined with
        /// WPA2.
        /// </summary>
        public static WiFiSecurityType GetApSecurityType(this WifiUISecurityType type)
        {
            switch (type)
            {
                case WifiUISecurityType.None:
                    return WiFiSecurityType.None;
                case WifiUISecurityType.WEP:
                    return WiFiSecurityType.Wep;
                case WifiUISecurityType.WPAPSK:
                    return WiFiSecurityType.WpaPsk;
                case WifiUISecurityType.WPA2PSK:
                case WifiUISecurityType.WPA2Mixed:
                    return WiFiSecurityType.Wpa2Psk;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "Unknown security type");
            }
        }
    }
}
