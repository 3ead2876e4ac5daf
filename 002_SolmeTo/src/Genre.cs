/*
 * Wraps genre records from the wsGD3 web service in a local Genre type that holds only the name.
 * Convert maps the array element by element into a new array of the same length and logs each
 * name.
 */
namespace SolmeTo
{
    public class Genre
    {
        public string GenreName;

        public Genre() { }

        public Genre(BranonorMovieLoader.wsGD3.Genre genre)
        {
            GenreName = genre.GenreName;
        }

        internal static Genre[] Convert(BranonorMovieLoader.wsGD3.Genre[] genres)
        {
            Genre[] array = new Genre[genres.GetLength(0)];

            for (int i = 0; i < genres.GetLength(0); i++)
            {
                array[i] = new Genre(genres[i]);
                AddInCommon.log.writeVerbose("Genre::Convert(): {0}", array[i].GenreName);
            }

            return array;
        }

    }
}
