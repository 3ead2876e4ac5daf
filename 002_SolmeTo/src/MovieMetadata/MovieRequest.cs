/*
 * Fields sent as a request to a movie metadata web service, serialized in the service's movie XML
 * namespace.
 */
using System;
using System.Xml.Serialization;

namespace SolmeTo.MovieMetadata
{
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
	public sealed class MovieRequest
	{
		public DateTime ReleaseDate;
		public String Title;
		public Guid WMContentId;
		public String Locale;
		public String OSVersion;
		public Guid RequestId;
	}
}
