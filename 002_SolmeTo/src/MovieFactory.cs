namespace SolmeTo
{
    using System.Management;
    using MovieMetadata;
    using ehiProxy;
    using System.IO;

    static class MovieFactory
    {
        /// <summary>
        /// A GUID-named folder is a DVD backup, a folder holding BDMV or HVDVD_TS a BD or HD DVD;
        /// any other folder is no movie (null).
        /// </summary>
        internal static Movie CreateFromFolder(string foldername)
        {
            System.Guid guid;
            Movie movie;
            if (System.Guid.TryParse(Path.GetFileName(foldername), out guid))
                movie = new DvdMovie(foldername);
            else if (Directory.Exists(Path.Combine(foldername, "BDMV")))
                movie = new BDMovie(foldername);
            else if (Directory.Exists(Path.Combine(foldername, "HVDVD_TS")))
                movie = new HDDVDMovie(foldername);
            else
                return null;
            movie.DateAdded = Directory.GetLastWriteTime(foldername);
            return movie;
        }
        /// <summary>
        /// Converts RecordingScheduleItem into a Movie object
        /// </summary>
        internal static Movie CreateFromIRecordingScheduleItem(IRecordingScheduleItem item)
        {
            Movie movie = new RecordedTvMovie(item);
            movie.DateAdded = item.Date;
            return movie;
        }

        /// <summary>
        /// A changer disc with a row in the content database; null for one without.
        /// </summary>
        internal static Movie CreateFromChangerDisc(ChangerDisc disc)
        {
            System.Guid guid;
            BranonorDiscData discdata = System.Guid.TryParse(disc.DiscId, out guid) ? AddInCommon.GetDvdContentData(guid) : null;
            if (discdata == null)
                return null;
            Movie movie = new DvdMovie(disc.Changer, discdata);
            movie.DateAdded = System.DateTime.Now;
            return movie;
        }

        /// <summary>
        /// The disc in a drive by its folders: VIDEO_TS is a DVD, BDMV a BD, HVDVD_TS an HD DVD.
        /// </summary>
        internal static Movie CreateFromDiscInDrive(DriveInfo disc)
        {
            string root = disc.RootDirectory.FullName;
            Movie movie;
            if (Directory.Exists(Path.Combine(root, "VIDEO_TS")))
                movie = new DvdMovie(disc);
            else if (Directory.Exists(Path.Combine(root, "BDMV")))
                movie = new BDMovie(disc);
            else if (Directory.Exists(Path.Combine(root, "HVDVD_TS")))
                movie = new HDDVDMovie(disc);
            else
                return null;
            movie.FolderName = root;
            movie.DateAdded = System.DateTime.Now;
            return movie;
        }
    }
}
