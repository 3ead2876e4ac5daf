using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.UI;
using SolmeTo;
using Xunit;

namespace Tests
{
    [Collection("SolmeTo")]
    public class SolmeToDetailsTests
    {
        private readonly SolmeToLibrary m_library;

        public SolmeToDetailsTests(SolmeToLibrary library)
        {
            m_library = library;
        }

        private MovieDetailsPage Choose(BrowseLibraryPage page, string title)
        {
            page.GalleryPivot.Content.Cast<CommandButton>().Single(button => button.Description == title).Invoke();
            return (MovieDetailsPage)m_library.Host.Session.CurrentPage;
        }

        private string Play(MovieDetailsPage details)
        {
            int before = m_library.Output.ToString().Length;
            details.Commands.Cast<ICommand>().Single(command => command.Description == "Play").Invoke();
            return m_library.Output.ToString().Substring(before).Split('\n').FirstOrDefault(line => line.StartsWith("PlayMedia"));
        }

        [Fact]
        public void ChoosingAMovieShowsItsDetailsPage_AndBackReturns()
        {
            BrowseLibraryPage page = m_library.Launch(new ByType());
            MovieDetailsPage details = Choose(page, "The Matrix");

            string shown = m_library.Output.ToString();
            shown = shown.Substring(shown.LastIndexOf("==== MovieDetailsPage"));
            Assert.Contains("Title: The Matrix", shown);
            Assert.Contains("Duration: 136 Mins", shown);
            Assert.Contains("Warner, 1999", shown);
            Assert.Contains("Details: Genre: Sci-Fi | Rating: Rating_R | Format: DVD", shown);
            Assert.Contains("Media: image resx://SolmeTo/SolmeTo.Resources/DVD", shown);
            Assert.Contains("Related movies: *[1] Changer Movie", shown);
            Assert.Contains("[2] Play", shown);

            details.Commands.Cast<ICommand>().Single(command => command.Description == "Back").Invoke();
            Assert.Same(page, m_library.Host.Session.CurrentPage);
        }

        [Fact]
        public void PlayEachKindOfMovie_AndARecordingThatIsGoneIsLoggedNotPlayed()
        {
            BrowseLibraryPage page = m_library.Launch(new ByType());
            string movie = Path.Combine(m_library.Movies, SolmeToLibrary.Matrix);
            Assert.Equal("PlayMedia Video: player.exe \"" + Path.Combine(movie, "backup", "VIDEO_TS", "VIDEO_TS.IFO") + "\"", Play(Choose(page, "The Matrix")));
            Movie clone = SolmeToLibrary.Shown(page).Single(m => m.Title == "The Matrix").Clone();
            Assert.Equal("PlayMedia Video: player.exe \"" + Path.Combine(movie, "backup", "VIDEO_TS", "VIDEO_TS.IFO") + "\"", Play(new MovieDetailsPage(clone, new ArrayListDataSet())));
            Assert.Equal("PlayMedia Dvd: /", Play(Choose(page, "Changer Movie")));
            Assert.Equal("PlayMedia Video: " + Path.Combine(m_library.Movies, "Film BD"), Play(Choose(page, "Film BD")));
            Assert.Equal("PlayMedia Video: " + Path.Combine(m_library.Root, "news.wtv"), Play(Choose(page, "News at Ten")));

            string recordings = File.ReadAllText("recordings.txt");
            File.WriteAllText("recordings.txt", "");
            try
            {
                Assert.Null(Play(Choose(page, "News at Ten")));
                Assert.Contains("RecordedTvMovie::PlayMovie - Nothing to play", SolmeToLibrary.LogText());
            }
            finally
            {
                File.WriteAllText("recordings.txt", recordings);
            }
        }

        [Fact]
        public void RelatedMoviesAreTheOthersOfTheSameStudio()
        {
            var movies = new ArrayList
            {
                new RecordedTvMovie { Title = "One", Studio = "Warner" }, new RecordedTvMovie { Title = "Two", Studio = " warner " },
                new RecordedTvMovie { Title = "Three", Studio = "Fox" }, new RecordedTvMovie { Title = "Four", Studio = "" },
            };
            var set = new ArrayListDataSet();
            set.AddRange(movies);
            Assert.Equal(new[] { "Two" }, new MovieDetailsPage((Movie)movies[0], set).RelatedMovies.Options.Cast<Movie>().Select(m => m.Title));
            Assert.Empty(new MovieDetailsPage((Movie)movies[3], set).RelatedMovies.Options);
        }

        [Fact]
        public void Transformers()
        {
            var movie = new RecordedTvMovie { Studio = "Warner", Year = "1999", Genre = "Drama", MPAARating = "images://Rating_PG", Format = "TV", FileSize = 3 * 1048576, ErrorText = "Disc dirty" };
            Assert.Equal("Warner, 1999", new StudioReleaseYearTransformer().Transform(movie));
            Assert.Equal("1999", new StudioReleaseYearTransformer().Transform(new RecordedTvMovie { Year = "1999" }));
            Assert.Equal("Genre: Drama | Rating: Rating_PG | Format: TV | Size: 3.0 MB | Error: Disc dirty", new AllMovieDetailsTransformer().Transform(movie));
            Assert.Equal("90 Mins", new DurationTransformer().Transform(90.0));
            Assert.Equal(false, new MovieDetailsTransformer().Transform(""));
            Assert.Equal(true, new MovieDetailsTransformer().Transform("Ridley Scott"));

            var logos = new MediaTypeLogoTransformer();
            Assert.Equal("resx://SolmeTo/SolmeTo.Resources/BD", ((Image)logos.Transform(MovieType.BD)).Source);
            Assert.Equal("resx://SolmeTo/SolmeTo.Resources/Recording", ((Image)logos.Transform(MovieType.RECORDEDTV)).Source);
            Assert.Equal("resx://SolmeTo/SolmeTo.Resources/Branonor_Logo", ((Image)logos.Transform(MovieType.UNKNOWN)).Source);
            Assert.NotNull(Resources.BD);
            Assert.NotNull(Resources.MovieDetailsPage);
        }
    }
}
