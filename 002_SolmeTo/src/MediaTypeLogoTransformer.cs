/*
 * Maps a MovieType value to one of six images for use from Media Center markup as a transformer.
 * The images are loaded into static fields on the first construction and shared by every later
 * instance.
 */
namespace SolmeTo
{
    using Microsoft.MediaCenter.UI;
    using Microsoft.Win32;
    using System.Management;

    /// <summary>
    /// Supplies pre loaded images for each MediaType.  
    /// </summary>
    [MarkupVisible]
    class MediaTypeLogoTransformer : ITransformer
    {
        static Image recording;
        static Image bd;
        static Image hddvd;
        static Image dvd;
        static Image wmv;
        static Image logo;

        [MarkupVisible]
        internal MediaTypeLogoTransformer()
        {
            // dvd is assigned last, so a non-null dvd means all six images already exist and
            // loading is skipped.
            if (dvd == null)
            {
                recording = new Image("resx://SolmeTo/SolmeTo.Resources/Recording");
                bd = new Image("resx://SolmeTo/SolmeTo.Resources/BD");
                hddvd = new Image("resx://SolmeTo/SolmeTo.Resources/HDDVD");
                wmv = new Image("resx://SolmeTo/SolmeTo.Resources/WMV");
                logo = new Image("resx://SolmeTo/SolmeTo.Resources/Branonor_Logo");
                dvd = new Image("resx://SolmeTo/SolmeTo.Resources/DVD");
            }
        }

        /// <summary>
        /// The logo of a MovieType; recorded TV has the recording logo, an unknown kind the Branonor logo.
        /// </summary>
        public object Transform(object value)
        {
            // value must be a boxed MovieType, or the unboxing cast throws before any case is
            // chosen.
            switch ((MovieType)value)
            {
                case MovieType.DVD: return dvd;
                case MovieType.BD: return bd;
                case MovieType.HDDVD: return hddvd;
                case MovieType.WMV: return wmv;
                case MovieType.RECORDEDTV: return recording;
                default: return logo;
            }
        }
 
    }
}
