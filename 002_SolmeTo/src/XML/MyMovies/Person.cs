using System.Xml.Serialization;

namespace SolmeTo.XML.MyMovies
{
      /// <summary>
      /// Serialized by XmlSerializer, which needs a public parameterless constructor and public
      /// read/write properties; removing a setter would stop that element from being read.
      /// </summary>
      public class Person 
    {
        private string _name;
        private string _type;
        private string _role;
       
        /// <summary>
        /// Set/Get: Name of the person
        /// </summary>
        [XmlElement("Name")] 
        public string Name
        {
            // Stays null when the Name element is absent from the XML.
            get {return _name;} 
            set { _name = value;} 
        }

        /// <summary>
        /// Set/Get: type.
        /// </summary>
        [XmlElement("Type")] 
        public string Type
        {
            get {return _type;} 
            set { _type = value;} 
        }

        /// <summary>
        /// Set/Get: role.
        /// </summary>
        [XmlElement("Role")] 
        public string Role
        {
            get {return _role;} 
            set { _role = value;} 
        }
    // End Person
    }
}
