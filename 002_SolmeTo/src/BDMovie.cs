/*
 * A BD movie, stored either as a folder on disk or as the root of an optical drive. The folder
 * constructor sets the format, loads the folder's metadata files and watches the whole folder
 * tree. A change under the metadata subfolder reads the metadata again, applies it and sends
 * change notifications. Playback chooses the player by whether the folder is a drive root.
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
    class BDMovie : Movie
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

        internal BDMovie() : base()
        {
        }

        internal BDMovie(String foldername) : base (foldername)
        {
            // Any exception during setup is swallowed, so the movie is still created with whatever
            // was set before the failure, possibly without a watcher.
            try
            {
                this.Format = "BD";
                PopulateLocalMetadata(null);
                m_watcher = AddInCommon.Watch(foldername, "*", true, MetadataOperationCompletionCheck);
            }
            catch (Exception)
            {
            }
        }

        internal BDMovie(System.IO.DriveInfo disc) : base(disc.RootDirectory.FullName)
        {
            // Only a CD-ROM drive type is accepted; any other drive type makes construction throw,
            // so callers must catch it.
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
            // The watcher reports changes to every file under the folder; only paths under the
            // metadata subfolder go on.
            if (!((FileSystemEventArgs)state).FullPath.StartsWith(metadatafolder))
                return;
            METADATA metadata = AddInCommon.ReadMetadata(metadatafolder);
            // A null read keeps the current details and sends no notification.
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
            // The metadata is applied before both notifications, so listeners read the updated
            // details.
            MovieNotifyChanged();
            MovieNotifyGlobalChanged(this);
        }

        /// <summary>
        /// A new object with the same details, so the Visual Cache sees the update.
        /// </summary>
        internal override Movie Clone()
        {
            return (Movie)MemberwiseClone();
        }

        /// <summary>
        /// A disc plays through TMT from its drive, a folder plays as video from the folder.
        /// </summary>
        internal override void PlayMovie()
        {
            AddInCommon.log.writeVerbose("BDMovie::PlayMovie - {0} - {1}", FolderName, Title);
            // GetPathRoot of D:\ is D:\, so a drive root plays its BDMV folder through TMT. A
            // deeper folder such as D:\Movies\X is handed to Media Center as video.
            if (Path.GetPathRoot(FolderName) == FolderName)
                TMT.PlayMovie(Path.Combine(FolderName, "BDMV"));
            else
                AddInHost.Current.MediaCenterEnvironment.PlayMedia(Microsoft.MediaCenter.MediaType.Video, FolderName, false);
        }

        void RefreshCDRomCompletionCheck(Object state)
        {
        }
    }
}
