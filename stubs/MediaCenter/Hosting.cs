// Stand-in for the media center host (Microsoft.MediaCenter, .Hosting, .Guide, .GuidePlatform,
// .TV.Pvr and ehiProxy) that SolmeTo runs in: only the members the add-in calls, and a plain text
// renderer in place of the host's. A page the add-in goes to is printed from its markup (the
// resx:// resource names the model properties to show): its lists, choices and commands are
// numbered, and a typed number invokes that item or command, other typed text goes into the
// page's editable text; after each line the page is printed again. PlayMedia prints what it would play.
// The recorder serves the recordings listed in recordings.txt, the changer the discs listed in
// changers.txt (both in the current folder, described in the README). The disc drive is a plain
// stand-in too: typed "/arrive <drive>" or "/remove <drive>" broadcasts the volume message
// (WM_DEVICECHANGE) to the windows, as Windows does when a disc is inserted or removed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.MediaCenter.Guide;
using Microsoft.MediaCenter.GuidePlatform;
using Microsoft.MediaCenter.UI;
using ehiProxy;

namespace Microsoft.MediaCenter
{
    public enum MediaType
    {
        Audio,
        Dvd,
        Video,
        TV
    }

    public class MediaCenterEnvironment
    {
        private readonly Dictionary<string, object> m_capabilities = new Dictionary<string, object> { { "VideoRenderer", true } };

        public Dictionary<string, object> Capabilities
        {
            get { return m_capabilities; }
        }

        /// <summary>The changers and their discs, from changers.txt: a line a disc, "drive TAB disc id".</summary>
        public List<MediaChanger> MediaChangers
        {
            get
            {
                var changers = new List<MediaChanger>();
                if (!File.Exists("changers.txt"))
                    return changers;
                foreach (string[] fields in File.ReadAllLines("changers.txt").Where(l => l.Trim().Length > 0).Select(l => l.Split('\t')))
                {
                    var changer = changers.FirstOrDefault(c => c.Drive == fields[0]);
                    if (changer == null)
                        changers.Add(changer = new MediaChanger(fields[0]));
                    changer.Discs.Add(new ChangerDisc(changer, fields[1]));
                }
                return changers;
            }
        }

        public bool PlayMedia(MediaType mediaType, object media, bool addToQueue)
        {
            Hosting.AddInHost.Current.Output.WriteLine("PlayMedia {0}: {1}", mediaType, media);
            return true;
        }
    }

    public class MediaChanger
    {
        internal MediaChanger(string drive)
        {
            Drive = drive;
            DvdDrive = new DriveInfo(drive);
            Discs = new List<ChangerDisc>();
        }

        internal string Drive { get; }

        public DriveInfo DvdDrive { get; }

        public List<ChangerDisc> Discs { get; }
    }
}

namespace Microsoft.MediaCenter.Hosting
{
    public interface IAddInModule
    {
        void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo);

        void Uninitialize();
    }

    public interface IAddInEntryPoint : IAddInModule
    {
        void Launch(AddInHost host);
    }

    /// <summary>The host an add-in runs in; the program that loads the add-in creates it.</summary>
    public class AddInHost
    {
        public AddInHost(TextWriter output)
        {
            Output = output;
            MediaCenterEnvironment = new MediaCenterEnvironment();
            RecorderManager = new RecorderManager();
            ApplicationContext = new ApplicationContext();
            Current = this;
        }

        public static AddInHost Current { get; private set; }

        /// <summary>Where the text renderer and the player write.</summary>
        public TextWriter Output { get; }

        public MediaCenterEnvironment MediaCenterEnvironment { get; }

        public RecorderManager RecorderManager { get; }

        public ApplicationContext ApplicationContext { get; }

        /// <summary>The add-in's session, once it has gone to a page.</summary>
        public Session Session { get; internal set; }
    }

    public class ApplicationContext
    {
        public bool IsClosed { get; private set; }

        public void CloseApplication()
        {
            IsClosed = true;
            AddInHost.Current.Output.WriteLine("Application closed.");
        }
    }

    /// <summary>The pages the add-in went to, the newest shown by the text renderer.</summary>
    public class Session
    {
        private readonly Stack<KeyValuePair<string, object>> m_pages = new Stack<KeyValuePair<string, object>>();
        private readonly List<Action> m_actions = new List<Action>();
        private EditableText m_text;
        private bool m_rendered;

        public Session()
        {
            AddInHost.Current.Session = this;
        }

        /// <summary>The model of the page shown.</summary>
        public object CurrentPage
        {
            get { return m_pages.Count == 0 ? null : m_pages.Peek().Value; }
        }

        public void GoToPage(string source, IDictionary<string, object> uiProperties)
        {
            m_pages.Push(new KeyValuePair<string, object>(source, uiProperties.Values.FirstOrDefault()));
            Render();
        }

        public void BackPage()
        {
            if (m_pages.Count > 1)
                m_pages.Pop();
            Render();
        }

        /// <summary>Handles one typed line: a number invokes, other text is typed; then the page is printed again.</summary>
        public void Input(string line)
        {
            int number;
            m_rendered = false;
            if (line.StartsWith("/arrive ") || line.StartsWith("/remove "))
                DiscDrive.Broadcast(line.StartsWith("/arrive "), line.Substring(8).Trim());
            else if (int.TryParse(line.Trim(), out number) && number >= 1 && number <= m_actions.Count)
                m_actions[number - 1]();
            else if (line.Trim().Length > 0 && m_text != null)
                m_text.Value = line.Trim();
            if (!m_rendered && !AddInHost.Current.ApplicationContext.IsClosed)
                Render();
        }

        /// <summary>Prints the page shown from its markup: each Show element names a model property.</summary>
        public void Render()
        {
            TextWriter output = AddInHost.Current.Output;
            m_rendered = true;
            m_actions.Clear();
            m_text = null;
            string source = m_pages.Peek().Key;
            object model = CurrentPage;
            string[] parts = source.Substring("resx://".Length).Split('/');
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            var markup = new XmlDocument();
            markup.LoadXml(System.Text.Encoding.UTF8.GetString((byte[])new ResourceManager(parts[1], assembly).GetObject(parts[2])));

            output.WriteLine("==== {0} ====", markup.DocumentElement.SelectSingleNode("UI").Attributes["Name"].Value);
            foreach (XmlElement show in markup.SelectNodes("//Show"))
            {
                object value = Evaluate(model, show.GetAttribute("Property"));
                if (show.HasAttribute("Visible") && !(bool)Transformer(assembly, show.GetAttribute("Visible")).Transform(value))
                    continue;
                if (show.HasAttribute("Transformer"))
                    value = Transformer(assembly, show.GetAttribute("Transformer")).Transform(value);
                if (value == null || value as string == "")
                    continue;
                string label = show.GetAttribute("Label");
                output.Write(label.Length > 0 ? label + ": " : "");
                if (value is Choice)
                {
                    var choice = (Choice)value;
                    for (int i = 0; i < choice.Options.Count; i++)
                    {
                        int index = i;
                        m_actions.Add(() => choice.ChosenIndex = index);
                        output.Write("{0}[{1}] {2} ", i == choice.ChosenIndex ? "*" : "", m_actions.Count, choice.Options[i]);
                    }
                    output.WriteLine();
                }
                else if (value is EditableText)
                {
                    m_text = (EditableText)value;
                    output.WriteLine("\"{0}\" (type text)", m_text.Value);
                }
                else if (value is IList)
                {
                    output.WriteLine();
                    foreach (object item in (IList)value)
                        output.WriteLine("  " + Item(item));
                }
                else
                    output.WriteLine(Item(value));
            }
        }

        private string Item(object item)
        {
            var command = item as ICommand;
            if (command == null)
                return Convert.ToString(item);
            m_actions.Add(command.Invoke);
            PropertyInfo focus = item.GetType().GetProperty("Focus"), moretext = item.GetType().GetProperty("MoreText");
            string more = moretext == null ? "" : (string)moretext.GetValue(item);
            return string.Format("{0}[{1}] {2}{3}", focus != null && (bool)focus.GetValue(item) ? "> " : "", m_actions.Count, command.Description, more.Length > 0 ? "  (" + more + ")" : "");
        }

        private static object Evaluate(object model, string path)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (string name in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (model == null)
                    return null;
                PropertyInfo property = model.GetType().GetProperty(name, all);
                model = property != null ? property.GetValue(model) : model.GetType().GetField(name, all).GetValue(model);
            }
            return model;
        }

        private static ITransformer Transformer(Assembly assembly, string type)
        {
            return (ITransformer)Activator.CreateInstance(assembly.GetType(type, true), true);
        }
    }
}

namespace Microsoft.MediaCenter
{
    /// <summary>
    /// The disc drive stand-in: tells the windows that a disc arrived in or left a drive.
    /// </summary>
    public static class DiscDrive
    {
        private const int WM_DEVICECHANGE = 0x0219, DBT_DEVICEARRIVAL = 0x8000, DBT_DEVICEREMOVECOMPLETE = 0x8004, DBT_DEVTYP_VOLUME = 2;

        /// <summary>
        /// Sends DEV_BROADCAST_VOLUME for the drive: its unit is its letter (A: is 0), or where drives
        /// have no letters (Unix) its place among the mounted volumes (DriveInfo.GetDrives).
        /// </summary>
        public static void Broadcast(bool arrival, string drive)
        {
            int unit = Path.DirectorySeparatorChar == '/'
                ? Array.FindIndex(DriveInfo.GetDrives(), d => d.Name == drive.TrimEnd('/') || d.Name == drive)
                : char.ToUpperInvariant(drive[0]) - 'A';
            if (unit < 0)
            {
                Hosting.AddInHost.Current.Output.WriteLine("no such drive: " + drive);
                return;
            }
            IntPtr volume = Marshal.AllocHGlobal(20);
            try
            {
                foreach (int i in new[] { 0, 1, 2, 3, 4 })
                    Marshal.WriteInt32(volume, i * 4, new[] { 20, DBT_DEVTYP_VOLUME, 0, 1 << unit, 0 }[i]);
                Type window = typeof(System.Windows.Forms.NativeWindow);
                var windows = (Hashtable)window.GetField("window_collection", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                MethodInfo dispatch = window.GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Static);
                object message = Enum.ToObject(dispatch.GetParameters()[1].ParameterType, WM_DEVICECHANGE);
                IntPtr[] handles;
                lock (windows.SyncRoot)
                    handles = windows.Keys.Cast<IntPtr>().ToArray();
                foreach (IntPtr handle in handles)
                    dispatch.Invoke(null, new object[] { handle, message, new IntPtr(arrival ? DBT_DEVICEARRIVAL : DBT_DEVICEREMOVECOMPLETE), volume });
            }
            finally
            {
                Marshal.FreeHGlobal(volume);
            }
        }
    }
}

namespace Microsoft.MediaCenter.Guide
{
    public class ProgramScheduleItem
    {
        public string ProgramId { get; set; }
        public string ProgramTitle { get; set; }
        public string EpisodeTitle { get; set; }
        public string SeriesTitle { get; set; }
        public double RecordingDuration { get; set; }
        public DateTime StartTime { get; set; }
        public string StationCallSign { get; set; }
    }
}

namespace Microsoft.MediaCenter.GuidePlatform
{
    using Microsoft.MediaCenter.TV.Pvr;

    public class RecorderManager
    {
        public RecordingScheduleManager RecordingScheduleManager { get; } = new RecordingScheduleManager();
    }
}

namespace Microsoft.MediaCenter.TV.Pvr
{
    /// <summary>
    /// The recordings in recordings.txt, a line each: guide id, title, episode title, minutes,
    /// start (yyyy-MM-dd HH:mm), channel, recorded content path; tab-separated.
    /// </summary>
    public class RecordingScheduleManager
    {
        public List<IRecordingScheduleItem> RecordedContent
        {
            get
            {
                if (!File.Exists("recordings.txt"))
                    return new List<IRecordingScheduleItem>();
                return File.ReadAllLines("recordings.txt").Where(l => l.Trim().Length > 0)
                    .Select(l => (IRecordingScheduleItem)new Recording(l.Split('\t'))).ToList();
            }
        }

        public IRecordingScheduleItem SearchRecordedContent(string guideId)
        {
            return RecordedContent.FirstOrDefault(r => r.GuideId == guideId);
        }

        private class Recording : IRecordingScheduleItem
        {
            internal Recording(string[] f)
            {
                DateTime start = DateTime.ParseExact(f[4], "yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                GuideId = f[0];
                Title = f[1];
                Date = start;
                RecordedContentUrl = f[6];
                ProgramScheduleItem = new ProgramScheduleItem
                {
                    ProgramId = f[0], ProgramTitle = f[1], SeriesTitle = f[1], EpisodeTitle = f[2],
                    RecordingDuration = double.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture), StartTime = start, StationCallSign = f[5],
                };
            }

            public string GuideId { get; }
            public string Title { get; }
            public DateTime Date { get; }
            public string RecordedContentUrl { get; }
            public ProgramScheduleItem ProgramScheduleItem { get; }
        }
    }
}

namespace ehiProxy
{
    using Microsoft.MediaCenter;

    public interface IRecordingScheduleItem
    {
        string GuideId { get; }
        string Title { get; }
        DateTime Date { get; }
        string RecordedContentUrl { get; }
        ProgramScheduleItem ProgramScheduleItem { get; }
    }

    /// <summary>A disc in a changer slot; DiscId is the GUID its backup and content data go by.</summary>
    public class ChangerDisc
    {
        internal ChangerDisc(MediaChanger changer, string discId)
        {
            Changer = changer;
            DiscId = discId;
        }

        public MediaChanger Changer { get; }

        public string DiscId { get; }
    }
}
