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
		DeviceNotifier _dn;

		#endregion

		/// <summary>
		/// The pivot argument is an int that selects the starting pivot, matching BuildPivots(int).
		/// </summary>
		internal BrowseLibraryPage(int pivot)
		{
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

		void BuildPivots(int pivot)
		{
		}

		void RefreshMovieList()
		{
		}

		void LoadMovieList(object state)
		{
		}

		/// <summary>
		/// Depth limits how many folder levels are searched. Currently this always returns null.
		/// </summary>
		List<String> FindMovieFolders(String folder, Int32 depth)
		{
			return (null);
		}

		void UniquePathTimerCallback(object state)
		{
		}

		void RefreshMovieListTimerCallback(object state)
		{
		}

		void DebounceMovieListLocationCallback(object state)
		{
		}

		void PopulateTitleList(object state)
		{
		}

		void PopulateYearList(object state)
		{
		}

		void PopulateGenreList(object state)
		{
		}

		void PopulateStudioList(object state)
		{
		}

		void RefreshUniquePaths(object state)
		{
		}

		/// <summary>
		/// All four Sort methods currently return null rather than a sorted set.
		/// </summary>
		ArrayListDataSet SortByTitle(ArrayListDataSet movies)
		{
			return (null);
		}

		ArrayListDataSet SortByYear(ArrayListDataSet movies)
		{
			return (null);
		}

		ArrayListDataSet SortByGenre(ArrayListDataSet movies)
		{
			return (null);
		}

		ArrayListDataSet SortByStudio(ArrayListDataSet movies)
		{
			return (null);
		}

		/// <summary>
		/// Receives only the drive string, not the DriveType that DeviceNotifier supplies.
		/// </summary>
		void HandleMediaArrived(String drive)
		{
		}

		void HandleMediaRemoved(String drive)
		{
		}

		void HandleMovieInvoked(object sender, EventArgs args)
		{
		}

		void HandleChosenChanged(IPropertyObject sender, String property)
		{
		}

		void HandleJumpInListTextChanged(IPropertyObject sender, String property)
		{
		}

		void AddDiscMovie(object state)
		{
		}

		void RemoveDiscMovie(object state)
		{
		}

		void FinishPageRealized(object state)
		{
		}

		void HandleFocusChanged(IPropertyObject sender, String property)
		{
		}

		void HandleBackCommand(object sender, EventArgs args)
		{
		}

		void HandlePageUpCommand(object sender, EventArgs args)
		{
		}

		void HandlePageDownCommand(object sender, EventArgs args)
		{
		}

		void HandleRefreshCommand(object sender, EventArgs args)
		{
		}
	}
}
