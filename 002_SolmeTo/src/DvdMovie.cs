/*
 * Models a DVD in the library in one of three forms: a backup folder named by a GUID, a physical
 * disc in a drive or changer, or a changer disc rebuilt from its database record. Each constructor
 * fills the Movie properties from dvdid.xml, the content database or fixed defaults, then starts
 * change tracking. Backup folders are watched on disk and for backup status; discs are refreshed
 * from the database. The handlers update properties and raise item and global change
 * notifications. Clone copies the state into a fresh object with no subscriptions, and PlayMovie
 * picks drive or folder playback by whether m_drive is set.
 */
#region Using directives

using System;
using System.IO;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;
using Microsoft.Win32;


#endregion


namespace SolmeTo
{
    [MarkupVisible]
    internal class DvdMovie : Movie
    {
        /// <summary>
        /// Disc identifier: the GUID folder name, the database mduuid, or a machine-and-label ID
        /// for a loose disc. MovieGuid is derived from it.
        /// </summary>
        private string m_dvdID;
        private string m_sourcepath;
        /// <summary>
        /// Root of the drive that holds the disc, such as E:\. It is null only for backup folders,
        /// and that null makes PlayMovie play from disk.
        /// </summary>
        private string m_drive;
        private string m_coverimagepath;
        private string m_metadatapath;
        /// <summary>
        /// The backup subfolder. Watcher events under it change FileSize, and PlayMovie finds
        /// VIDEO_TS inside it.
        /// </summary>
        private string m_walkpath;
        private string m_dvdidxmlpath;
        private string m_logfilepath;
        private DateTime m_deleteelegibility;


        /// <summary>
        /// Bare instance for Clone, which sets every field itself; it subscribes to nothing.
        /// </summary>
        internal DvdMovie()
        {
        }

        internal DvdMovie(string foldername)
        {

            // This is the DvdMovie constructor for a disc in a folder.  i.e. a disc thats been backed
            // up to a local folder.

            m_drive = null;
            m_dvdID = Path.GetFileName(foldername);
            // The last part of the folder name must be a GUID string such as
            // 0f8fad5b-d9cb-469f-a165-70867728950e; anything else makes the Guid constructor
            // throw.
            this.MovieGuid = new Guid(m_dvdID);
            m_sourcepath = foldername;
            m_coverimagepath = Path.Combine(foldername, "covers");
            m_dvdidxmlpath = Path.Combine(foldername, "dvdid.xml");
            m_walkpath = Path.Combine(foldername, "backup");
            m_metadatapath = Path.Combine(foldername, "metadata");
            m_logfilepath = Path.Combine(foldername, "logs");

            // Read the dvdid.xml file to get the title.

            DvdIdXML dvdidxml = AddInCommon.GetDvdContentData(m_dvdidxmlpath);
            if (dvdidxml != null)
            {
                this.Title = dvdidxml.Title;
            }
            else
            {
                System.Diagnostics.Debug.WriteLine(String.Format("DvdMovie::DvdMovie(): no dvdid.xml file, folder={0}", m_sourcepath));
                // Without dvdid.xml, the title is the GUID in its standard lower-case dashed form,
                // so the item still has a name and a sort key.
                Guid movieguid = new Guid(m_dvdID);
                this.Title = movieguid.ToString();
            }

            // Now read the contentdata.db - To get the MPAA rating etc.  Only 1 row will match guid

            BranonorDiscData discdata = AddInCommon.GetDvdContentData(this.MovieGuid);
            if (discdata != null)
            {
                this.SortOrder = discdata.sortorder;
                this.Director = discdata.director;
                this.Genre = discdata.genre;
                this.MPAARating = String.Format("images://{0}", discdata.mpaarating);
                // Duration and mdblink are nullable in the record; when one is null, its property
                // keeps whatever value it already had.
                if (discdata.duration != null)
                {
                    this.Duration = (double)discdata.duration;
                }
                if (discdata.mdblink != null)
                {
                    this.MdbLink = discdata.mdblink;
                }
                this.MovieId = discdata.mdbid;
                this.VirtualPath = discdata.virtualpath;
                this.ZzzPath = discdata.zzzpath;
                this.Studio = discdata.studio;
                this.IsDvdDrive = true;
                this.LeadPerformer = discdata.leadperformer;
                this.Year = discdata.year;
                this.Format = discdata.format;
            }
            else
            {
                // Nothing found in the database.  Just use some defaults

                System.Diagnostics.Debug.WriteLine(String.Format("DvdMovie::DvdMovie(): No database entry found mduuid={0}", this.MovieGuid));
                // Without a record, sorting falls back to the title read above, so this step must
                // stay after the dvdid.xml step.
                this.SortOrder = this.Title;
                this.Genre = "";
                this.MPAARating = "images://Rating_NR";
                this.Duration =  0;
                this.MovieId = 0;
                this.IsDvdDrive = true;
                this.Format = "DVD";
                this.LeadPerformer = "";
                this.Year = "";
            }

            this.IsInChanger = true;
            // This form starts as locally backed up; backup_UpdateStatusLocalBackup later takes
            // the value from the database and reacts when it differs.
            this.LocalBackupStatus = true;
            this.ZzzLocalBackupStatus = false;
            this.ZzzCopyInProgress = false;
            this.ImagePath = m_coverimagepath;
            // FileSize counts the backup subfolder only, not covers, metadata or logs;
            // xml_UpdateFileSize keeps it current.
            this.FileSize = AddInCommon.GetDirectorySize(new DirectoryInfo(Path.Combine(m_sourcepath, "backup")));
            this.DeleteEligibility = DateTime.Now.AddSeconds(0);
            this.ErrorKey = 0;
            this.ErrorText = "";
            this.FileSourceIndicator = "external://file.png";

            this.FolderName = foldername;
            // Loads metadata before the watcher starts. Every path field above must already be
            // set, because the watcher callback compares event paths with them.
            AddInCommon.LoadMetadata(this, false);
            WatchBackupFolder();
        }

        internal DvdMovie(DriveInfo disc)
        {
            // This is the DvdMoive constructor for a physical disc in a DVD drive or changer

            m_drive = Path.GetPathRoot(disc.Name);
            m_sourcepath = m_drive;
            m_dvdidxmlpath = Path.Combine(disc.RootDirectory.FullName, "dvdid.xml");
            if (DriveHelper.IsInChanger(m_drive))
            {
                m_dvdID = AddInCommon.GetDirectoryNameFromDiscLabel(Path.GetFileName(disc.Name));
            }
            else
            {
                System.Diagnostics.Debug.WriteLine(String.Format("DvdMovie::DvdMovie1(): Disc in {0} is not in the changer", m_drive));
                // A disc outside the changer gets an ID of machine name plus volume label, for
                // example "HTPC-MOVIE". That string is no GUID, so MovieGuid is then made from it.
                m_dvdID = String.Format("{0}-{1}", System.Environment.MachineName, Path.GetFileName(disc.Name));
            }

            // Now see if the disc has a dvdid.xml file

            DvdIdXML dvdidxml = AddInCommon.GetDvdContentData(m_dvdidxmlpath);
            // The disc's dvdid.xml is at its root.
            if (dvdidxml != null)
            {
                this.Title = dvdidxml.Title;
            }
            else
            {
                // There no dvdid.xml in the disc so we leave the Title blank for now
                System.Diagnostics.Debug.WriteLine(String.Format("DvdMovie::DvdMovie1(): No dvdid.xml on disc, m_drive={0}", m_drive));
                // In a changer, the title is a placeholder; changer_UpdateTitleInChanger, queued
                // at the end of this constructor, replaces it with the database title or the disc
                // ID.
                if (DriveHelper.IsInChanger(m_drive))
                {
                    this.Title = "Loading disc info...";
                }
                else
                {
                    this.Title = "No disc loaded...";
                }
            }
            this.ErrorKey = 0;
            this.ErrorText = "";
            Guid movieguid;
            // An ID that already parses as a GUID is used directly. Any other ID is hashed: MD5 of
            // the lower-cased UTF-8 text gives exactly the 16 bytes a Guid needs, so the same ID
            // in any letter case always maps to the same MovieGuid.
            if (!Guid.TryParse(m_dvdID, out movieguid))
                using (var md5 = System.Security.Cryptography.MD5.Create())
                    movieguid = new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(m_dvdID.ToLowerInvariant())));
            this.MovieGuid = movieguid;
            this.SortOrder = "";
            this.Genre = "";
            this.Director = "";
            this.MPAARating = "images://Rating_NR";
            this.Duration =  0 ;
            this.MovieId = 0;
            this.MdbLink = "";
            this.IsDvdDrive = true;
            this.FileSourceIndicator = "";
            this.ImagePath = m_coverimagepath;
            this.FileSize = 0;
            this.DiscSize = Math.Round((double)(AddInCommon.GetDiscSize(m_drive) / 1024 / 1024)); // in MB for Media 7.1 and above

            this.Format = "DVD";
            // Checked separately from IsDvdDrive, so a disc in a standalone drive gets false here
            // while IsDvdDrive stays true.
            this.IsInChanger = DriveHelper.IsInChanger(m_drive);
            this.LocalBackupStatus = false;
            this.ZzzLocalBackupStatus = false;
            this.ZzzCopyInProgress = false;
            this.DeleteEligibility = DateTime.Now.AddSeconds(0);
            // Runs last so the handlers it subscribes and queues find m_dvdID and MovieGuid
            // already set.
            WatchContentData();
        }

        internal DvdMovie(Microsoft.MediaCenter.MediaChanger changer, BranonorDiscData discdata)
        {
            // This is the DvdMoive constructor for a disc that is in a changer but has been 
            // backed up to a local hard drive

            m_dvdID = discdata.mduuid;
            // m_drive points at the changer's drive, so PlayMovie plays the disc rather than a
            // backup folder even though the data came from the database.
            m_drive = changer.DvdDrive.RootDirectory.Name;
            this.Title = AddInCommon.PadNumbersInString(discdata.title, 10);
            this.SortOrder = discdata.sortorder;
            this.MovieGuid = new Guid(m_dvdID);
            this.Genre = discdata.genre;
            this.Director = discdata.director;
            this.MovieId = discdata.mdbid;
            this.MPAARating = String.Format("images://{0}", discdata.mpaarating);
            
            if (discdata.duration != null)
            {
                this.Duration = (double)discdata.duration;
            }
            
            if (discdata.mdblink != null)
            {
                this.MdbLink = discdata.mdblink;
            }
        
            this.VirtualPath = discdata.virtualpath;
            this.ZzzPath = discdata.zzzpath;
            this.IsDvdDrive = true;
            this.Studio = discdata.studio;
            this.Format = discdata.format;
            this.LeadPerformer = discdata.leadperformer;
            this.Year = discdata.year;

            // Since we're building this out of the movie in changer, set a bunch of defaults

            this.FileSourceIndicator = "";
            this.IsInChanger = true;
            this.LocalBackupStatus = false;
            this.ZzzLocalBackupStatus = false;
            this.ZzzCopyInProgress = false;
            this.FileSize = 0;
            this.ErrorKey = 0;
            this.ErrorText = "";

            // No folder watcher is started: this form has no local paths, so only database changes
            // are followed.
            WatchContentData();
        }

        /// <summary>
        /// Runs once through the thread pool at construction and again on each ContentDataChanged
        /// event. An empty title from the database falls back to the raw disc ID, so the
        /// placeholder does not remain.
        /// </summary>
        private void changer_UpdateTitleInChanger(object e)
        {
            AddInCommon.log.writeVerbose("DvdMovie::changer_UpdateTitleInChanger(): UUID {0} {1}", this.MovieGuid, this.Title);

            // Get the new title.  It should have been updated on return
            string newtitle = AddInCommon.GetTitleFromContentData(m_dvdID);
            if (newtitle != "")
            {
                this.Title = newtitle;
            }
            else
            {
                this.Title = m_dvdID;
            }
            // Raised even when the title did not change, so listeners refresh on every database
            // event.
            MovieNotifyGlobalChanged(this);
        }

        /// <summary>
        /// This refreshes the metadata from the database by GUID. IsDvdDrive is written only in
        /// the no-entry branch.
        /// </summary>
        private void changer_UpdateMetadataInChanger(object e)
        {

            AddInCommon.log.writeVerbose("DvdMovie::changer_UpdateTitleInChanger(): UUID {0} {1}", this.MovieGuid, this.Title);

            // Overwrites the database-backed fields but raises no change notification itself.
            BranonorDiscData discdata = AddInCommon.GetDvdContentData(this.MovieGuid);
            if (discdata != null)
            {

                this.SortOrder = discdata.sortorder;
                this.Director = discdata.director;
                this.Genre = discdata.genre;
                this.Studio = discdata.studio;
                this.MPAARating = String.Format("images://{0}", discdata.mpaarating);
                if (discdata.duration != null)
                {
                    this.Duration = (double)discdata.duration;
                }
                if (discdata.mdblink != null)
                {
                    this.MdbLink = discdata.mdblink;
                }
                this.MovieId = discdata.mdbid;
                this.Year = discdata.year;
                this.VirtualPath = discdata.virtualpath;
                this.ZzzPath = discdata.zzzpath;
                this.LeadPerformer = discdata.leadperformer;
                this.Year = discdata.year;
                this.Format = discdata.format;
            }
            else
            {
                // Nothing found in the database.  Just use some defaults

                AddInCommon.log.writeVerbose("DvdMovie::changer_UpdateTitleInChanger(): No database entry found mduuid={0}", this.MovieGuid);
                // SortOrder falls back to the current title, which at this point may still be the
                // placeholder or the disc ID.
                this.SortOrder = this.Title;
                this.Genre = "";
                this.MPAARating = "images://Rating_NR";
                this.Duration = 0;
                this.MovieId = 0;
                this.IsDvdDrive = true;
                this.Format = "DVD";
                this.LeadPerformer = "";
                this.Year = "";

            }

        }

        #region Change handling

        /// <summary>
        /// Kept in a field so the watcher stays referenced for the life of the movie.
        /// </summary>
        private FileSystemWatcher m_watcher;

        /// <summary>
        /// A backup folder is followed: the backup's size, dvdid.xml's title and the metadata follow
        /// its files, the backup state and error the content database.
        /// </summary>
        private void WatchBackupFolder()
        {
            // Watches the whole folder recursively with a * filter and routes each event by path.
            // Anything under backup updates the size, dvdid.xml itself reloads the title, and
            // anything under metadata reloads metadata. Events elsewhere, such as covers or logs,
            // are ignored. The checks run in this order and the first match wins.
            m_watcher = AddInCommon.Watch(m_sourcepath, "*", true, args =>
            {
                if (args.FullPath.StartsWith(m_walkpath))
                    xml_UpdateFileSize(args);
                else if (args.FullPath == m_dvdidxmlpath)
                    ReloadTitleFromDvdIdXml(args);
                else if (args.FullPath.StartsWith(m_metadatapath))
                    ReloadMetadata(args);
            });
            // Backup status and error state live in the database rather than on disk, so they
            // follow the database event instead of the watcher.
            AddInCommon.ContentDataChanged += backup_UpdateStatusLocalBackup;
        }

        /// <summary>
        /// A disc in a changer or drive is followed: its title and details come from the content
        /// database, now and when it changes.
        /// </summary>
        private void WatchContentData()
        {
            AddInCommon.ContentDataChanged += changer_UpdateTitleInChanger;
            AddInCommon.ContentDataChanged += changer_UpdateMetadataInChanger;
            // The first title lookup is queued to the thread pool and wrapped by
            // AddInCommon.Guarded, so the constructor returns without waiting for it.
            System.Threading.ThreadPool.QueueUserWorkItem(state => AddInCommon.Guarded(changer_UpdateTitleInChanger, state));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes a new DvdMovie with the same state, so the UI receives a new object. The copy has
        /// no watcher and no event subscriptions; only the original keeps tracking changes.
        /// </summary>
        internal override Movie Clone()
        {
            // Get all the updated fields and create a copy of this movie with an updated changer object so the Visual Cache sees the update

            DvdMovie movie = new DvdMovie();
            movie.m_dvdID = this.m_dvdID;
            movie.m_sourcepath = this.m_sourcepath;
            movie.m_drive = this.m_drive;
            movie.m_coverimagepath = this.m_coverimagepath;
            movie.m_metadatapath = this.m_metadatapath;
            movie.m_walkpath = this.m_walkpath;
            movie.m_dvdidxmlpath = this.m_dvdidxmlpath;
            movie.m_logfilepath = this.m_logfilepath;
            movie.FolderName = this.FolderName;
            movie.MovieGuid = this.MovieGuid;
            movie.Title = AddInCommon.PadNumbersInString(this.Title, 10);
            // SortOrder is rebuilt from Title rather than copied from this.SortOrder, so the clone
            // sorts by its padded title.
            movie.SortOrder = AddInCommon.PadNumbersInString(this.Title, 10);
            movie.Director = this.Director;
            movie.Genre = this.Genre;
            movie.MPAARating = this.MPAARating;
            movie.Duration = this.Duration;
            movie.MdbLink = this.MdbLink;
            movie.MovieId = this.MovieId;
            movie.IsInChanger = this.IsInChanger;
            movie.LocalBackupStatus = this.LocalBackupStatus;
            movie.ZzzLocalBackupStatus = this.ZzzLocalBackupStatus;
            movie.ZzzCopyInProgress = this.ZzzCopyInProgress;
            // ImagePath comes from this object's cover path field, not from its ImagePath
            // property.
            movie.ImagePath = m_coverimagepath;
            movie.FileSize = this.FileSize;
            movie.IsDvdDrive = this.IsDvdDrive;
            movie.DiscSize = this.DiscSize;
            movie.Format = this.Format;
            movie.DeleteEligibility = this.DeleteEligibility;
            movie.VirtualPath = this.VirtualPath;
            movie.ZzzPath = this.ZzzPath;
            movie.Studio = this.Studio;
            movie.LeadPerformer = this.LeadPerformer;
            movie.Year = this.Year;
            movie.ErrorKey = this.ErrorKey;
            movie.ErrorText = this.ErrorText;
            movie.FileSourceIndicator = "";
            
            return movie;
        }

        internal override void PlayMovie()
        {

            // The disc and changer constructors set m_drive; only the backup-folder constructor
            // leaves it null.
            if (m_drive != null)
            {
                AddInCommon.log.writeVerbose("DvdMovie::PlayMovie - In changer {0} - {1}", MovieGuid, Title);
                AddInHost.Current.MediaCenterEnvironment.PlayMedia(MediaType.Dvd, m_drive, false);
            }
            else
            {
                AddInCommon.log.writeVerbose("DvdMovie::PlayMovie - Playback from disk {0} - {1}", MovieGuid, Title);
                // The player path and the quoted IFO path are joined with a space into one string.
                // The quotes keep a path with spaces, such as C:\My
                // Movies\...\backup\VIDEO_TS\VIDEO_TS.IFO, as one argument.
                AddInHost.Current.MediaCenterEnvironment.PlayMedia(MediaType.Video, AddInCommon.g_mediaplayerpath + " " + "\"" + Path.Combine(m_walkpath, "VIDEO_TS", "VIDEO_TS.IFO") + "\"", false);
            }
        }
            
        #endregion

        #region Localbackup Progress handling

        /// <summary>
        /// Handles each ContentDataChanged event for a backup folder. The record's two nullable
        /// status numbers become booleans: null or 0 gives false, 2 gives true, and a missing
        /// record gives false for both. It then applies the local backup flag, then the Zzz flag,
        /// then the error state, notifying only when a value differs.
        /// </summary>
        private void backup_UpdateStatusLocalBackup(object e)
        {
            // Get the available status of the disc.
            AddInCommon.log.writeVerbose("DvdMovie::backup_UpdateStatusLocalBackup(): UUID {0}", this.MovieGuid);
            BranonorDiscData discdata = AddInCommon.GetDvdContentData(this.MovieGuid);
            bool localBackupStatus;
            bool zzzLocalBackupStatus;
            if (discdata != null)
            {

                if (discdata.localbackupstatus != null)
                {
                    if ((int)discdata.localbackupstatus > 0)
                    {
                        localBackupStatus = true;
                    }
                    else
                    {
                        localBackupStatus = false;
                    }
                }
                else
                {
                    localBackupStatus = false;
                }

                if (discdata.zzzlocalbackupstatus != null)
                {
                    if ((int)discdata.zzzlocalbackupstatus > 0)
                    {
                        zzzLocalBackupStatus = true;
                    }
                    else
                    {
                        zzzLocalBackupStatus = false;
                    }
                }
                else
                {
                    zzzLocalBackupStatus = false;
                }
            }
            else
            {
                localBackupStatus = false;
                zzzLocalBackupStatus = false;
            }

            if (localBackupStatus != this.LocalBackupStatus)
            {

                this.LocalBackupStatus = localBackupStatus;
                this.MovieNotifyChanged();
                MovieNotifyGlobalChanged(this);

                // A new local backup brings new files, so metadata and the dvdid.xml title are
                // reloaded. Null is passed because ReloadTitleFromDvdIdXml does not read its
                // argument.
                if (localBackupStatus == true)
                {
                    // Fetch latest metadata on re-load
                    AddInCommon.LoadMetadata(this,true);

                    // It's had a change to true so reload the title too
                    this.ReloadTitleFromDvdIdXml(null);
                }
            }

            if (zzzLocalBackupStatus != this.ZzzLocalBackupStatus)
            {
                // Read before the true branch below clears it, so the test further down sees the
                // state the event arrived with.
                bool wasincopyprogress = this.ZzzCopyInProgress;

                if (zzzLocalBackupStatus == true)
                {
                    this.ZzzCopyInProgress = false;
                    this.ZzzPercentCopyComplete = 0;
                    // The title is padded in place, and SortOrder is taken from the padded title.
                    this.Title = AddInCommon.PadNumbersInString(this.Title, 10);
                    this.SortOrder = AddInCommon.PadNumbersInString(this.Title, 10);
                    this.ZzzLocalBackupStatus = true;
                    MovieNotifyGlobalChanged(this);
                }

                // Returning here also skips the error update at the end for this event.
                if (wasincopyprogress)
                {
                    // We don't send the changed events if we're just changing the copy in progress to false without success
                    // because this is done to get out of progress mode when the movie is actually used or played i.e 
                    // when it's actually local.  Prevents us showing a 69GB not copied block in the "not local" shelf.
                    return;
                }
                else
                {
                    // Fetch latest metadata on re-load
                    AddInCommon.LoadMetadata(this, true);

                    // We should end up here when the backup is completed.
                    this.MovieNotifyChanged();
                    MovieNotifyGlobalChanged(this);
                }
            }

            // Get the error status
            int errorkey = 0;
            // The error state is only taken while no Zzz copy is running.
            if (this.ZzzCopyInProgress == false)
            {
                if (discdata != null)
                {
                    if (discdata.errorkey != null)
                    {
                        errorkey = (int)discdata.errorkey;
                    }
                }

                string errortext = "";
                if (errorkey > 0)
                {
                    // The description is the HKLM string value named Error-<key>, so key 3 reads
                    // Error-3; a missing value gives "No description found".
                    errortext = HKLM.ReadSZ(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Branonor", String.Format("{0}-{1}", "Error", errorkey), "No description found");
                }

                // Comparing both key and text means no notification is raised when nothing
                // changed.
                if ((errorkey != this.ErrorKey) || (errortext != this.ErrorText))
                {
                    this.ErrorKey = errorkey;
                    this.ErrorText = errortext;
                    this.MovieNotifyChanged();
                    MovieNotifyGlobalChanged(this);

                }
            }

        }

  
        /// <summary>
        /// Rereads dvdid.xml. When its title differs from Title or SortOrder, the padded title is
        /// stored in both, and item, global and resort notifications are raised, because the title
        /// sets the sort position. The folder watcher calls it, and so does the status handler when
        /// a local backup appears; its argument is not read.
        /// </summary>
        private void ReloadTitleFromDvdIdXml(object e)
        {
            // Get the new dvaid.xml file - This will trigger an update in the changer
            DvdIdXML dvdidxml = AddInCommon.GetDvdContentData(m_dvdidxmlpath);
            if (dvdidxml != null)
            {

                if ((this.Title != dvdidxml.Title) || (this.SortOrder != dvdidxml.Title))
                {

                    this.Title = AddInCommon.PadNumbersInString(dvdidxml.Title, 10);
                    this.SortOrder = AddInCommon.PadNumbersInString(dvdidxml.Title, 10);

                    this.MovieNotifyChanged();
                    MovieNotifyGlobalChanged(this);
                    MovieNotifyGlobalChangedResort();
                    AddInCommon.log.writeVerbose("DvdMovie::Generic_DridChanged(): Local title changed = {0}", this.Title);
                }
            }
            else
            {
                AddInCommon.log.writeVerbose("DvdMovie::Generic_DridChanged(): No dvdid.xml change. New title - {0}", this.Title);
            }

        }
        #endregion

        #region MDB metadata handling

        /// <summary>
        /// Acts only when metadata.FieldName equals fieldname; any other entry leaves Director as
        /// it is.
        /// </summary>
        private void UpdateDirectorFromMetadata(string fieldname, METADATA metadata)
        {
            if (metadata.FieldName == fieldname)
            {
                this.Director = AddInCommon.GetCastFromMetadata(metadata, "Director", 2);
            }
        }

        /// <summary>
        /// Same FieldName filter as above; genrefield is passed on to
        /// AddInCommon.GetGenreFromMetadata.
        /// </summary>
        private void UpdateGenreFromMetadata(string fieldname, METADATA metadata, string genrefield)
        {
            if (metadata.FieldName == fieldname)
            {
                this.Genre = AddInCommon.GetGenreFromMetadata(metadata, genrefield, 2);
            }
        }

        /// <summary>
        /// Watcher handler for the metadata subfolder: it reloads with true and raises only the
        /// item-level notification, not the global one.
        /// </summary>
        private void ReloadMetadata(object e)
        {
            AddInCommon.LoadMetadata(this, true);

            this.MovieNotifyChanged();
        }

        #endregion

        #region Log File Handling

        /// <summary>
        /// Watcher handler for the backup subfolder. It does nothing while a Zzz copy is running.
        /// Otherwise it recomputes the backup size and notifies only when the size changed,
        /// reassigning ImagePath to the cover path at the same time.
        /// </summary>
        private void xml_UpdateFileSize(object e)
        {
            if (this.ZzzCopyInProgress == true)
            {
                return;
            }
            DirectoryInfo info = new DirectoryInfo(Path.Combine(m_sourcepath, "backup"));
            if (this.FileSize != AddInCommon.GetDirectorySize(info))
            {
                this.FileSize = AddInCommon.GetDirectorySize(info);
                this.ImagePath = m_coverimagepath;
                this.MovieNotifyChanged();
                MovieNotifyGlobalChanged(this);
            }
        }
        #endregion
    }
}
