using System.Xml.Serialization;

namespace SolmeTo.MovieMetadata
{
    /// <summary>
    /// Serialized names bind only when the XML uses this exact namespace.
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
    public enum MapIdFrom
    {
        HashedEpgId,
        MovieTitle,
        PersonName,
        EpgPersonName
    }
}
