// Stand-in for the device platform's Wi-Fi: the networks in range are read at each scan from the
// file named by TIZEN_WIFI_NETWORKS, one "ESSID;BSSID;SECURITY;PASSPHRASE" a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Tizen.Network.WiFi;

public enum WiFiSecurityType
{
    None,
    Wep,
    WpaPsk,
    Wpa2Psk,
}

/// <summary>The Wi-Fi device; its tasks are complete when returned.</summary>
public static class WiFiManager
{
    private static List<WiFiAP> found = new List<WiFiAP>();
    private static List<WiFiAP> foundSpecific = new List<WiFiAP>();

    /// <summary>
    /// Starts true here, whatever the host's Wi-Fi is doing; the real WiFiManager reports the
    /// device's own state.
    /// </summary>
    public static bool IsActive { get; private set; } = true;

    public static Task ActivateAsync() => Task.FromResult(IsActive = true);

    public static Task DeactivateAsync() => Task.FromResult(IsActive = false);

    /// <summary>
    /// The scan is finished before the task is returned and only rereads the file, whereas on a
    /// device the task completes when the radio scan ends.
    /// </summary>
    public static Task ScanAsync() => Task.FromResult(found = Scan(null));

    public static IEnumerable<WiFiAP> GetFoundAPs() => found;

    public static Task ScanSpecificAPAsync(string essid) => Task.FromResult(foundSpecific = Scan(essid));

    public static IEnumerable<WiFiAP> GetFoundSpecificAPs() => foundSpecific;

    private static List<WiFiAP> Scan(string essid)
    {
        string file = Environment.GetEnvironmentVariable("TIZEN_WIFI_NETWORKS");
        return (IsActive && File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            .Where(line => line.Trim().Length > 0).Select(line => line.Split(';'))
            .Where(f => essid == null || f[0] == essid)
            .Select(f => new WiFiAP(f[0], f[1], Enum.Parse<WiFiSecurityType>(f[2], true), f.Length > 3 ? f[3] : "")).ToList();
    }
}

public class WiFiNetwork
{
    public string Essid { get; internal set; }

    public string Bssid { get; internal set; }
}

public class WiFiSecurity
{
    internal string Passphrase = "";

    public WiFiSecurityType SecurityType { get; set; }

    public void SetPassphrase(string passphrase) => Passphrase = passphrase;
}

public class WiFiAP
{
    private readonly WiFiSecurityType security;
    private readonly string passphrase;

    internal WiFiAP(string essid, string bssid, WiFiSecurityType security, string passphrase)
    {
        NetworkInformation = new WiFiNetwork { Essid = essid, Bssid = bssid };
        SecurityInformation = new WiFiSecurity { SecurityType = security };
        this.security = security;
        this.passphrase = passphrase;
    }

    public WiFiNetwork NetworkInformation { get; }

    public WiFiSecurity SecurityInformation { get; }

    /// <summary>
    /// A completed Task&lt;bool&gt;: true with the network's security type and, if secured, its
    /// passphrase; else faulted with <see cref="InvalidOperationException"/>.
    /// </summary>
    public Task ConnectAsync()
    {
        bool ok = SecurityInformation.SecurityType == security
            && (security == WiFiSecurityType.None || SecurityInformation.Passphrase == passphrase);
        var failure = new InvalidOperationException("Cannot connect to " + NetworkInformation.Essid);
        return ok ? Task.FromResult(true) : Task.FromException<bool>(failure);
    }
}
