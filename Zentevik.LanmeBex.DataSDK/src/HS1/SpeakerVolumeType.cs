/*
 * Eight speaker volume levels, each a short equal to its suffix.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    public enum SpeakerVolumeType : short
    {
        VOL_1 = 1,
        VOL_2 = 2,
        VOL_3 = 3,
        VOL_4 = 4,
        VOL_5 = 5,
        VOL_6 = 6,
        VOL_7 = 7,
        VOL_8 = 8,
    }
}
