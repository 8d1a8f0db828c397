/*
 * Plot scaling for a trace: Y limits in units and in mm, the Y unit, and msec per mm along X.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IRenderingHints
	{
		int Ymax_mm { get; }
		int Ymin_mm { get; }
		float Yunit_per_mm { get; }
		float Xmsec_per_mm { get; }
		int Yheight_mm { get; }
		float Ymax { get; }
		float Ymin { get; }
		string Yunit { get; }
	}
}
