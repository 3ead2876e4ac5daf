using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;

namespace SolmeTo
{
/// <summary>
///  Add-in main entry point.
/// </summary>
public class ByType : IAddInEntryPoint 
{
    private Session _currentSession;
    /// <summary>
    /// This is the first call made to the add-in.
    /// </summary>
    /// <param name="appInfo"> startup app info. </param>
    /// <param name="entryPointInfo"> entry point info. </param>
    public void Initialize(Dictionary<String, object> appInfo,Dictionary<String, object> entryPointInfo)
    { 
        Log.Initialise("SolmeTo");
    }

        
    /// <summary>
    /// Add-in shut-down hook.
    /// </summary>
    public void Uninitialize()
    {
    }

    /// <summary>
    /// Startup call used to launch the app.
    /// </summary>
    /// <param name="host"> host for returning the results. </param>
    public void Launch(AddInHost host)
    {
        // the library by type
        _currentSession = AddInCommon.GoToBrowseLibraryPage(0);
    }

    /// <summary>
    /// For debugging.
    /// </summary>
    /// <returns>Version string</returns>
    private static string Version_String()
    {
      // Returns a fixed label rather than an assembly version, so it does not change between
      // builds.
      return "MsgManagerByType";
    }
    // End Class ByType
    }
}
