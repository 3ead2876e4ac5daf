/*
 * An XML-serializable record of a disc's metadata under a Metadata root element. It is filled
 * either by the XML serializer or from the metadata service's DVDMeta.
 */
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
    [System.Xml.Serialization.XmlRootAttribute("Metadata")]
    public class GD3_Metadata
    {
        /// <summary>
        /// Written as an Actors element with one Actor element per entry. Crew, Studios and
        /// Subtitles use the same wrapper-and-item pattern, and the Subtitles items are also named
        /// Subtitles.
        /// </summary>
        [XmlArrayItemAttribute("Actor")]
        [XmlArrayAttribute("Actors")]
        public Actor[] Actors;
        public String Country;
        [XmlArrayItemAttribute("Crew")]
        [XmlArrayAttribute("Crew")]
        public BranonorMovieLoader.wsGD3.Crew[] Crew;
        public String DiscDescription;
        public Genre[] Genre;
        public String MPAARating;
        public String Plot;
        public Int32 ProductionYear;
        public DateTime ReleaseDate;
        public Int32 RunningTime;
        [XmlArrayAttribute("Studios")]
        [XmlArrayItemAttribute("Studio")]
        public Studio[] Studios;
        [XmlArrayAttribute("Subtitles")]
        [XmlArrayItemAttribute("Subtitles")]
        public BranonorMovieLoader.wsGD3.Subtitle[] Subtitles;
        public String Title;
        public String TitleSort;
        public String UPC;

        /// <summary>
        /// The XML serializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public GD3_Metadata()
        {
        }

        /// <summary>
        /// Copies the metadata service's DVDMeta.
        /// </summary>
        public GD3_Metadata(BranonorMovieLoader.wsGD3.DVDMeta metadata)
        {
            // Missing actor, genre and studio arrays from the service become empty arrays, so
            // after this constructor those three fields are never null. Each actor and studio is
            // copied into this namespace's own types.
            Actors = Array.ConvertAll(metadata.Actors ?? new BranonorMovieLoader.wsGD3.Actor[0], actor => new Actor { Name = actor.Name, Role = actor.Role });
            Country = metadata.Country;
            // Crew and Subtitles take the service's arrays as they are: they stay null if the
            // service sent none, and they are shared with the DVDMeta.
            Crew = metadata.Crew;
            DiscDescription = metadata.DiscDescription;
            Genre = SolmeTo.Genre.Convert(metadata.Genres ?? new BranonorMovieLoader.wsGD3.Genre[0]);
            MPAARating = metadata.MPAARating;
            Plot = metadata.Plot;
            ProductionYear = metadata.ProductionYear;
            ReleaseDate = metadata.ReleaseDate;
            RunningTime = metadata.RunningTime;
            Studios = Array.ConvertAll(metadata.Studios ?? new BranonorMovieLoader.wsGD3.Studio[0], studio => new Studio { StudioName = studio.StudioName });
            Subtitles = metadata.Subtitles;
            Title = metadata.Title;
            TitleSort = metadata.TitleSort;
            UPC = metadata.UPC;
        }
    }
}
