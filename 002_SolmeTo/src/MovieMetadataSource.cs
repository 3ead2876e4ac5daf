namespace SolmeTo
{
    /// <summary>
    /// List of movie metadata sources.
    /// </summary>
    public enum MovieMetadataSource : int
    {
    /// <summary> TheMovieDB.org </summary>
    Tmdb = 0,
    /// <summary> BranonorMovieLoader</summary>
    Nml= 1,
    /// <summary> XBMC</summary>
    Xbmc = 2,
    /// <summary> MyMovies.dk</summary>
    MyMovies = 3,
    /// <summary> Local</summary>
    Local = 4
    };
}
// End of all SolmeTo
