/*
 * Maps a DVD element and its children to objects through XmlSerializer. Plain properties bind to
 * child elements, and list properties bind to wrapper elements, such as a Genres element holding
 * repeated Genre items. Credit and Actor read their names from XML attributes. The properties
 * marked XmlIgnore are read-only shortcuts computed from the lists, such as the first genre or the
 * director credit; the serializer skips them, and they only work when the lists were filled in.
 */
#region Using directives

using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using System.Xml.Serialization;
using System.Xml;

using ehiProxy;
using Microsoft.Win32;
using System.Xml.Xsl;

#endregion

namespace SolmeTo.XML.DvdProfiler
{
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("DVD")]
    public class DVD
    {
        private string idField;

        private string titleField;

        /// <summary>
        /// The year is kept as text and exposed as MovieReleaseYear.
        /// </summary>
        private string productionYearField;

        /// <summary>
        /// The running time is kept as text and exposed as Duration, with no unit conversion here.
        /// </summary>
        private string runningTimeField;

        private string ratingField;

        private string[] genresField;

        private string overviewField;

        private string[] studiosField;

        private Actor[] actorsField;

        private Credit[] creditsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ProductionYear")]
        public string MovieReleaseYear
        {
            get
            {
                return this.productionYearField;
            }
            set
            {
                this.productionYearField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RunningTime")]
        public string Duration
        {
            get
            {
                return this.runningTimeField;
            }
            set
            {
                this.runningTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Rating")]
        public string MPAARating
        {
            get
            {
                return this.ratingField;
            }
            set
            {
                this.ratingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArray("Genres")]
        [System.Xml.Serialization.XmlArrayItem("Genre")]
        public string[] Genres
        {
            // Read from a Genres element with one Genre child per genre; when the document has no
            // Genres element, this stays null.
            get
            {
                return this.genresField;
            }
            set
            {
                this.genresField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public string Genre
        {
            get
            {
                // Needs at least one genre: a null or empty list makes this index throw.
                return this.Genres[0];
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Overview")]
        public string Synopsis
        {
            get
            {
                return this.overviewField;
            }
            set
            {
                this.overviewField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArray("Studios")]
        [System.Xml.Serialization.XmlArrayItem("Studio")]
        public string[] Studios
        {
            get
            {
                return this.studiosField;
            }
            set
            {
                this.studiosField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public string Studio
        {
            get
            {
                // Needs at least one studio, for the same reason as Genre.
                return this.Studios[0];
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArray("Actors")]
        [System.Xml.Serialization.XmlArrayItem("Actor")]
        public Actor[] Actors
        {
            get
            {
                return this.actorsField;
            }
            set
            {
                this.actorsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public string LeadPerformer
        {
            get
            {
                // Joins the first actor's names with one space, so FirstName Ann and LastName Lee
                // give "Ann Lee". A null name part is treated as empty, which leaves the space
                // beside the other part. Needs at least one actor.
                return this.Actors[0].FirstName + " " + this.Actors[0].LastName;
            }
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlArray("Credits")]
        [System.Xml.Serialization.XmlArrayItem("Credit")]
        public Credit[] Credits
        {
            get
            {
                return this.creditsField;
            }
            set
            {
                this.creditsField = value;
            }
        }
        

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public string Director
        {
            // This takes the first credit whose CreditType is Director; none gives an empty name.
            get
            {
                // A null Credits array, left by a document with no Credits element, makes
                // Array.Find throw ArgumentNullException.
                Credit director = System.Array.Find(this.Credits, credit => credit.CreditType == "Director");
                return director == null ? "" : director.FirstName + " " + director.LastName;
            }
        }
    }

    /// <remarks/>
    public class Credit
    {
        private string firstNameField;

        private string lastNameField;

        /// <summary>
        /// Role text; the Director property matches it exactly and case-sensitively against
        /// "Director".
        /// </summary>
        private string creditTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute("FirstName")]
        public string FirstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute("LastName")]
        public string LastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute("CreditType")]
        public string CreditType
        {
            get
            {
                return this.creditTypeField;
            }
            set
            {
                this.creditTypeField = value;
            }
        }
    }

    /// <remarks/>
    public class Actor
    {
        /// <summary>
        /// Same FirstName and LastName attributes as Credit, with no role attribute.
        /// </summary>
        private string firstNameField;

        private string lastNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute("FirstName")]
        public string FirstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute("LastName")]
        public string LastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }
    }

}
