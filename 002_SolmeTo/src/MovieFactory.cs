namespace SolmeTo
{
    using System.Management;
    using MovieMetadata;
    using ehiProxy;
    using System.IO;

    static class MovieFactory
    {
        internal static Movie CreateFromFolder(string foldername)
        {
            return null;
        }
        /// <summary>
        /// Converts RecordingScheduleItem into a Movie object
        /// </summary>
        internal static Movie CreateFromIRecordingScheduleItem(IRecordingScheduleItem item)
        {
            return null;
        }
        internal static Movie CreateFromChangerDisc(ChangerDisc disc)
        {
            return null;
        }
        internal static Movie CreateFromDiscInDrive(DriveInfo disc)
        {
            return null;
        }
    }
}
