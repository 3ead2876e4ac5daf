/*
 * Holds a disc's metadata in a form XmlSerializer can read and write under a root element named
 * "MDR-DVD". Each scalar property is a plain string backed by its own field and mapped to a child
 * element of the same name. The Titles property maps repeated "title" elements to a list of Title
 * objects. No value is parsed or checked, so whatever text the XML holds round-trips unchanged.
 */
namespace SolmeTo
{
    using System;
    using System.Xml.Serialization;
    using SolmeTo.MovieMetadata;
    using System.Xml;
    using System.Collections.Generic;
    
    /// <summary>
    /// XmlSerializer only accepts a document whose root element has this exact name.
    /// </summary>
    [XmlRoot("MDR-DVD")]
    public class MDRDVD
    {
		private string version;

		[XmlElement("version")]
		public string Version
		{
		    get
		    {
		        return this.version;
		    }
		    set
		    {
		        this.version = value;
		    }
		}

		private string dvdTitle;

		[XmlElement("dvdTitle")] 
		public string DvdTitle
		{
		    get
		    {
		        return this.dvdTitle;
		    }
		    set
		    {
		        this.dvdTitle = value;
		    }
		}

		private string studio;

		[XmlElement("studio")]
		public string Studio
		{
		    get
		    {
		        return this.studio;
		    }
		    set
		    {
		        this.studio = value;
		    }
		}
		private string leadPerformer;

		[XmlElement("leadPerformer")]
		public string LeadPerformer
		{
			get
			{
				return this.leadPerformer;
			}
			set
			{
				this.leadPerformer = value;
			}
		}

		private string director;

		[XmlElement("director")]
		public string Director
		{
			get
			{
				return this.director;
			}
			set
			{
				this.director = value;
			}
		}

		private string mPAARating;

		/// <summary>
		/// The element name keeps the capitals of the property, unlike the camel-case names of the
		/// other elements.
		/// </summary>
		[XmlElement("MPAARating")]
		public string MPAARating
		{
			get
			{
				return this.mPAARating;
			}
			set
			{
				this.mPAARating = value;
			}
		}

		private string language;

		[XmlElement("language")]
		public string Language
		{
			get
			{
				return this.language;
			}
			set
			{
				this.language = value;
			}
		}

		/// <summary>
		/// The year is kept as text and never parsed, so a blank or non-numeric year is stored as
		/// it is.
		/// </summary>
		private string movieReleaseYear;

		[XmlElement("movieReleaseYear")]
		public string MovieReleaseYear
		{
			get
			{
				return this.movieReleaseYear;
			}
			set
			{
				this.movieReleaseYear = value;
			}
		}

		/// <summary>
		/// The release date is also text, so its format is whatever the source XML used.
		/// </summary>
		private string releaseDate;

		[XmlElement("releaseDate")]
		public string ReleaseDate
		{
			get
			{
				return this.releaseDate;
			}
			set
			{
				this.releaseDate = value;
			}
		}

		private string genre;

		[XmlElement("genre")]
		public string Genre
		{
			get
			{
				return this.genre;
			}
			set
			{
				this.genre = value;
			}
		}

		private string largeCoverParams;

		[XmlElement("largeCoverParams")]
		public string LargeCoverParams
		{
			get
			{
				return this.largeCoverParams;
			}
			set
			{
				this.largeCoverParams = value;
			}
		}

		private string smallCoverParams;

		[XmlElement("smallCoverParams")]
		public string SmallCoverParams
		{
			get
			{
				return this.smallCoverParams;
			}
			set
			{
				this.smallCoverParams = value;
			}
		}

		private string dataProvider;

		[XmlElement("dataProvider")]
		public string DataProvider
		{
			get
			{
				return this.dataProvider;
			}
			set
			{
				this.dataProvider = value;
			}
		}

		/// <summary>
		/// The duration is unparsed text with no unit enforced here.
		/// </summary>
		private string duration;

		[XmlElement("duration")]
		public string Duration
		{
			get
			{
				return this.duration;
			}
			set
			{
				this.duration = value;
			}
		}

        /// <summary>
        /// Because the list carries XmlElement, each Title is written as its own "title" element
        /// directly under the root, with no wrapping element around the list.
        /// </summary>
        [XmlElement("title")]
        public List<Title> Titles { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public MDRDVD()
        {
        }

        /// <summary>
        /// Only the disc title is set, so the other strings stay null, and XmlSerializer leaves out
        /// null elements when writing; Titles also stays null, so no title elements are written.
        /// </summary>
        public MDRDVD(string title)
        {
            this.dvdTitle = title;
        }
    }
    }
