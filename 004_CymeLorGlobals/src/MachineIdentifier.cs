/*
 * Builds a machine fingerprint from the MAC address, the first IPv4 address found, the machine
 * name and the user domain name. It joins the non-empty values with a StringTable separator,
 * hashes the result with SHA-256 and returns it as Base64. GetMacAddress swallows its own errors
 * and returns an empty string. GetIpAddress falls back from interfaces to DNS and then to a fixed
 * StringTable text, and wraps its failures in a CymeLorException. GenerateMachineId wraps any
 * failure, including those, in a plain Exception. The inputs are hashed in a fixed order, so
 * reordering them or changing the separator changes every id produced.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Management;
using Platform;

namespace CymeLor.Globals;

public static class MachineIdentifier
{
    public static string GenerateMachineId()
    {
        var identifiers = new List<string>();

        try
        {
            // MAC Adresini Al
            var macAddress = GetMacAddress();
            // An empty MAC is skipped here. The Where filter below also drops any empty value, so
            // a machine without a MAC simply hashes fewer parts.
            if (!string.IsNullOrEmpty(macAddress))
            {
                identifiers.Add(macAddress);
            }

            // IP Adresini Al
            identifiers.Add(GetIpAddress());

            // Bilgisayar adı
            identifiers.Add(Environment.MachineName);

            // Domain adı
            identifiers.Add(Environment.UserDomainName);

            // İstekten geçirilen birleşik bir Machine ID oluştur
            var rawId = string.Join(StringTable.GetText1(), identifiers.Where(x => !string.IsNullOrEmpty(x)));
            // SHA-256 yields 32 bytes, so the Base64 id is always 44 characters long whatever the
            // input length.
            using var sha256 = SHA256.Create();
            byte[] bytes = Encoding.UTF8.GetBytes(rawId);
            // Base64 formatına dönüştür
            return Convert.ToBase64String(sha256.ComputeHash(bytes));
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable.GetText2(), ex);
        }
    }

    // MAC Adresini Al
    private static string GetMacAddress()
    {
        try
        {
            if (OperatingSystem.IsWindows())
            {
                using var searcher = new ManagementObjectSearcher(StringTable.GetText3());
                // Only the first returned object is read; if the query returns no objects, the
                // loop ends and the method falls through to the empty result.
                foreach (ManagementObject mo in searcher.Get().Cast<ManagementObject>())
                {
                    return mo[StringTable.GetText4()]?.ToString() ?? string.Empty;
                }
            }
            else if (OperatingSystem.IsLinux() && File.Exists(StringTable.GetText5()))
            {
                // The file content is trimmed so that a trailing newline does not change the hash.
                return File.ReadAllText(StringTable.GetText5()).Trim();
            }
        }
        catch
        {
            /* ignored */
        }

        return string.Empty;
    }

    // IP Adresini Al
    private static string GetIpAddress()
    {
        try
        {
            // Ağ arayüzlerini elde et
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Eğer arayüz çalışıyorsa ve Wi-Fi, Ethernet olarak kabul ediliyorsa
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                // Only interfaces that are up and of Wi-Fi, Ethernet or Gigabit Ethernet type
                // count. The first IPv4 unicast address of the first such interface in enumeration
                // order is returned, so adding an adapter can change the id.
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211 &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.GigabitEthernet)
                    continue;
                // IP adresini al
                foreach (var ip in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        return ip.Address.ToString(); // IPv4 adresi
                    }
                }
            }

            // Eğer IP adresi alınamadıysa, varsayılan olarak localhost'tan alabiliriz
            var ipAddress =
                Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(ip =>
                    ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            if (ipAddress != null)
            {
                return ipAddress.ToString(); // Localhost'tan IP adresi
            }

            // Eğer IP bulunamadıysa, localhost adresini döndür
            return StringTable.GetText6();
        }
        catch (Exception ex)
        {
            // The inner exception is attached when there is one, otherwise the caught exception
            // itself.
            throw new CymeLorException(StringTable.GetText7(), StringTable.GetText8(),
                CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex.InnerException ?? ex);
        }
    }
}
