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
        static Image hd;
        static Image bd;
        static Image hddvd;
        static Image dvd;
        static Image wmv;
        static Image start;

        [MarkupVisible]
        internal MediaTypeLogoTransformer()
        {
        }

        public object Transform(object value)
        {
            return null;
        }
 
    }
}
