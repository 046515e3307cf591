/*
 * Builds one comma-separated line describing the device, its graphics hardware and its operating
 * system from Unity's SystemInfo, which callers can use as text such as a log entry.
 */
using UnityEngine;

public class DSSystemInfo {

	public DSSystemInfo()
	{}
	
	/// <summary>
	/// Static and stateless, so each call reads the current SystemInfo values; the instance
	/// constructor adds nothing.
	/// </summary>
	public static string Get()
	{
		string retStr = string.Empty;
		
		retStr += "deviceModel=" + SystemInfo.deviceModel;
		retStr += ", deviceName=" + SystemInfo.deviceName;
		retStr += ", deviceType=" + SystemInfo.deviceType;
		retStr += ", graphicsDeviceID" + SystemInfo.graphicsDeviceID;
		retStr += ", graphicsDeviceName" + SystemInfo.graphicsDeviceName;
		retStr += ", graphicsDeviceVendor" + SystemInfo.graphicsDeviceVendor;
		retStr += ", graphicsDeviceVendorID" + SystemInfo.graphicsDeviceVendorID;
		retStr += ", graphicsDeviceVersion" + SystemInfo.graphicsDeviceVersion;
		retStr += ", graphicsMemorySize" + SystemInfo.graphicsMemorySize;
		retStr += ", graphicsPixelFillrate" + SystemInfo.graphicsPixelFillrate;
		retStr += ", graphicsShaderLevel" + SystemInfo.graphicsShaderLevel;
		retStr += ", operatingSystem" + SystemInfo.operatingSystem;
		
		return retStr;
	}
}
