using System;
using System.Windows.Forms;
using System.Runtime;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Extensibility;
using System.Collections.Generic;
using System.Management;
using System.ServiceProcess;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;
using BranonorMovieLoader;
using System.Resources;
using ehiProxy;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Web;
using System.Net.NetworkInformation;
using Microsoft.MediaCenter.Hosting;
using System.Collections;
using System.IO;
using System.Linq;

namespace SolmeTo
{
	/// <summary>
	/// Library browsing page. It keeps separate title, year, genre and studio lists and uses three
	/// thread-pool timers for refresh work.
	/// </summary>
	[MarkupVisible]
	class BrowseLibraryPage : ModelItem
	{
	    #region Protected members

		bool _wait_cursor = false;

		// Movie library information
		ArrayListDataSet _movies = null;
		GalleryPivot _biglist = null;

		// List PIVOT
		EditableText _jump_in_list_text;

		// Movie lists
		List<Movie> _title_list;
		List<Movie> _year_list;
		List<Movie> _genre_list;
		List<Movie> _studio_list;

		/// <summary>
		/// System.Threading.Timer callbacks run on pool threads, not on the Media Center UI thread.
		/// </summary>
		System.Threading.Timer _unique_path_timer = null;
		System.Threading.Timer _refresh_movie_list_timer = null;
		System.Threading.Timer _debounce_movie_list_location_timer = null;

		MediaCenterEnvironment _mediaCenter = null;
		Boolean _realized_page = false;
		Boolean _active_target = false;
		/// <summary>
		/// These flags record disc insert and removal events independently, so each one can be
		/// tracked on its own.
		/// </summary>
		Boolean _drive_insert_event = false;
		Boolean _drive_remove_event = false;
		Boolean _running_unique_refresh = false;
		Microsoft.MediaCenter.Hosting.ApplicationContext _app_context = null;

		// Hardware notifier
		DeviceNotifier _device_notifier;

		// Movie folders from the settings, each once
		List<String> _unique_paths = new List<String>();
		ArrayListDataSet _commands = null;
		readonly Object _lock = new Object();

		const Int32 PageSize = 10;
		const Int32 UniquePathPeriod = 60000;
		const Int32 JumpInListDelay = 300;
		const Int32 ResortDelay = 500;

		#endregion

		/// <summary>
		/// The pivot argument is an int that selects the starting pivot, matching BuildPivots(int):
		/// 0 by type, 1 by date added, 2 title, 3 year, 4 genre, 5 studio.
		/// </summary>
		internal BrowseLibraryPage(int pivot)
		{
			_mediaCenter = AddInHost.Current.MediaCenterEnvironment;
			_app_context = AddInHost.Current.ApplicationContext;
			_jump_in_list_text = new EditableText(this, "Jump in list");
			_jump_in_list_text.PropertyChanged += HandleJumpInListTextChanged;
			_commands = new ArrayListDataSet(this);
			_commands.Add(new CommandButton(this, "Back", HandleBackCommand));
			_commands.Add(new CommandButton(this, "Page up", HandlePageUpCommand));
			_commands.Add(new CommandButton(this, "Page down", HandlePageDownCommand));
			_commands.Add(new CommandButton(this, "Refresh", HandleRefreshCommand));
			_debounce_movie_list_location_timer = new System.Threading.Timer(DebounceMovieListLocationCallback);
			_refresh_movie_list_timer = new System.Threading.Timer(RefreshMovieListTimerCallback);
			Movie.GlobalChangedResort += delegate { _refresh_movie_list_timer.Change(ResortDelay, Timeout.Infinite); };
			Movie.GlobalChanged += HandleMovieChanged;
			_device_notifier = new DeviceNotifier();
			_device_notifier.MediaArrived += delegate(object o, String drive, DriveType type) { HandleMediaArrived(drive); };
			_device_notifier.MediaRemoved += delegate(object o, String drive, DriveType type) { HandleMediaRemoved(drive); };

			BuildPivots(pivot);
			RefreshUniquePaths(null);
			RefreshMovieList();
			FinishPageRealized(null);
		}

		[MarkupVisible]
		internal Boolean WaitCursor
		{
			get
			{
				return (_wait_cursor);
			}
			// A plain setter with no change notification is raised here.
			set
			{
				_wait_cursor = value;
			}
		}

		[MarkupVisible]
		internal GalleryPivot GalleryPivot
		{
			get
			{
				return (_biglist);
			}
			set
			{
				_biglist = value;
			}
		}

		[MarkupVisible]
		internal EditableText JumpInListText
		{
			get
			{
				return (_jump_in_list_text);
			}
		}

		/// <summary>
		/// Back, Page up, Page down and Refresh.
		/// </summary>
		[MarkupVisible]
		internal ArrayListDataSet Commands
		{
			get
			{
				return (_commands);
			}
		}

		void BuildPivots(int pivot)
		{
			_biglist = new GalleryPivot(this, "Movies", new ArrayList { "type", "date added", "title", "year", "genre", "studio" });
			_biglist.ChosenIndex = pivot;
			_biglist.PropertyChanged += HandleChosenChanged;
		}

		void RefreshMovieList()
		{
			WaitCursor = true;
			LoadMovieList(null);
		}

		/// <summary>
		/// Finds every movie: the movie folders' backups, BD and HD DVD folders, the changers' discs,
		/// the discs in drives and the recordings. One that fails is logged and passed over.
		/// </summary>
		void LoadMovieList(object state)
		{
			ArrayListDataSet movies = new ArrayListDataSet(this);
			foreach (String path in _unique_paths)
				foreach (String folder in FindMovieFolders(path, Settings.FolderSearchDepth))
					AddMovie(movies, () => MovieFactory.CreateFromFolder(folder));
			foreach (MediaChanger changer in _mediaCenter.MediaChangers)
				foreach (ChangerDisc disc in changer.Discs)
					AddMovie(movies, () => MovieFactory.CreateFromChangerDisc(disc));
			foreach (DriveInfo drive in DriveInfo.GetDrives())
				if (drive.DriveType == DriveType.CDRom && drive.IsReady)
					AddMovie(movies, () => MovieFactory.CreateFromDiscInDrive(drive));
			foreach (IRecordingScheduleItem item in AddInHost.Current.RecorderManager.RecordingScheduleManager.RecordedContent)
				AddMovie(movies, () => MovieFactory.CreateFromIRecordingScheduleItem(item));

			lock (_lock)
			{
				_movies = movies;
				PopulateLists();
			}
			WaitCursor = false;
		}

		/// <summary>
		/// Adds a movie unless creating it fails or a movie of its GUID is listed already.
		/// </summary>
		static void AddMovie(ArrayListDataSet movies, Func<Movie> create)
		{
			try
			{
				Movie movie = create();
				if (movie != null && !movies.Cast<Movie>().Any(listed => listed.MovieGuid == movie.MovieGuid))
					movies.Add(movie);
			}
			catch (Exception e)
			{
				Log.WriteEntry(1, e);
			}
		}

		void PopulateLists()
		{
			PopulateTitleList(null);
			PopulateYearList(null);
			PopulateGenreList(null);
			PopulateStudioList(null);
			ShowPivot();
		}

		/// <summary>
		/// Depth limits how many folder levels are searched: a GUID-named folder (a DVD backup) or
		/// one holding a BD or HD DVD folder is a movie folder, others are searched one level less deep.
		/// </summary>
		List<String> FindMovieFolders(String folder, Int32 depth)
		{
			List<String> found = new List<String>();
			if (depth <= 0 || !Directory.Exists(folder))
				return (found);
			foreach (String subfolder in Directory.GetDirectories(folder).OrderBy(name => name, StringComparer.OrdinalIgnoreCase))
			{
				Guid guid;
				if (Guid.TryParse(Path.GetFileName(subfolder), out guid) || Settings.MovieSearchTypes.Any(type => Directory.Exists(Path.Combine(subfolder, type))))
					found.Add(subfolder);
				else
					found.AddRange(FindMovieFolders(subfolder, depth - 1));
			}
			return (found);
		}

		void UniquePathTimerCallback(object state)
		{
			if (!_running_unique_refresh)
				RefreshUniquePaths(state);
		}

		/// <summary>
		/// Sorts the lists again after titles changed.
		/// </summary>
		void RefreshMovieListTimerCallback(object state)
		{
			lock (_lock)
				PopulateLists();
		}

		/// <summary>
		/// Moves the focus to the first movie whose title starts with the text typed.
		/// </summary>
		void DebounceMovieListLocationCallback(object state)
		{
			String text = _jump_in_list_text.Value.Trim();
			if (text.Length == 0)
				return;
			lock (_lock)
			{
				CommandButton button = _biglist.Content.Cast<CommandButton>().FirstOrDefault(item =>
					((Movie)item.Item).Title.StartsWith(text, StringComparison.OrdinalIgnoreCase)
					|| StringUtilities.StripPrefixes(((Movie)item.Item).Title).StartsWith(text, StringComparison.OrdinalIgnoreCase));
				if (button != null)
					button.Focus = true;
			}
		}

		void PopulateTitleList(object state)
		{
			_title_list = SortByTitle(_movies).Cast<Movie>().ToList();
		}

		void PopulateYearList(object state)
		{
			_year_list = SortByYear(_movies).Cast<Movie>().ToList();
		}

		void PopulateGenreList(object state)
		{
			_genre_list = SortByGenre(_movies).Cast<Movie>().ToList();
		}

		void PopulateStudioList(object state)
		{
			_studio_list = SortByStudio(_movies).Cast<Movie>().ToList();
		}

		/// <summary>
		/// Reads the movie folders from the settings, each once; from the timer, a change loads the
		/// movie list again.
		/// </summary>
		void RefreshUniquePaths(object state)
		{
			_running_unique_refresh = true;
			try
			{
				List<String> paths = Settings.MovieFolders.Select(name => HKCU.ReadSZ(Settings.RootKey, name, ""))
					.Where(path => path.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
				bool changed = !paths.SequenceEqual(_unique_paths, StringComparer.OrdinalIgnoreCase);
				_unique_paths = paths;
				if (changed && state != null)
					RefreshMovieList();
			}
			finally
			{
				_running_unique_refresh = false;
			}
		}

		/// <summary>
		/// Each Sort method returns a sorted copy of the set.
		/// </summary>
		ArrayListDataSet SortByTitle(ArrayListDataSet movies)
		{
			return (Sort(movies, new MovieTitleComparer()));
		}

		ArrayListDataSet SortByYear(ArrayListDataSet movies)
		{
			return (Sort(movies, new MovieYearComparer()));
		}

		ArrayListDataSet SortByGenre(ArrayListDataSet movies)
		{
			return (Sort(movies, Comparer<Object>.Create((x, y) => ThenByTitle(((Movie)x).Genre, ((Movie)y).Genre, x, y))));
		}

		ArrayListDataSet SortByStudio(ArrayListDataSet movies)
		{
			return (Sort(movies, Comparer<Object>.Create((x, y) => ThenByTitle(((Movie)x).Studio, ((Movie)y).Studio, x, y))));
		}

		static int ThenByTitle(String a, String b, Object x, Object y)
		{
			int result = String.Compare(a, b, StringComparison.OrdinalIgnoreCase);
			return (result != 0 ? result : new MovieTitleComparer().Compare(x, y));
		}

		ArrayListDataSet Sort(ArrayListDataSet movies, IComparer comparer)
		{
			ArrayListDataSet sorted = new ArrayListDataSet(this);
			sorted.AddRange(movies);
			sorted.Sort(comparer);
			return (sorted);
		}

		/// <summary>
		/// Shows the chosen pivot's movies, each a button with the pivot's detail, the first focused.
		/// </summary>
		void ShowPivot()
		{
			IEnumerable<Movie> movies;
			switch (_biglist.ChosenIndex)
			{
				case 0: movies = Sort(_movies, new MovieTypeComparer()).Cast<Movie>(); break;
				case 1: movies = Sort(_movies, new MovieDateAddedComparer()).Cast<Movie>(); break;
				case 2: movies = _title_list; break;
				case 3: movies = _year_list; break;
				case 4: movies = _genre_list; break;
				default: movies = _studio_list; break;
			}
			Object focused = _biglist.Content.Cast<CommandButton>().Where(button => button.Focus).Select(button => button.Item).FirstOrDefault();
			ArrayListDataSet content = new ArrayListDataSet(this);
			foreach (Movie movie in movies)
			{
				String[] details = { movie.Type.ToString(), movie.DateAdded.ToString("yyyy-MM-dd"), movie.Year, movie.Year, movie.Genre, movie.Studio };
				CommandButton button = new CommandButton(this, movie.Title, details[_biglist.ChosenIndex], movie, HandleMovieInvoked);
				button.PropertyChanged += HandleFocusChanged;
				content.Add(button);
			}
			if (content.Count > 0)
				(content.Cast<CommandButton>().FirstOrDefault(button => button.Item == focused) ?? (CommandButton)content[0]).Focus = true;
			_biglist.Content = content;
		}

		/// <summary>
		/// Moves the focus by a number of movies, within the list.
		/// </summary>
		void MoveFocus(int by)
		{
			lock (_lock)
			{
				ArrayListDataSet content = _biglist.Content;
				if (content.Count == 0)
					return;
				int focused = content.Cast<CommandButton>().ToList().FindIndex(button => button.Focus);
				((CommandButton)content[Math.Max(0, Math.Min(content.Count - 1, focused + by))]).Focus = true;
			}
		}

		/// <summary>
		/// Receives only the drive string, not the DriveType that DeviceNotifier supplies.
		/// </summary>
		void HandleMediaArrived(String drive)
		{
			_drive_insert_event = true;
			AddDiscMovie(drive);
		}

		void HandleMediaRemoved(String drive)
		{
			_drive_remove_event = true;
			RemoveDiscMovie(drive);
		}

		/// <summary>
		/// A listed movie changed: the lists show it again.
		/// </summary>
		void HandleMovieChanged(Movie movie)
		{
			lock (_lock)
				if (_movies != null && _movies.Contains(movie))
					PopulateLists();
		}

		/// <summary>
		/// Choosing a movie shows its details page.
		/// </summary>
		void HandleMovieInvoked(object sender, EventArgs args)
		{
			Movie movie = (Movie)((CommandButton)sender).Item;
			AddInCommon.g_session.GoToPage("resx://SolmeTo/SolmeTo.Resources/MovieDetailsPage", new Dictionary<String, Object> { { "Page", new MovieDetailsPage(movie, _movies) } });
		}

		void HandleChosenChanged(IPropertyObject sender, String property)
		{
			if (property == "Chosen")
				lock (_lock)
					ShowPivot();
		}

		void HandleJumpInListTextChanged(IPropertyObject sender, String property)
		{
			if (property == "Value")
				_debounce_movie_list_location_timer.Change(JumpInListDelay, Timeout.Infinite);
		}

		/// <summary>
		/// Adds the movie of the disc in a drive.
		/// </summary>
		void AddDiscMovie(object state)
		{
			lock (_lock)
			{
				AddMovie(_movies, () => MovieFactory.CreateFromDiscInDrive(new DriveInfo((String)state)));
				PopulateLists();
				_drive_insert_event = false;
			}
		}

		/// <summary>
		/// Drops the movies of the disc that left a drive.
		/// </summary>
		void RemoveDiscMovie(object state)
		{
			lock (_lock)
			{
				foreach (Movie movie in _movies.Cast<Movie>().Where(movie => String.Equals(movie.FolderName, (String)state, StringComparison.OrdinalIgnoreCase)).ToList())
					_movies.Remove(movie);
				PopulateLists();
				_drive_remove_event = false;
			}
		}

		/// <summary>
		/// Once the page is shown: the movie folders are checked for changes from now on.
		/// </summary>
		void FinishPageRealized(object state)
		{
			_realized_page = true;
			_unique_path_timer = new System.Threading.Timer(UniquePathTimerCallback, this, UniquePathPeriod, UniquePathPeriod);
		}

		/// <summary>
		/// One movie has the focus: the one that took it last.
		/// </summary>
		void HandleFocusChanged(IPropertyObject sender, String property)
		{
			if (property != "Focus" || !((CommandButton)sender).Focus)
				return;
			foreach (CommandButton button in _biglist.Content)
				if (button != sender)
					button.Focus = false;
		}

		/// <summary>
		/// The browse page is the add-in's first page: back leaves the add-in.
		/// </summary>
		void HandleBackCommand(object sender, EventArgs args)
		{
			_unique_path_timer.Dispose();
			_app_context.CloseApplication();
		}

		void HandlePageUpCommand(object sender, EventArgs args)
		{
			MoveFocus(-PageSize);
		}

		void HandlePageDownCommand(object sender, EventArgs args)
		{
			MoveFocus(PageSize);
		}

		void HandleRefreshCommand(object sender, EventArgs args)
		{
			RefreshUniquePaths(null);
			RefreshMovieList();
		}
	}
}
