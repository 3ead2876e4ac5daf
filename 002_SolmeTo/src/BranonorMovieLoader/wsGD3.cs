using System;

namespace BranonorMovieLoader.wsGD3
{
    /// <summary>
    /// A movie's metadata as the movie loader's GD3 metadata service hands it over.
    /// </summary>
    public class DVDMeta
    {
        public Actor[] Actors;
        public String Country;
        public Crew[] Crew;
        public String DiscDescription;
        public Genre[] Genres;
        public String MPAARating;
        public String Plot;
        public Int32 ProductionYear;
        public DateTime ReleaseDate;
        public Int32 RunningTime;
        public Studio[] Studios;
        public Subtitle[] Subtitles;
        public String Title;
        public String TitleSort;
        public String UPC;
    }

    public class Actor
    {
        public String Name;
        public String Role;
    }

    public class Crew
    {
        public String Name;
        public String Role;
    }

    public class Genre
    {
        public String GenreName;
    }

    public class Studio
    {
        public String StudioName;
    }

    public class Subtitle
    {
        public String Language;
    }
}
