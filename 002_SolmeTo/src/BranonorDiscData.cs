using System;
using System.Data;

namespace SolmeTo
{
    /// <summary>
    /// A row of the content database (contentdata.db, table contentdata; schema in contentdata.sql).
    /// </summary>
    internal class BranonorDiscData
    {
        internal string mduuid;
        internal string title;
        internal string sortorder;
        internal string director;
        internal string genre;
        internal string studio;
        internal string year;
        internal string leadperformer;
        internal string mpaarating;
        internal double? duration;
        internal string mdblink;
        internal int mdbid;
        internal string virtualpath;
        internal string zzzpath;
        internal string format;
        internal int? localbackupstatus;
        internal int? zzzlocalbackupstatus;
        internal int? errorkey;

        internal BranonorDiscData(IDataRecord row)
        {
            mduuid = Text(row, "mduuid");
            title = Text(row, "title");
            sortorder = Text(row, "sortorder");
            director = Text(row, "director");
            genre = Text(row, "genre");
            studio = Text(row, "studio");
            year = Text(row, "year");
            leadperformer = Text(row, "leadperformer");
            mpaarating = Text(row, "mpaarating");
            duration = row["duration"] is DBNull ? (double?)null : Convert.ToDouble(row["duration"]);
            mdblink = row["mdblink"] is DBNull ? null : Convert.ToString(row["mdblink"]);
            mdbid = row["mdbid"] is DBNull ? 0 : Convert.ToInt32(row["mdbid"]);
            virtualpath = Text(row, "virtualpath");
            zzzpath = Text(row, "zzzpath");
            format = Text(row, "format");
            localbackupstatus = Number(row, "localbackupstatus");
            zzzlocalbackupstatus = Number(row, "zzzlocalbackupstatus");
            errorkey = Number(row, "errorkey");
        }

        private static string Text(IDataRecord row, string column)
        {
            return row[column] is DBNull ? "" : Convert.ToString(row[column]);
        }

        private static int? Number(IDataRecord row, string column)
        {
            return row[column] is DBNull ? (int?)null : Convert.ToInt32(row[column]);
        }
    }
}
