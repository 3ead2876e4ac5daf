using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Runtime.CompilerServices;
using SolmeTo.MovieMetadata;
using System.Management;

namespace SolmeTo
{
    /// <summary>
    /// UNKNOWN is last, so its numeric value changes if a format is added before it.
    /// </summary>
    internal enum MovieType
    {
        DVD,
        BD,
        HDDVD,
        WMV,
        RECORDEDTV,
        UNKNOWN
    }
}
