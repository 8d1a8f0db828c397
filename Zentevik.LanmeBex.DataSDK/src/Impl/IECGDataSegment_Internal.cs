/*
 * Internal ECG segment flags for byte order and proprietary format, plus settable feature lines
 * drawn solid or dashed.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
   enum FeatureLineType
   {
       solid,
       dashed
   }
    internal interface IECGDataSegment_Internal
    {
        bool BigEndian { get;}

        bool IsProprietary { get; }
        FeatureLine[] FeatureLines
        {
            get;
            set;
        }

    }
}
