/*
 * Read-only identity of a recording device: model, name, serial number, versions and language.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IDeviceInfo
	{
		string Model { get; }
		string DeviceName { get; }
		string SerialNumber { get; }
		string HardwareVersion { get; }
		string SoftwareVersion { get; }
		string Language { get; }
	}
}
