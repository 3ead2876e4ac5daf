namespace SolmeTo.MovieMetadata 
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This namespace must match the one in the metadata XML, or the fields deserialize as
    /// defaults.
    /// </summary>
    [XmlType(Namespace = "http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
    public class Movie
    {
        
        public System.Guid WmMovieId;
        
        public System.DateTime ReleaseDate;
        public string Title;
        public string CoverArt;
        
    }
    
    [XmlType(Namespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
    public sealed class MovieTitleAndReleaseYear : IdType
    {
        /// <summary>
        /// A ushort holds years from 0 to 65535, so a negative year cannot be stored.
        /// </summary>
        public ushort ReleaseYear;
        public string Title;

        internal MovieTitleAndReleaseYear()
        {
        }

        internal MovieTitleAndReleaseYear(string title, ushort releaseyear)
        {
            Title = title;
            ReleaseYear = releaseyear;
        }
    }
}
