#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SolmeTo.XML.DvdProfiler;
using SolmeTo.XML.MyMovies;
using Microsoft.MediaCenter.Hosting;
using Mono.Data.Sqlite;

#endregion

namespace SolmeTo
{
    /// <summary>
    /// What the add-in's movies and pages share: the log, the session, the player, and the readers
    /// of dvdid.xml, the content database and the movie folders.
    /// </summary>
    internal static class AddInCommon
    {
        /// <summary>
        /// Verbose entries of the add-in's log (Log in BranonorLog.cs).
        /// </summary>
        internal class VerboseLog
        {
            internal void writeVerbose(string format, params object[] args)
            {
                Log.WriteEntry(3, format, args);
            }
        }

        internal static readonly VerboseLog log = new VerboseLog();

        /// <summary>
        /// The media player that plays a backup folder's VIDEO_TS.IFO (MediaPlayerPath in the settings key).
        /// </summary>
        internal static string g_mediaplayerpath = HKCU.ReadSZ(Settings.RootKey, "MediaPlayerPath", "wmplayer.exe");

        /// <summary>
        /// The session the add-in's pages are shown in.
        /// </summary>
        internal static Session g_session;

        /// <summary>
        /// Raised when the content database changes (the loader writes it).
        /// </summary>
        internal static event WaitCallback ContentDataChanged;

        private static readonly FileSystemWatcher s_contentdatawatcher = Watch(Settings.MovieInfoCache, "contentdata.db*", false, args =>
        {
            if (ContentDataChanged != null)
                foreach (WaitCallback handler in ContentDataChanged.GetInvocationList())
                    Guarded(handler, args);
        });

        /// <summary>
        /// Watches a folder's files; each change is handed to the handler.
        /// </summary>
        internal static FileSystemWatcher Watch(string folder, string filter, bool subfolders, Action<FileSystemEventArgs> handler)
        {
            Directory.CreateDirectory(folder);
            var watcher = new FileSystemWatcher(folder, filter) { IncludeSubdirectories = subfolders };
            FileSystemEventHandler changed = (sender, args) => Guarded(state => handler(args), args);
            watcher.Changed += changed;
            watcher.Created += changed;
            watcher.Deleted += changed;
            watcher.Renamed += (sender, args) => changed(sender, args);
            watcher.EnableRaisingEvents = true;
            return watcher;
        }

        /// <summary>
        /// A change handler that fails is logged; the watching goes on.
        /// </summary>
        internal static void Guarded(WaitCallback handler, object state)
        {
            try
            {
                handler(state);
            }
            catch (Exception e)
            {
                Log.WriteEntry(1, e);
            }
        }

        /// <summary>
        /// Shows the browse page in a new session, starting on a pivot (BrowseLibraryPage).
        /// </summary>
        internal static Session GoToBrowseLibraryPage(int pivot)
        {
            g_session = new Session();
            g_session.GoToPage("resx://SolmeTo/SolmeTo.Resources/BrowseLibraryPage", new Dictionary<string, object> { { "Page", new BrowseLibraryPage(pivot) } });
            return g_session;
        }

        /// <summary>
        /// Read a dvdid.xml file (DISC/NAME is the title, DISC/ID the disc id); null when it is
        /// missing or unreadable.
        /// </summary>
        internal static DvdIdXML GetDvdContentData(string path)
        {
            if (!File.Exists(path))
                return null;
            try
            {
                var document = new XmlDocument();
                document.Load(path);
                XmlNode name = document.SelectSingleNode("/DISC/NAME"), id = document.SelectSingleNode("/DISC/ID");
                return name == null ? null : new DvdIdXML(id == null ? "" : id.InnerText, name.InnerText);
            }
            catch (XmlException e)
            {
                Log.WriteEntry(1, e);
                return null;
            }
        }

        /// <summary>
        /// The content database row of a disc; null when there is none.
        /// </summary>
        internal static BranonorDiscData GetDvdContentData(Guid mduuid)
        {
            using (SqliteConnection connection = OpenContentData())
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM contentdata WHERE lower(mduuid) = lower(@mduuid)";
                command.Parameters.AddWithValue("@mduuid", mduuid.ToString());
                using (SqliteDataReader reader = command.ExecuteReader())
                    return reader.Read() ? new BranonorDiscData(reader) : null;
            }
        }

        /// <summary>
        /// The title of a disc in the content database; "" when there is none.
        /// </summary>
        internal static string GetTitleFromContentData(string dvdid)
        {
            Guid mduuid;
            if (!Guid.TryParse(dvdid, out mduuid))
                return "";
            BranonorDiscData discdata = GetDvdContentData(mduuid);
            return discdata == null ? "" : discdata.title;
        }

        private static SqliteConnection OpenContentData()
        {
            Directory.CreateDirectory(Settings.MovieInfoCache);
            var connection = new SqliteConnection("Data Source=" + Path.Combine(Settings.MovieInfoCache, "contentdata.db"));
            connection.Open();
            using (var schema = new StreamReader(typeof(AddInCommon).Assembly.GetManifestResourceStream("SolmeTo.contentdata.sql")))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = schema.ReadToEnd();
                command.ExecuteNonQuery();
            }
            return connection;
        }

        /// <summary>
        /// The backup folder of a disc: the loader labels each disc with its GUID ("N" format),
        /// its folder is named by the GUID.
        /// </summary>
        internal static string GetDirectoryNameFromDiscLabel(string label)
        {
            Guid guid;
            return Guid.TryParse(label, out guid) ? guid.ToString() : label;
        }

        /// <summary>
        /// Bytes of all files under a folder; 0 when it does not exist.
        /// </summary>
        internal static long GetDirectorySize(DirectoryInfo directory)
        {
            if (!directory.Exists)
                return 0;
            return directory.GetFiles("*", SearchOption.AllDirectories).Sum(file => file.Length);
        }

        /// <summary>
        /// Size of the disc in a drive in bytes; 0 when there is none.
        /// </summary>
        internal static long GetDiscSize(string drive)
        {
            try
            {
                return new DriveInfo(drive).TotalSize;
            }
            catch (Exception e)
            {
                Log.WriteEntry(1, e);
                return 0;
            }
        }

        /// <summary>
        /// Pads each run of digits with zeros to the given width, so that text order follows
        /// number order ("Part 2" becomes "Part 0000000002" with 10).
        /// </summary>
        internal static string PadNumbersInString(string text, int width)
        {
            return Regex.Replace(text ?? "", @"\d+", match => match.Value.PadLeft(width, '0'));
        }

        /// <summary>
        /// Fill a movie's details from the metadata file in its folder's "metadata" subfolder;
        /// with overwrite the file's values replace those already set, else they fill the empty ones.
        /// </summary>
        internal static void LoadMetadata(Movie movie, bool overwrite)
        {
            METADATA metadata = ReadMetadata(Path.Combine(movie.FolderName, "metadata"));
            if (metadata != null)
                ApplyMetadata(movie, metadata, overwrite);
        }

        /// <summary>
        /// Fill a movie's details from metadata read.
        /// </summary>
        internal static void ApplyMetadata(Movie movie, METADATA metadata, bool overwrite)
        {
            Func<string, string, string> pick = (current, found) => found.Length > 0 && (overwrite || current.Length == 0) ? found : current;
            movie.Director = pick(movie.Director, GetCastFromMetadata(metadata, "Director", 2));
            movie.Genre = pick(movie.Genre, GetGenreFromMetadata(metadata, "Genre", 2));
            movie.Studio = pick(movie.Studio, metadata["Studio"]);
            movie.Year = pick(movie.Year, metadata["Year"]);
            movie.LeadPerformer = pick(movie.LeadPerformer, metadata["Actor"]);
            double minutes;
            if (double.TryParse(metadata["Duration"], NumberStyles.Float, CultureInfo.InvariantCulture, out minutes) && (overwrite || movie.Duration == 0))
                movie.Duration = minutes;
        }

        /// <summary>
        /// The first names of a role ("Director", "Actor", ...), joined by commas.
        /// </summary>
        internal static string GetCastFromMetadata(METADATA metadata, string role, int count)
        {
            List<string> values;
            return metadata.Values.TryGetValue(role, out values) ? String.Join(", ", values.Take(count)) : "";
        }

        /// <summary>
        /// The first genres of a genre field, joined by commas.
        /// </summary>
        internal static string GetGenreFromMetadata(METADATA metadata, string genrefield, int count)
        {
            return GetCastFromMetadata(metadata, genrefield, count);
        }

        /// <summary>
        /// The first metadata file of a folder in a known format: MDR-DVD, DVD Profiler (DVD),
        /// GD3 (Metadata) or My Movies (Title); null when there is none.
        /// </summary>
        internal static METADATA ReadMetadata(string folder)
        {
            if (!Directory.Exists(folder))
                return null;
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(name => name, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    var document = new XmlDocument();
                    document.Load(file);
                    var metadata = new METADATA { FieldName = document.DocumentElement.Name };
                    switch (metadata.FieldName)
                    {
                        case "MDR-DVD":
                            var mdr = (MDRDVD)new XmlSerializer(typeof(MDRDVD)).Deserialize(new XmlNodeReader(document));
                            metadata.Add("Title", mdr.DvdTitle);
                            metadata.Add("Year", mdr.MovieReleaseYear);
                            metadata.Add("Genre", mdr.Genre);
                            metadata.Add("Studio", mdr.Studio);
                            metadata.Add("Director", mdr.Director);
                            metadata.Add("Actor", mdr.LeadPerformer);
                            metadata.Add("Duration", mdr.Duration);
                            break;
                        case "DVD":
                            var dvd = (DVD)new XmlSerializer(typeof(DVD)).Deserialize(new XmlNodeReader(document));
                            metadata.Add("Title", dvd.Title);
                            metadata.Add("Year", dvd.MovieReleaseYear);
                            metadata.Add("Duration", dvd.Duration);
                            foreach (string genre in dvd.Genres ?? new string[0])
                                metadata.Add("Genre", genre);
                            foreach (string studio in dvd.Studios ?? new string[0])
                                metadata.Add("Studio", studio);
                            foreach (XML.DvdProfiler.Actor actor in dvd.Actors ?? new XML.DvdProfiler.Actor[0])
                                metadata.Add("Actor", actor.FirstName + " " + actor.LastName);
                            foreach (Credit credit in dvd.Credits ?? new Credit[0])
                                metadata.Add(credit.CreditType, credit.FirstName + " " + credit.LastName);
                            break;
                        case "Metadata":
                            var gd3 = (GD3_Metadata)new XmlSerializer(typeof(GD3_Metadata)).Deserialize(new XmlNodeReader(document));
                            metadata.Add("Title", gd3.Title);
                            metadata.Add("Year", gd3.ProductionYear > 0 ? gd3.ProductionYear.ToString() : "");
                            metadata.Add("Duration", gd3.RunningTime > 0 ? gd3.RunningTime.ToString() : "");
                            foreach (Genre genre in gd3.Genre ?? new Genre[0])
                                metadata.Add("Genre", genre.GenreName);
                            foreach (Studio studio in gd3.Studios ?? new Studio[0])
                                metadata.Add("Studio", studio.StudioName);
                            foreach (Actor actor in gd3.Actors ?? new Actor[0])
                                metadata.Add("Actor", actor.Name);
                            foreach (BranonorMovieLoader.wsGD3.Crew crew in gd3.Crew ?? new BranonorMovieLoader.wsGD3.Crew[0])
                                metadata.Add(crew.Role, crew.Name);
                            break;
                        case "Title":
                            XmlElement root = document.DocumentElement;
                            metadata.Add("Title", root.SelectSingleNode("LocalTitle")?.InnerText);
                            metadata.Add("Year", root.SelectSingleNode("ProductionYear")?.InnerText);
                            metadata.Add("Duration", root.SelectSingleNode("RunningTime")?.InnerText);
                            foreach (XmlNode genre in root.SelectNodes("Genres/Genre"))
                                metadata.Add("Genre", genre.InnerText);
                            foreach (XmlNode studio in root.SelectNodes("Studios/Studio"))
                                metadata.Add("Studio", studio.InnerText);
                            var persons = new XmlSerializer(typeof(Person), new XmlRootAttribute("Person"));
                            foreach (XmlNode node in root.SelectNodes("Persons/Person"))
                            {
                                var person = (Person)persons.Deserialize(new XmlNodeReader(node));
                                metadata.Add(person.Type, person.Name);
                            }
                            break;
                        default:
                            continue;
                    }
                    return metadata;
                }
                catch (Exception e)
                {
                    // an unreadable file is passed over
                    Log.WriteEntry(1, e);
                }
            }
            return null;
        }
    }
}
