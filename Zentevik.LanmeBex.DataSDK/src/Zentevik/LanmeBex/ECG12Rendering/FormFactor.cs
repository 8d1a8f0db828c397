namespace Zentevik.LanmeBex.ECG12Rendering
{
    /// <summary>
    /// Specifies the possible enumerations of a 12-lead printed form factor.
    /// </summary>
    public enum FormFactor
    {
        /// <summary>
        /// Specifies a paged form factor.  Paged custom orientation and size.
        /// </summary>
        Paged = 0,  // dummy, custom size page layout

        /// <summary>
        /// Specifies a paged form factor.  Portrait orientation with letter size paper.
        /// </summary>
        PagedLetter = 1,   // Portrait 8.5 X 11
   
        /// <summary>
        /// Specifies a paged form factor. Portrait orientation with A4 size paper.
        /// </summary>
        PagedA4 = 2,   // Portrait

        /// <summary>
        /// Specifies a single page form factor. an individual channel's height is automatically adjusted to fits the data length.
        /// </summary>
        SinglePage = 3,  // height based on actual data

        /// <summary>
        /// Specifies a paged form factor. Portrait orientation with 80mm wide paper.  The height of the paper is automatically
        /// adjusted to fit the data length.
        /// </summary>
        PagedHeight80 = 4, // width and margin from FullDiscHeight. Assume 2 rows

        /// <summary>
        /// Specifies a single page form factor. Portrait orientation with 80mm wide paper.  The height of the paper is automatically
        /// adjusted to fit the data length.
        /// </summary>
        SinglePageHeight80 = 5,  // width from FullDiscWidth, 1 page, height based on actual data, assume 2 rows
   }
}
