using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;
using SolmeTo;
using Xunit;

namespace Tests
{
    [Collection("SolmeTo")]
    public class SolmeToBrowseTests
    {
        private readonly SolmeToLibrary m_library;

        public SolmeToBrowseTests(SolmeToLibrary library)
        {
            m_library = library;
        }

        [Fact]
        public void LaunchListsTheWholeLibraryInTheEntryPointsOrder()
        {
            BrowseLibraryPage page = m_library.Launch(new ByType());
            Assert.Equal(new[] { "Film BD", "The Matrix", "Alien 2", SolmeToLibrary.NoTitle, "Changer Movie", "News at Ten" }.OrderBy(t => t),
                SolmeToLibrary.Titles(page).OrderBy(t => t));
            Assert.Equal("Film BD", SolmeToLibrary.Titles(page).First());
            Assert.Equal("News at Ten", SolmeToLibrary.Titles(page).Last());
            Assert.Contains("[7] Film BD  (BD)", m_library.Output.ToString());

            Movie matrix = SolmeToLibrary.Shown(page).Single(m => m.Title == "The Matrix");
            Assert.Equal(new[] { "Sci-Fi", "Warner", "1999" }, new[] { matrix.Genre, matrix.Studio, matrix.Year });
            Assert.Equal(1000, matrix.FileSize);

            // without a MovieInfoCache value the content database is kept in the user's application data
            using (RegistryKey settings = Registry.CurrentUser.OpenSubKey(Settings.RootKey, true))
            {
                object cache = settings.GetValue("MovieInfoCache");
                settings.DeleteValue("MovieInfoCache");
                try
                {
                    typeof(Settings).TypeInitializer.Invoke(null, null);
                    Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CoolPlayer"), Settings.MovieInfoCache);
                }
                finally
                {
                    settings.SetValue("MovieInfoCache", cache);
                    typeof(Settings).TypeInitializer.Invoke(null, null);
                }
            }

            page = m_library.Launch(new ByDateAdded());
            Assert.Equal(new[] { "Changer Movie", "News at Ten", "Alien 2", "The Matrix", SolmeToLibrary.NoTitle, "Film BD" }, SolmeToLibrary.Titles(page));
        }

        [Fact]
        public void PivotsJumpPagingRefreshAndBack()
        {
            BrowseLibraryPage page = m_library.Launch(new ByType());
            Session session = m_library.Host.Session;

            session.Input("3"); // title
            Assert.Equal(new[] { "Alien 2", SolmeToLibrary.NoTitle, "Changer Movie", "Film BD", "The Matrix", "News at Ten" }, SolmeToLibrary.Titles(page));
            session.Input("4"); // year, newest first
            Assert.Equal(new[] { "Changer Movie", "The Matrix" }, SolmeToLibrary.Titles(page).Take(2));
            session.Input("5"); // genre
            Assert.Equal(new[] { "Changer Movie", "The Matrix" }, SolmeToLibrary.Titles(page).Skip(4));
            session.Input("6"); // studio
            Assert.Equal(new[] { "Changer Movie", "The Matrix" }, SolmeToLibrary.Titles(page).Skip(4));

            session.Input("3");
            session.Input("matr");
            QualeTixTests.WaitFor(() => SolmeToLibrary.Focused(page) == "The Matrix");
            page.Commands.Cast<ICommand>().Single(c => c.Description == "Page down").Invoke();
            Assert.Equal("News at Ten", SolmeToLibrary.Focused(page));
            page.Commands.Cast<ICommand>().Single(c => c.Description == "Page up").Invoke();
            Assert.Equal("Alien 2", SolmeToLibrary.Focused(page));

            string added = "a6a6a6a6-0000-0000-0000-000000000006";
            m_library.Backup(added, "Zulu", DateTime.Now);
            page.Commands.Cast<ICommand>().Single(c => c.Description == "Refresh").Invoke();
            Assert.Equal("Zulu", SolmeToLibrary.Titles(page).Last());
            Directory.Delete(Path.Combine(m_library.Movies, added), true);

            page.Commands.Cast<ICommand>().Single(c => c.Description == "Back").Invoke();
            Assert.True(m_library.Host.ApplicationContext.IsClosed);
        }
    }
}
