/*
 * An HD DVD movie, stored either as a folder on disk or as the root of an optical drive. For a
 * folder it sets the format, loads the folder's metadata files and watches the folder tree. A
 * change in the metadata subfolder then applies the metadata again and notifies listeners of this
 * movie and of all movies. Playback goes to TMT for a drive root and to Media Center otherwise.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;
using Microsoft.Win32;
using BranonorMovieLoader;
using ehiProxy;

namespace SolmeTo
{
    [MarkupVisible]
    class HDDVDMovie : Movie
    {
        String _movieStudios = null;
        String _movieGenre = null;
        String _movieRating = null;
        String _movieYear = null;
        String _movieDescription = null;
        String _movieActors = null;
        String _movieDirector = null;
        String _movieReleaseDate = null;
        DateTime _moviePlayCountResetTime;
        FileSystemWatcher m_watcher;

        internal HDDVDMovie() : base()
        {
        }

        internal HDDVDMovie(String foldername) : base (foldername)
        {
            // Any exception here is swallowed: the movie is still built, perhaps without its
            // metadata or its watcher.
            try
            {
                this.Format = "HDDVD";
                PopulateLocalMetadata(null);
                m_watcher = AddInCommon.Watch(foldername, "*", true, MetadataOperationCompletionCheck);
            }
            catch (Exception)
            {
            }
        }

        internal HDDVDMovie(System.IO.DriveInfo disc) : base(disc.RootDirectory.FullName)
        {
            // A drive whose type is not CD-ROM makes the constructor throw a plain Exception.
            if (disc.DriveType != DriveType.CDRom)
                throw new Exception();

        }

        /// <summary>
        /// Details from the folder's metadata files.
        /// </summary>
        void PopulateLocalMetadata(Object state)
        {
            AddInCommon.LoadMetadata(this, true);
        }

        /// <summary>
        /// A change in the folder's metadata files hands the metadata read on.
        /// </summary>
        void MetadataOperationCompletionCheck(Object state)
        {
            String metadatafolder = Path.Combine(FolderName, "metadata");
            // Changes to files outside the metadata subfolder, such as a video file being written,
            // are ignored.
            if (!((FileSystemEventArgs)state).FullPath.StartsWith(metadatafolder))
                return;
            METADATA metadata = AddInCommon.ReadMetadata(metadatafolder);
            // When the read gives null, nothing is applied and no notification is sent.
            if (metadata != null)
                MetadataFetchCompleted(FolderName, metadata, metadatafolder);
        }

        void MetadataFetchCompleted(String foldername, METADATA metadata, String metadatafolder)
        {
            AddInCommon.ApplyMetadata(this, metadata, true);
            ExtendedMetadataFetchCompleted(metadata);
        }

        void ExtendedMetadataFetchCompleted(Object state)
        {
            MovieNotifyChanged();
            MovieNotifyGlobalChanged(this);
        }

        /// <summary>
        /// A new object with the same details, so the Visual Cache sees the update.
        /// </summary>
        internal override Movie Clone()
        {
            // A shallow copy: the new object shares each referenced field with this one, including
            // the folder watcher.
            return (Movie)MemberwiseClone();
        }

        /// <summary>
        /// A disc plays through TMT from its drive, a folder plays as video from the folder.
        /// </summary>
        internal override void PlayMovie()
        {
            AddInCommon.log.writeVerbose("HDDVDMovie::PlayMovie - {0} - {1}", FolderName, Title);
            // GetPathRoot of E:\ is E:\, so a drive root plays its HVDVD_TS folder through TMT. A
            // folder such as E:\Films\X is played by Media Center as video.
            if (Path.GetPathRoot(FolderName) == FolderName)
                TMT.PlayMovie(Path.Combine(FolderName, "HVDVD_TS"));
            else
                AddInHost.Current.MediaCenterEnvironment.PlayMedia(Microsoft.MediaCenter.MediaType.Video, FolderName, false);
        }

        void RefreshCDRomCompletionCheck(Object state)
        {
        }
    }
}
