using System;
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
        /// Currently always returns null, whatever value is passed in.
        /// </summary>
        public Object Transform(object value)
        {
            return (null);
        }
    }
}
