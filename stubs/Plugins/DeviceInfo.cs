// Stand-in for the native device-info plug-in (DeviceInfo): the device id is derived from this
// machine's id, so it is the same on every run on one machine; the bundle id is a plain one.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DeviceInfo
{
	/// <summary>
	/// 40 hex digits, like a device UDID.
	/// </summary>
	public static string GetDeviceUDID()
	{
		return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes("udid:" + MachineKey()))).ToLowerInvariant();
	}

	public static string GetBundleIdentifier()
	{
		return "com.example.game";
	}

	/// <summary>
	/// The systemd/D-Bus machine id where there is one, else the host name.
	/// </summary>
	internal static string MachineKey()
	{
		foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
		{
			if (File.Exists(path))
			{
				string id = File.ReadAllText(path).Trim();
				if (id.Length > 0)
					return id;
			}
		}
		return Environment.MachineName;
	}
}
