using System.Xml.Serialization;

namespace SolmeTo.MovieMetadata
{
    /// <summary>
    /// An id that the movie metadata service maps to its movie ids.
    /// </summary>
    [XmlType(Namespace = "http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
    [XmlInclude(typeof(MovieTitleAndReleaseYear))]
    public abstract class IdType
    {
    }
}
