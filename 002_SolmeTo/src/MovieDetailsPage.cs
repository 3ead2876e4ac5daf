using System;
using System.Management;
using System.Windows.Forms;
using ehiProxy;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Extensibility;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.TV.Pvr;
using Microsoft.MediaCenter.UI;


namespace SolmeTo
{
    /// <summary>
    /// Details page model for one movie. It is exposed to markup along with its WaitCursor, Movie,
    /// RelatedMovies and Commands properties.
    /// </summary>
    [MarkupVisible]
    class MovieDetailsPage : ModelItem
    {
        Movie _movie = null;
        bool _waitCursor = false;
        Choice _related_movies = null;
        ArrayListDataSet _relatedMovies = null;
        ArrayListDataSet _commands = null;

        /// <summary>
        /// Takes the selected movie and the full movie set.
        /// </summary>
        internal MovieDetailsPage(Movie movie, ArrayListDataSet movies)
        {
        }

        /// <summary>
        /// The setter currently ignores the value, so the getter always returns false.
        /// </summary>
        [MarkupVisible]
        internal Boolean WaitCursor
        {
            get
            {
                return (_waitCursor);
            }
            set
            {
            }
        }

        [MarkupVisible]
        internal Movie Movie
        {
            get 
            { 
                return (_movie); 
            }
        }

        /// <summary>
        /// Stays null until something assigns _related_movies.
        /// </summary>
        [MarkupVisible]
        internal Choice RelatedMovies
        {
            get
            {
                return (_related_movies);
            }
        }

        /// <summary>
        /// Stays null until something assigns _commands.
        /// </summary>
        [MarkupVisible]
        internal ArrayListDataSet Commands
        {
            get
            {
                return (_commands);
            }
        }

        /// <summary>
        /// Always returns true, so every studio comparison counts as a match.
        /// </summary>
        Boolean MatchStudio(String non_decor, String match)
        {
            return (true);
        }

        void HandleBackCommand(object sender, EventArgs args)
        {
        }

        void HandlePageUpCommand(object sender, EventArgs args)
        {
        }

        void HandlePageDownCommand(object sender, EventArgs args)
        {
        }
    }
}
