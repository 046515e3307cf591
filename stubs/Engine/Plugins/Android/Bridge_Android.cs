// Stands in for the bridge to the device's Java side: this machine's MAC address, no push id, and the rooting check on the usual Android su paths.
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;

public class Bridge_Android
{
	const string NoMacAddress = "02:00:00:00:00:00";

	static readonly string[] suPaths =
	{
		"/system/bin/su", "/system/xbin/su", "/sbin/su", "/system/su", "/system/bin/.ext/.su",
		"/data/local/xbin/su", "/data/local/bin/su", "/data/local/su"
	};

	static Bridge_Android instance;

	public static Bridge_Android Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Bridge_Android();
			}
			return instance;
		}
	}

	public bool IsRooting;

	public void InitAnroid()
	{
	}

	public string GetMacAdress()
	{
		try
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				{
					continue;
				}
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				if (mac.Length == 6)
				{
					return string.Join(":", System.Array.ConvertAll(mac, b => b.ToString("x2")));
				}
			}
		}
		catch (NetworkInformationException)
		{
		}
		return NoMacAddress;
	}

	public string GetGCMRegId()
	{
		return string.Empty;
	}

	public int CheckRooting()
	{
		foreach (string path in suPaths)
		{
			if (File.Exists(path))
			{
				IsRooting = true;
			}
		}
		if (IsRooting)
		{
			Debug.Log("Bridge_Android: rooted device");
			return 1;
		}
		return 0;
	}
}
