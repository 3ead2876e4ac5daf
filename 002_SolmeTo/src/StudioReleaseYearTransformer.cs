using System;
using System.Linq;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Windows.Forms;
using Microsoft.MediaCenter.Extensibility;
using ehiProxy;

namespace SolmeTo
{
    /// <summary>
    /// Exposed to Media Center markup, which also needs the constructor to be marked visible.
    /// </summary>
    [MarkupVisible]
    class StudioReleaseYearTransformer : ITransformer
    {
        [MarkupVisible]
        internal StudioReleaseYearTransformer()
        {
        }

        /// <summary>
        /// A movie's studio and release year, as "Studio, Year" (either alone when the other is missing).
        /// </summary>
        public Object Transform(object value)
        {
            Movie movie = (Movie)value;
            return (String.Join(", ", new String[] { movie.Studio, movie.Year }.Where(text => !String.IsNullOrEmpty(text))));
        }
    }
}
