// The host's part for the SolmeTo add-in, as the media center host does it: loads SolmeTo.dll,
// calls Initialize and Launch on the entry point named on the command line (ByType or
// ByDateAdded), then hands each typed line to the host stand-in's text renderer until the add-in
// closes or the input ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.MediaCenter.Hosting;

internal static class HostExample
{
    private static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: mono HostExample.exe ByType|ByDateAdded");
            return 2;
        }
        var host = new AddInHost(Console.Out);
        Assembly addin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolmeTo.dll"));
        var entry = (IAddInEntryPoint)Activator.CreateInstance(addin.GetType("SolmeTo." + args[0], true));
        entry.Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
        entry.Launch(host);
        string line;
        while (!host.ApplicationContext.IsClosed && (line = Console.ReadLine()) != null)
            host.Session.Input(line);
        entry.Uninitialize();
        return 0;
    }
}
