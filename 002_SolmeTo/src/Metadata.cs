using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SolmeTo
{
    /// <summary>
    /// An actor of a GD3 metadata file.
    /// </summary>
    public class Actor
    {
        public String Name;
        public String Role;
    }

    /// <summary>
    /// A studio of a GD3 metadata file.
    /// </summary>
    public class Studio
    {
        public String StudioName;
    }

    /// <summary>
    /// A title of an MDR-DVD file with its chapters.
    /// </summary>
    public class Title
    {
        [XmlElement("titleNum")]
        public string TitleNum;

        [XmlElement("chapter")]
        public List<Chapter> Chapters;
    }

    /// <summary>
    /// The metadata of a movie folder, whatever file format it was read from: FieldName names the
    /// format (the file's root element); each field ("Title", "Year", "Genre", "Studio", "Director",
    /// "Actor", ...) holds its values in the file's order.
    /// </summary>
    internal class METADATA
    {
        internal string FieldName = "";
        internal readonly Dictionary<string, List<string>> Values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string field, string value)
        {
            if (String.IsNullOrEmpty(field) || String.IsNullOrEmpty(value) || value.Trim().Length == 0)
                return;
            List<string> values;
            if (!Values.TryGetValue(field, out values))
                Values[field] = values = new List<string>();
            values.Add(value.Trim());
        }

        /// <summary>
        /// The first value of a field; "" when it has none.
        /// </summary>
        internal string this[string field]
        {
            get
            {
                List<string> values;
                return Values.TryGetValue(field, out values) ? values[0] : "";
            }
        }
    }
}
