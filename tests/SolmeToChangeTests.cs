using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Win32;
using SolmeTo;
using Xunit;

namespace Tests
{
    [Collection("SolmeTo")]
    public class SolmeToChangeTests
    {
        private readonly SolmeToLibrary m_library;

        public SolmeToChangeTests(SolmeToLibrary library)
        {
            m_library = library;
        }

        private static void Run(string command, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void ADiscArrivingInTheChangersDriveIsAdded_AndDroppedWhenRemoved()
        {
            // The disc drive stand-in: a disc folder mounted where the changer's drive (/) holds it.
            const string id = "d7d7d7d7000000000000000000000007";
            string disc = Path.Combine(m_library.Root, "disc"), drive = Path.Combine(m_library.Root, "drive", id);
            Directory.CreateDirectory(Path.Combine(disc, "VIDEO_TS"));
            Directory.CreateDirectory(drive);
            m_library.Row(new Guid(id).ToString(), "Inserted Disc", "", "", "", 0);
            Run("mount", "--bind \"" + disc + "\" \"" + drive + "\"");
            bool mounted = true;
            try
            {
                BrowseLibraryPage page = m_library.Launch(new ByType());
                m_library.Host.Session.Input("/arrive " + drive);
                QualeTixTests.WaitFor(() => SolmeToLibrary.Titles(page).Contains("Inserted Disc"));
                Assert.Equal(7, SolmeToLibrary.Titles(page).Count);

                m_library.Host.Session.Input("/remove " + drive);
                Assert.DoesNotContain("Inserted Disc", SolmeToLibrary.Titles(page));
                Assert.Equal(6, SolmeToLibrary.Titles(page).Count);

                // outside the changer the disc's id is the machine's name and the disc's
                File.WriteAllText("changers.txt", "");
                m_library.Host.Session.Input("/arrive " + drive);
                QualeTixTests.WaitFor(() => SolmeToLibrary.Titles(page).Contains(Environment.MachineName + "-" + id));
                m_library.Host.Session.Input("/remove " + drive);
                Assert.Equal(6, SolmeToLibrary.Titles(page).Count);

                // once unmounted the drive is gone: the stand-in says so and the host goes on
                Run("umount", "\"" + drive + "\"");
                mounted = false;
                m_library.Host.Session.Input("/remove " + drive);
                Assert.Contains("no such drive: " + drive, m_library.Output.ToString());
            }
            finally
            {
                File.WriteAllText("changers.txt", "/\t" + SolmeToLibrary.Changer + "\n");
                if (mounted)
                    Run("umount", "\"" + drive + "\"");
            }
        }

        [Fact]
        public void ABackupsSizeStateErrorTitleAndMetadataFollowItsFolderAndTheDatabase()
        {
            const string id = "e8e8e8e8-0000-0000-0000-000000000008";
            string folder = Path.Combine(m_library.Movies, id);
            m_library.Backup(id, "Work In Progress", DateTime.Now);
            m_library.Row(id, "Work In Progress", "", "", "", 0);
            m_library.Sql("UPDATE contentdata SET localbackupstatus = 1 WHERE mduuid = @p0", id);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Branonor", "Error-3", "Disc unreadable");
            try
            {
                BrowseLibraryPage page = m_library.Launch(new ByType());
                Movie movie = SolmeToLibrary.Shown(page).Single(m => m.MovieGuid == new Guid(id));

                File.WriteAllBytes(Path.Combine(folder, "backup", "VIDEO_TS", "VTS_01_2.VOB"), new byte[250000]);
                QualeTixTests.WaitFor(() => movie.FileSize == 251000);

                m_library.Sql("UPDATE contentdata SET errorkey = 3 WHERE mduuid = @p0", id);
                QualeTixTests.WaitFor(() => movie.ErrorText == "Disc unreadable");
                m_library.Sql("UPDATE contentdata SET errorkey = 4 WHERE mduuid = @p0", id);
                QualeTixTests.WaitFor(() => movie.ErrorText == "No description found");
                m_library.Sql("UPDATE contentdata SET localbackupstatus = 0 WHERE mduuid = @p0", id);
                QualeTixTests.WaitFor(() => !movie.LocalBackupStatus);

                // replaced through a new file renamed over it, as sed -i and most editors save
                Run("sed", "-i \"s/Work In Progress/Work Done/\" \"" + Path.Combine(folder, "dvdid.xml") + "\"");
                QualeTixTests.WaitFor(() => SolmeToLibrary.Titles(page).Contains("Work Done"));

                Directory.CreateDirectory(Path.Combine(folder, "metadata"));
                File.WriteAllText(Path.Combine(folder, "metadata", "movie.xml"),
                    "<MDR-DVD><dvdTitle>Work Done</dvdTitle><director>Jane Doe</director><studio>Acme</studio><movieReleaseYear>2024</movieReleaseYear><genre>Comedy</genre></MDR-DVD>");
                QualeTixTests.WaitFor(() => movie.Director == "Jane Doe" && movie.Studio == "Acme" && movie.Year == "2024" && movie.Genre == "Comedy");
            }
            finally
            {
                Directory.Delete(folder, true);
                m_library.Sql("DELETE FROM contentdata WHERE mduuid = @p0", id);
            }
        }

        private static METADATA Read(string xml)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "metadata-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(folder, "movie.xml"), xml);
            return AddInCommon.ReadMetadata(folder);
        }

        private static string[] Details(METADATA metadata)
        {
            return new[] { metadata["Title"], metadata["Year"], AddInCommon.GetGenreFromMetadata(metadata, "Genre", 2), metadata["Studio"],
                AddInCommon.GetCastFromMetadata(metadata, "Director", 2), metadata["Actor"], metadata["Duration"] };
        }

        [Fact]
        public void MetadataFormats()
        {
            var expected = new[] { "Alien", "1979", "Horror, Sci-Fi", "Fox", "Ridley Scott", "Sigourney Weaver", "117" };
            Assert.Equal(expected, Details(Read("<MDR-DVD><dvdTitle>Alien</dvdTitle><movieReleaseYear>1979</movieReleaseYear><genre>Horror, Sci-Fi</genre>"
                + "<studio>Fox</studio><director>Ridley Scott</director><leadPerformer>Sigourney Weaver</leadPerformer><duration>117</duration></MDR-DVD>")));
            Assert.Equal(expected, Details(Read("<DVD><Title>Alien</Title><ProductionYear>1979</ProductionYear><RunningTime>117</RunningTime>"
                + "<Genres><Genre>Horror</Genre><Genre>Sci-Fi</Genre><Genre>Thriller</Genre></Genres><Studios><Studio>Fox</Studio></Studios>"
                + "<Actors><Actor FirstName=\"Sigourney\" LastName=\"Weaver\" /></Actors><Credits><Credit FirstName=\"Ridley\" LastName=\"Scott\" CreditType=\"Director\" /></Credits></DVD>")));
            Assert.Equal(expected, Details(Read("<Title><LocalTitle>Alien</LocalTitle><ProductionYear>1979</ProductionYear><RunningTime>117</RunningTime>"
                + "<Genres><Genre>Horror</Genre><Genre>Sci-Fi</Genre></Genres><Studios><Studio>Fox</Studio></Studios><Persons>"
                + "<Person><Name>Sigourney Weaver</Name><Type>Actor</Type><Role>Ripley</Role></Person><Person><Name>Ridley Scott</Name><Type>Director</Type></Person></Persons></Title>")));

            var meta = new BranonorMovieLoader.wsGD3.DVDMeta
            {
                Title = "Alien", ProductionYear = 1979, RunningTime = 117,
                Genres = new[] { new BranonorMovieLoader.wsGD3.Genre { GenreName = "Horror" }, new BranonorMovieLoader.wsGD3.Genre { GenreName = "Sci-Fi" } },
                Studios = new[] { new BranonorMovieLoader.wsGD3.Studio { StudioName = "Fox" } },
                Actors = new[] { new BranonorMovieLoader.wsGD3.Actor { Name = "Sigourney Weaver", Role = "Ripley" } },
                Crew = new[] { new BranonorMovieLoader.wsGD3.Crew { Name = "Ridley Scott", Role = "Director" } },
            };
            var xml = new StringWriter();
            new XmlSerializer(typeof(GD3_Metadata)).Serialize(xml, new GD3_Metadata(meta));
            Assert.Equal(expected, Details(Read(xml.ToString().Replace("utf-16", "utf-8"))));

            Assert.Null(Read("<Unknown />"));
        }
    }
}
