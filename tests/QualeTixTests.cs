using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using qualeTix;
using Xunit;

namespace Tests
{
    /// <summary>The qualeTix service as mono-service hosts it: started, paused, continued and stopped.</summary>
    public class QualeTixService : Service
    {
        public static readonly string Uri = "ipc://" + Environment.MachineName + "qualeTix/ipc://" + Environment.MachineName + "qualeTix/server";

        public QualeTixService() { OnStart(null); }
        protected override void Dispose(bool disposing) { if (disposing) OnStop(); base.Dispose(disposing); }
        public void StopService() { OnStop(); }
        public void StartService() { OnStart(null); }
        public void PauseService() { OnPause(); }
        public void ContinueService() { OnContinue(); }
    }

    public class QualeTixTests : IClassFixture<QualeTixService>
    {
        private readonly QualeTixService m_service;
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qualetix-" + Guid.NewGuid().ToString("N"))).FullName;

        public QualeTixTests(QualeTixService service)
        {
            m_service = service;
        }

        internal static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        private string MakeFile(string relative, int size)
        {
            string path = Path.Combine(m_dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var data = new byte[size];
            new Random(size).NextBytes(data);
            File.WriteAllBytes(path, data);
            return path;
        }

        private static Dispatcher Remote()
        {
            return (Dispatcher)Activator.GetObject(typeof(Dispatcher), QualeTixService.Uri);
        }

        [Fact]
        public void ServiceIsPublished_PauseHoldsTheQueue_StopEndsTheThread()
        {
            var dispatcher = Remote();
            Assert.Equal(DispatcherState.Running, dispatcher.State);

            m_service.PauseService();
            Thread.Sleep(200); // the dispatch loop may be past its state check
            string source = MakeFile("held.bin", 1000);
            dispatcher.Submit(new Job("held", new List<CopyEntry> { new FileCopyEntry(source, source + ".copy") }));
            Thread.Sleep(500);
            Assert.False(File.Exists(source + ".copy"));
            Assert.Equal(DispatcherState.Paused, dispatcher.State);

            m_service.ContinueService();
            WaitFor(() => dispatcher.LastJob != null && dispatcher.LastJob.Name == "held");
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(source + ".copy"));

            m_service.StopService();
            Assert.Equal(DispatcherState.Stopped, dispatcher.State);
            m_service.StartService();
            Assert.Equal(DispatcherState.Running, dispatcher.State);
        }

        [Fact]
        public void FileJobIsCopied_AMissingSourceIsLoggedAndTheJobGoesOn()
        {
            var dispatcher = Remote();
            string first = MakeFile("a.bin", 200000), second = MakeFile("b.bin", 10);
            string missing = Path.Combine(m_dir, "missing.bin");
            var job = new Job("files", new List<CopyEntry>
            {
                new FileCopyEntry(first, Path.Combine(m_dir, "a.out")),
                new FileCopyEntry(missing, Path.Combine(m_dir, "missing.out")),
                new FileCopyEntry(second, Path.Combine(m_dir, "b.out")),
            });
            Guid id = dispatcher.Submit(job);

            WaitFor(() => dispatcher.LastJob != null && dispatcher.LastJob.Id == id);
            Assert.Equal(3, dispatcher.LastJob.ItemsCopied.Count);
            Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(Path.Combine(m_dir, "a.out")));
            Assert.Equal(File.ReadAllBytes(second), File.ReadAllBytes(Path.Combine(m_dir, "b.out")));
            Assert.False(File.Exists(Path.Combine(m_dir, "missing.out")));
            string log = File.ReadAllText(Log.ApplicationName);
            Assert.Contains("Error copying file: " + missing, log);
        }

        [Fact]
        public void DiscJobCopiesTheWholeTree_AMissingDiscKeepsItsErrorOnTheJob()
        {
            var dispatcher = Remote();
            string disc = Path.Combine(m_dir, "disc"), archive = Path.Combine(m_dir, "archive");
            MakeFile("disc/VIDEO_TS/VTS_01_1.VOB", 300000);
            MakeFile("disc/VIDEO_TS/VIDEO_TS.IFO", 100);
            MakeFile("disc/AUDIO_TS/empty.txt", 0);

            Guid broken = dispatcher.Submit(new Job("no disc", new List<CopyEntry> { new DiscCopyEntry(Path.Combine(m_dir, "nodisc"), archive) }));
            // the dispatcher sets the error just after it makes the failed job the last one
            WaitFor(() => dispatcher.LastJob != null && dispatcher.LastJob.Id == broken && dispatcher.LastJob.Error != null);
            Assert.Contains("DirectoryNotFoundException", dispatcher.LastJob.Error.Message);

            Guid id = dispatcher.Submit(new Job("disc", new List<CopyEntry> { new DiscCopyEntry(disc, archive) }));
            WaitFor(() => dispatcher.LastJob != null && dispatcher.LastJob.Id == id);
            foreach (string file in Directory.GetFiles(disc, "*", SearchOption.AllDirectories))
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(archive + file.Substring(disc.Length)));
            Assert.Equal(3, Directory.GetFiles(archive, "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void CancelStopsTheCurrentJob()
        {
            var dispatcher = new Dispatcher();
            dispatcher.Start();
            var items = Enumerable.Range(0, 300).Select(i => (CopyEntry)new FileCopyEntry(MakeFile("c" + i, 100000), Path.Combine(m_dir, "c" + i + ".out"))).ToList();
            var job = new Job("cancel", items);
            dispatcher.Submit(job);

            Assert.True(SpinWait.SpinUntil(() => job.ItemsCopied.Count > 0, 10000));
            dispatcher.CancelCurrentJob();
            WaitFor(() => dispatcher.LastJob == job);
            Assert.True(job.Cancelled);
            Assert.InRange(job.ItemsCopied.Count, 1, items.Count - 1);
            dispatcher.Stop();
            Assert.Equal(DispatcherState.Stopped, dispatcher.State);
        }
    }
}
