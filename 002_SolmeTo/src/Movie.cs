#region Using directives

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.MediaCenter.UI;

#endregion

namespace SolmeTo
{
    /// <summary>
    /// A movie of the library: a DVD backup folder or disc, a BD or HD DVD folder or disc, or a
    /// recording. Pages show it through its markup-visible properties.
    /// </summary>
    [MarkupVisible]
    internal abstract class Movie : ModelItem
    {
        /// <summary>
        /// Subfolders that mark a folder as a BD or HD DVD movie.
        /// </summary>
        internal static readonly String[] searchLocations = new String[] { "BDMV", "HVDVD_TS" };

        /// <summary>
        /// Raised with a movie whose details changed, so lists can show its clone.
        /// </summary>
        internal static event Action<Movie> GlobalChanged;

        /// <summary>
        /// Raised when titles changed, so lists can sort again.
        /// </summary>
        internal static event Action GlobalChangedResort;

        internal Movie()
        {
        }

        /// <summary>
        /// A movie in a folder, or on a disc whose root is given: named after the folder.
        /// </summary>
        internal Movie(string foldername)
        {
            FolderName = foldername;
            string name = Path.GetFileName(foldername.TrimEnd('\\', '/'));
            Title = String.IsNullOrEmpty(name) ? foldername : name;
            SortOrder = AddInCommon.PadNumbersInString(Title, 10);
            using (var md5 = MD5.Create())
                MovieGuid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(foldername.ToLowerInvariant())));
            ImagePath = Path.Combine(foldername, "covers");
            FileSize = AddInCommon.GetDirectorySize(new DirectoryInfo(foldername));
            DeleteEligibility = DateTime.Now;
        }

        internal string FolderName { get; set; } = "";
        internal Guid MovieGuid { get; set; }
        internal string Title { get; set; } = "";
        internal string SortOrder { get; set; } = "";
        internal string Director { get; set; } = "";
        internal string Genre { get; set; } = "";
        internal string Studio { get; set; } = "";
        internal string Year { get; set; } = "";
        internal string LeadPerformer { get; set; } = "";
        internal string MPAARating { get; set; } = "";
        internal double Duration { get; set; }
        internal string MdbLink { get; set; } = "";
        internal int MovieId { get; set; }
        internal string VirtualPath { get; set; } = "";
        internal string ZzzPath { get; set; } = "";
        internal string Format { get; set; } = "";
        internal string ImagePath { get; set; } = "";
        internal string FileSourceIndicator { get; set; } = "";
        internal long FileSize { get; set; }
        internal double DiscSize { get; set; }
        internal bool IsDvdDrive { get; set; }
        internal bool IsInChanger { get; set; }
        internal bool LocalBackupStatus { get; set; }
        internal bool ZzzLocalBackupStatus { get; set; }
        internal bool ZzzCopyInProgress { get; set; }
        internal int ZzzPercentCopyComplete { get; set; }
        internal DateTime DeleteEligibility { get; set; }
        internal DateTime DateAdded { get; set; }
        internal int ErrorKey { get; set; }
        internal string ErrorText { get; set; } = "";

        /// <summary>
        /// The media kind, from the kind of movie.
        /// </summary>
        internal MovieType Type
        {
            get
            {
                return this is DvdMovie ? MovieType.DVD : this is BDMovie ? MovieType.BD : this is HDDVDMovie ? MovieType.HDDVD
                    : this is RecordedTvMovie ? MovieType.RECORDEDTV : MovieType.UNKNOWN;
            }
        }

        internal abstract Movie Clone();

        internal abstract void PlayMovie();

        internal void MovieNotifyChanged()
        {
            FirePropertyChanged("Movie");
        }

        internal static void MovieNotifyGlobalChanged(Movie movie)
        {
            GlobalChanged?.Invoke(movie);
        }

        internal static void MovieNotifyGlobalChangedResort()
        {
            GlobalChangedResort?.Invoke();
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
