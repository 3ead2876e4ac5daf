using System;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Windows.Forms;
using Microsoft.MediaCenter.Extensibility;
using ehiProxy;

namespace SolmeTo
{
    /// <summary>
    /// Markup-visible transformer. Its constructor must also be marked visible.
    /// </summary>
    [MarkupVisible]
    class AllMovieDetailsTransformer : ITransformer
    {
        [MarkupVisible]
        internal AllMovieDetailsTransformer()
        {
        }

        /// <summary>
        /// Currently always returns null.
        /// </summary>
        public Object Transform(object value)
        {
            return (null);
        }
    }
}
