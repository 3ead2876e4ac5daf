/*
 * Model for a movie's details page. It holds the chosen movie, a choice of related movies from the
 * same studio, and the command buttons. The related list is copied once in the constructor from
 * the set passed in, so later changes to that set do not show here. Play calls the movie's own
 * PlayMovie, Back returns to the previous page, and the page commands move the related choice by
 * ten within the list.
 */
using System;
using System.Collections.Generic;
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
    [MarkupVisible]
    class MovieDetailsPage : ModelItem
    {
        Movie _movie = null;
        bool _waitCursor = false;
        Choice _related_movies = null;
        ArrayListDataSet _relatedMovies = null;
        ArrayListDataSet _commands = null;

        const Int32 PageSize = 10;

        /// <summary>
        /// Takes the selected movie and the full movie set: the related movies are the others of
        /// its studio.
        /// </summary>
        internal MovieDetailsPage(Movie movie, ArrayListDataSet movies)
        {
            _movie = movie;
            _relatedMovies = new ArrayListDataSet(this);
            // Checks each movie in the set against the chosen one. The chosen movie itself is left
            // out, and a movie without a studio gets no related movies.
            foreach (Movie other in movies)
                if (other != movie && MatchStudio(movie.Studio, other.Studio))
                    _relatedMovies.Add(other);
            _related_movies = new Choice(this, "Related movies", _relatedMovies);
            _commands = new ArrayListDataSet(this);
            _commands.Add(new CommandButton(this, "Play", movie, delegate { _movie.PlayMovie(); }));
            _commands.Add(new CommandButton(this, "Back", HandleBackCommand));
            _commands.Add(new CommandButton(this, "Page up", HandlePageUpCommand));
            _commands.Add(new CommandButton(this, "Page down", HandlePageDownCommand));
        }

        [MarkupVisible]
        internal Boolean WaitCursor
        {
            get
            {
                return (_waitCursor);
            }
            set
            {
                _waitCursor = value;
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
        /// The other movies of the studio.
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
        /// Play, Back, Page up and Page down.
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
        /// Studios match by name, case and surrounding spaces ignored; no studio matches none.
        /// </summary>
        Boolean MatchStudio(String studio, String other)
        {
            // Both names are trimmed and compared without regard to case, so " Acme " matches
            // "ACME". A null, empty or blank studio on the chosen side matches nothing, and a null
            // other studio counts as empty.
            return (!String.IsNullOrEmpty(studio) && studio.Trim().Length > 0
                && String.Equals(studio.Trim(), (other ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
        }

        void HandleBackCommand(object sender, EventArgs args)
        {
            AddInCommon.g_session.BackPage();
        }

        void HandlePageUpCommand(object sender, EventArgs args)
        {
            // With 25 related movies, Page up from index 5 stops at 0 and Page down from 20 stops
            // at 24. An empty list leaves the index unchanged.
            if (_relatedMovies.Count > 0)
                _related_movies.ChosenIndex = Math.Max(0, _related_movies.ChosenIndex - PageSize);
        }

        void HandlePageDownCommand(object sender, EventArgs args)
        {
            if (_relatedMovies.Count > 0)
                _related_movies.ChosenIndex = Math.Min(_relatedMovies.Count - 1, _related_movies.ChosenIndex + PageSize);
        }
    }
}
