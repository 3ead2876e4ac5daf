/*
 * Client proxy for a SOAP movie metadata service, built on SoapHttpClientProtocol. Each method
 * packs its arguments into an object array, calls Invoke with the operation name, and casts the
 * first element of the reply to the return type. The XmlSerializerAssembly attribute names ehshell
 * as the assembly that supplies the serializers for these types.
 */
#region Using directives

using System;
using System.Web.Services;

using System.Xml;
using System.Web.Services.Protocols;
using System.ComponentModel;


#endregion

namespace SolmeTo
{
    namespace MovieMetadata
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlSerializerAssemblyAttribute(AssemblyName="ehshell")]
        [System.Web.Services.WebServiceBindingAttribute(Name="WMMovieMetadataProviderSoap", Namespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie")]
        [System.Xml.Serialization.XmlIncludeAttribute(typeof(MovieRequest))]
        public sealed class WMMovieMetadataProvider : System.Web.Services.Protocols.SoapHttpClientProtocol
        {
            /// <summary>
            /// SOAP header value. Only MapFromIds sends it, because only its SoapHeader attribute
            /// names this field, so it should be set before that call.
            /// </summary>
            public WMHeader WMHeaderValue;

            /// <remarks/>
            public WMMovieMetadataProvider() {
            }

            /// <remarks/>
            [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie/GetMovies", RequestNamespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie", ResponseNamespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
            public Movie[] GetMovies(System.Guid[] wmContentIds){
                // Sends a batch of content GUIDs in one request and returns the Movie records from
                // the reply.
                return ((Movie[])(this.Invoke("GetMovies", new object[]{wmContentIds})[0]));
            }

            /// <remarks/>
            [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie/MapFromIds", RequestNamespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie", ResponseNamespace="http://www.microsoft.com/WindowsMedia/Services/2003/10/10/movie", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
            [System.Web.Services.Protocols.SoapHeaderAttribute("WMHeaderValue")]
            public System.Guid[] MapFromIds(IdType[] idsToMap, MapIdFrom fromIdType){
                return ((System.Guid[])(this.Invoke("MapFromIds", new object[]{idsToMap, fromIdType})[0]));
            }
        }
    }
}
