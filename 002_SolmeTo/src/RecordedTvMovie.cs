/*
 * Represents a Media Center TV recording as a Movie, so it can sit in the same lists as discs. The
 * constructor copies guide and schedule data from the recording item, derives a GUID from the
 * guide ID, and watches the recording file when its folder exists. File-system events refresh
 * FileSize. Clone copies the state into a fresh object with no watcher, and PlayMovie looks the
 * recording up again by guide ID before playing it.
 */
#region Using directives

using System;
using System.IO;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;


using ehiProxy;
using Microsoft.Win32;


#endregion

namespace SolmeTo
{
    [MarkupVisible]
    internal class RecordedTvMovie : Movie
    {
        /// <summary>
        /// Episode, program, channel and series values from the schedule item; this class stores
        /// and clones them but does not read them anywhere else.
        /// </summary>
        private string m_episodename;
        private string m_programkey;
        private string m_channelkey;
        private string m_seriesname;
        private FileSystemWatcher m_watcher;


        internal RecordedTvMovie()
        {
        }

        internal RecordedTvMovie(IRecordingScheduleItem item)
        {
            AddInCommon.log.writeVerbose("RecordedTvMovie::RecordedTvMovie(): {0} {1} {2} {3} {4} {5} {6} {7}", item.ProgramScheduleItem.ProgramId, item.ProgramScheduleItem.ProgramTitle, item.GuideId, item.ProgramScheduleItem.RecordingDuration, item.ProgramScheduleItem.StartTime, item.ProgramScheduleItem.StationCallSign, item.ProgramScheduleItem.EpisodeTitle, item.Date);

            // Builds a GUID from the guide ID: "XXX" is removed and the rest is left-padded with
            // zeros into the last 12-digit group, so "XXX1234" gives
            // 00000000-0000-0000-0000-000000001234. The remainder must be at most 12 hex digits,
            // or the Guid constructor throws.
            this.MovieGuid = new Guid(String.Format("00000000-0000-0000-0000-{0}", item.GuideId.Replace("XXX", "").PadLeft(12, '0')));
            // SortOrder uses the padded title, while Title keeps the original text.
            this.SortOrder = AddInCommon.PadNumbersInString(item.Title, 10);
            this.Title = item.Title;
            this.Genre = "";
            this.MPAARating = "";
            this.Duration = item.ProgramScheduleItem.RecordingDuration;
            this.ImagePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Branonor Media\\SolmeTo\\RecordedTV.png");
            // MdbLink holds the guide ID; PlayMovie uses it to find the recording again.
            this.MdbLink = item.GuideId;
            this.FileSize = 0;
            this.FileSourceIndicator = "";
            this.MovieId = 0;
            this.IsDvdDrive = false;
            this.m_episodename = item.ProgramScheduleItem.EpisodeTitle;
            this.m_programkey = item.ProgramScheduleItem.ProgramId;
            this.m_channelkey = item.ProgramScheduleItem.StationCallSign;
            this.m_seriesname = item.ProgramScheduleItem.SeriesTitle;
            this.Year = "";
            this.Format = "TV";
            this.ErrorKey = 0;
            this.ErrorText = "";
            this.Studio = "";
            this.VirtualPath = item.RecordedContentUrl;
            this.ZzzPath = "";
            this.IsInChanger = false;
            this.LocalBackupStatus = false;
            this.ZzzLocalBackupStatus = false;
            this.ZzzCopyInProgress = false;
            this.LeadPerformer = "";

            // Watches only this recording's file name in its folder, without subfolders. When the
            // folder is missing, no watcher is made and FileSize stays 0.
            if (Directory.Exists(Path.GetDirectoryName(this.VirtualPath)))
                m_watcher = AddInCommon.Watch(Path.GetDirectoryName(this.VirtualPath), Path.GetFileName(this.VirtualPath), false, xml_UpdateFileSize);
        }

        #region Methods

        /// <summary>
        /// Copy for the UI; the copy gets no watcher of its own.
        /// </summary>
        internal override Movie Clone()
        {
            AddInCommon.log.writeVerbose("RecordedTVMovie::Clone(): {0}", Title);
            RecordedTvMovie movie = new RecordedTvMovie();
            movie.MovieGuid = MovieGuid;
            movie.SortOrder = SortOrder;
            movie.Title = Title;
            movie.Genre = Genre;
            movie.MPAARating = MPAARating;
            movie.Duration = Duration;
            movie.ImagePath = ImagePath;
            movie.MdbLink = MdbLink;
            movie.FileSize = FileSize;
            movie.FileSourceIndicator = FileSourceIndicator;
            movie.MovieId = MovieId;
            movie.IsDvdDrive = false;
            movie.m_episodename = this.m_episodename;
            movie.m_programkey = this.m_programkey;
            movie.m_channelkey = this.m_channelkey;
            movie.m_seriesname = this.m_seriesname;
            movie.Year = this.Year;
            movie.Format = this.Format;
            movie.ErrorKey = this.ErrorKey;
            movie.ErrorText = this.ErrorText;
            movie.Studio = this.Studio;
            movie.VirtualPath = this.VirtualPath;
            movie.ZzzPath = this.ZzzPath;
            movie.IsInChanger = this.IsInChanger;
            movie.LocalBackupStatus = this.LocalBackupStatus;
            movie.ZzzLocalBackupStatus = this.ZzzLocalBackupStatus;
            movie.ZzzCopyInProgress = this.ZzzCopyInProgress;
            movie.LeadPerformer = this.LeadPerformer;
            movie.DeleteEligibility = this.DeleteEligibility;

            return movie;
        }

        internal override void PlayMovie()
        {
            // Can return null if not playable - was it stopped etc.
            IRecordingScheduleItem recording = AddInHost.Current.RecorderManager.RecordingScheduleManager.SearchRecordedContent(this.MdbLink);
            if (recording != null)
            {
                AddInCommon.log.writeVerbose("RecordedTvMovie::PlayMovie - {0} {1}", recording.GuideId, recording.Title);
                // Plays the URL from the fresh search result rather than the stored VirtualPath.
                AddInHost.Current.MediaCenterEnvironment.PlayMedia(MediaType.Video, recording.RecordedContentUrl, false);
            }
            else
            {
                AddInCommon.log.writeVerbose("RecordedTvMovie::PlayMovie - Nothing to play, is it still in scheduler?");
            }
        }

        #endregion

        #region Log File Handling

        /// <summary>
        /// The size of the folder of the recorded content (VirtualPath).
        /// </summary>
        private void xml_UpdateFileSize(object e)
        {
            // Measures the containing folder and notifies only when the size differs; the event
            // argument is not read.
            if (this.FileSize != AddInCommon.GetDirectorySize(new DirectoryInfo(Path.GetDirectoryName(this.VirtualPath))))
            {
                this.FileSize = AddInCommon.GetDirectorySize(new DirectoryInfo(Path.GetDirectoryName(this.VirtualPath)));
                this.MovieNotifyChanged();
            }
        }
        #endregion
    }
}
