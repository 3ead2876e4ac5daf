using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.Hosting;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using SolmeTo;
using Xunit;

namespace Tests
{
    [CollectionDefinition("SolmeTo")]
    public class SolmeToCollection : ICollectionFixture<SolmeToLibrary>
    {
    }

    /// <summary>
    /// The library the SolmeTo tests browse, set in the registry values Settings reads (once a
    /// process), and the host stand-in that the add-in runs in.
    /// </summary>
    public class SolmeToLibrary
    {
        public const string Matrix = "a1a1a1a1-0000-0000-0000-000000000001", Alien = "a2a2a2a2-0000-0000-0000-000000000002",
            NoTitle = "c3c3c3c3-0000-0000-0000-000000000003", Deep = "a4a4a4a4-0000-0000-0000-000000000004", Changer = "a5a5a5a5-0000-0000-0000-000000000005";
        public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "solmeto-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly StringWriter Output = new StringWriter();
        public readonly AddInHost Host;

        public SolmeToLibrary()
        {
            const string key = @"HKEY_CURRENT_USER\SOFTWARE\Nine Lives\Nebula\MovieLibrary";
            Registry.SetValue(key, "MoviesPath", Movies);
            Registry.SetValue(key, "MoviesPath1", Movies);
            Registry.SetValue(key, "MovieInfoCache", Path.Combine(Root, "cache"));
            Registry.SetValue(key, "FolderSearchDepth", 2, RegistryValueKind.DWord);
            Registry.SetValue(key, "MediaPlayerPath", "player.exe");
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\" + Path.Combine("Plugins", "SolmeTo"), "LogLevel", 3, RegistryValueKind.DWord);

            Backup(Matrix, "The Matrix", new DateTime(2020, 1, 1));
            Backup(Path.Combine("Kids", Alien), "Alien 2", new DateTime(2021, 1, 1));
            Backup(NoTitle, null, new DateTime(2019, 1, 1));
            Backup(Path.Combine("deep", "er", Deep), "Too Deep", new DateTime(2019, 1, 1));
            Directory.CreateDirectory(Path.Combine(Movies, "Film BD", "BDMV"));
            Directory.SetLastWriteTime(Path.Combine(Movies, "Film BD"), new DateTime(2018, 1, 1));
            Directory.CreateDirectory(Path.Combine(Movies, "not a movie"));
            Row(Matrix, "The Matrix", "Sci-Fi", "Warner", "1999", 136);
            Row(Changer, "Changer Movie", "Drama", "Warner", "2001", 90);
            File.WriteAllText("changers.txt", "/\t" + Changer + "\n");
            File.WriteAllText("recordings.txt", "XXX1234\tNews at Ten\tTonight\t30\t2022-05-01 22:00\tBBC\t" + Path.Combine(Root, "news.wtv") + "\n");
            Host = new AddInHost(Output);
        }

        public string Movies
        {
            get { return Path.Combine(Root, "movies"); }
        }

        public void Backup(string folder, string title, DateTime added)
        {
            string path = Path.Combine(Movies, folder);
            Directory.CreateDirectory(Path.Combine(path, "backup", "VIDEO_TS"));
            File.WriteAllBytes(Path.Combine(path, "backup", "VIDEO_TS", "VTS_01_1.VOB"), new byte[1000]);
            if (title != null)
                File.WriteAllText(Path.Combine(path, "dvdid.xml"), "<DISC><NAME>" + title + "</NAME><ID>1|2</ID></DISC>");
            Directory.SetLastWriteTime(path, added);
        }

        public void Row(string guid, string title, string genre, string studio, string year, double duration)
        {
            AddInCommon.GetDvdContentData(Guid.Empty); // creates the database from the add-in's schema
            Sql("INSERT OR REPLACE INTO contentdata (mduuid, title, sortorder, genre, studio, year, duration, mpaarating, mdbid, format) VALUES (@p0, @p1, @p1, @p2, @p3, @p4, @p5, 'Rating_R', 7, 'DVD')",
                guid, title, genre, studio, year, duration);
        }

        public void Sql(string sql, params object[] values)
        {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "cache", "contentdata.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Initialize and Launch an entry point, as the host does; the page it goes to.</summary>
        internal BrowseLibraryPage Launch(IAddInEntryPoint entry)
        {
            entry.Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
            entry.Launch(Host);
            return (BrowseLibraryPage)Host.Session.CurrentPage;
        }

        /// <summary>The add-in's log (Log in BranonorLog.cs).</summary>
        public static string LogText()
        {
            string path = Path.Combine(Path.GetTempPath() + "\\MediaCenterPluginLogs", Environment.UserName + "_SolmeTo.log");
            // read while no writer has it open: under Mono a reader makes a writer's open fail
            lock (typeof(Log).GetField("s_lock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
                return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        internal static List<string> Titles(BrowseLibraryPage page)
        {
            return page.GalleryPivot.Content.Cast<CommandButton>().Select(button => button.Description).ToList();
        }

        internal static IEnumerable<Movie> Shown(BrowseLibraryPage page)
        {
            return page.GalleryPivot.Content.Cast<CommandButton>().Select(button => (Movie)button.Item);
        }

        internal static string Focused(BrowseLibraryPage page)
        {
            return page.GalleryPivot.Content.Cast<CommandButton>().Single(button => button.Focus).Description;
        }
    }
}
