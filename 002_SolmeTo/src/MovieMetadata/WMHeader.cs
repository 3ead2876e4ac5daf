/*
 * SOAP header that gives the metadata web service the client type, version, locale and OEM. The
 * type is in the common XML namespace and the root element is in the movie namespace.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

namespace SolmeTo.MovieMetadata
{
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/common")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie", IsNullable=false)]
	public sealed class WMHeader : System.Web.Services.Protocols.SoapHeader 
	{
		public String ClientType;
		public String ClientVersion;
		public String Locale;
		public String OemBetaString;
		public String OemName;
	}
}
