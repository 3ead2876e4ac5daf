/*
 * Turns a Movie handed over by markup into one line of labelled details, leaving out each detail
 * whose value is empty.
 */
using System;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Windows.Forms;
using Microsoft.MediaCenter.Extensibility;
using ehiProxy;

namespace SolmeTo
{
    [MarkupVisible]
    class AllMovieDetailsTransformer : ITransformer
    {
        [MarkupVisible]
        internal AllMovieDetailsTransformer()
        {
        }

        /// <summary>
        /// A movie's other details in one line: each one it has, named.
        /// </summary>
        public Object Transform(object value)
        {
            Movie movie = (Movie)value;
            // Labels and values alternate, so the array must keep an even length. Size is bytes
            // divided by 1048576, shown with one decimal: 5767168 becomes "5.5 MB", and a size of
            // 0 is left out.
            String[] details =
            {
                "Genre", movie.Genre, "Lead performer", movie.LeadPerformer, "Rating", movie.MPAARating.Replace("images://", ""),
                "Format", movie.Format, "Size", movie.FileSize > 0 ? String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0} MB", movie.FileSize / 1048576.0) : "",
                "Backed up", movie.LocalBackupStatus ? "yes" : "", "Error", movie.ErrorText,
            };
            System.Collections.Generic.List<String> shown = new System.Collections.Generic.List<String>();
            // Steps two at a time over the pairs. A false backup status gives an empty value and
            // drops out, so a movie with only a Drama genre gives "Genre: Drama".
            for (int i = 0; i < details.Length; i += 2)
                if (!String.IsNullOrEmpty(details[i + 1]))
                    shown.Add(details[i] + ": " + details[i + 1]);
            return (String.Join(" | ", shown));
        }
    }
}
