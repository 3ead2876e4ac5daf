using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using System.Xml;
using System.Data.SqlClient;
using BranonorMovieLoader;
using SolmeTo.MovieMetadata;
using ehiProxy;

namespace SolmeTo
{
    /// <summary>
    /// Serializes as a root element named "Metadata". The array attributes choose the wrapper and
    /// item element names.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Metadata")]
    public class GD3_Metadata
    {
        [XmlArrayItemAttribute("Actor")]
        [XmlArrayAttribute("Actors")]
        public Actor[] Actors;
        public String Country;
        /// <summary>
        /// Both the wrapper and its items are named "Crew".
        /// </summary>
        [XmlArrayItemAttribute("Crew")]
        [XmlArrayAttribute("Crew")]
        public BranonorMovieLoader.wsGD3.Crew[] Crew;
        public String DiscDescription;
        public Genre[] Genre;
        public String MPAARating;
        public String Plot;
        /// <summary>
        /// Value-type fields default to 0 or DateTime.MinValue when they are absent from the XML.
        /// </summary>
        public Int32 ProductionYear;
        public DateTime ReleaseDate;
        public Int32 RunningTime;
        [XmlArrayAttribute("Studios")]
        [XmlArrayItemAttribute("Studio")]
        public Studio[] Studios;
        /// <summary>
        /// Both the wrapper and its items are named "Subtitles".
        /// </summary>
        [XmlArrayAttribute("Subtitles")]
        [XmlArrayItemAttribute("Subtitles")]
        public BranonorMovieLoader.wsGD3.Subtitle[] Subtitles;
        public String Title;
        public String TitleSort;
        public String UPC;

        public GD3_Metadata()
        {
        }

        /// <summary>
        /// The wsGD3 DVDMeta argument is not copied into any field yet.
        /// </summary>
        public GD3_Metadata(BranonorMovieLoader.wsGD3.DVDMeta metadata)
        {
        }
    }
}
