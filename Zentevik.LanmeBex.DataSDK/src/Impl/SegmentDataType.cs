/*
 * Names three kinds of segment data: ECGData, PCIData and AudioData.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public enum SegmentDataType
	{
		ECGData,
		PCIData,
		AudioData,
	}
}
