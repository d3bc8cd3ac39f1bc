// Stands in for the print engine SDK's print server: a task manager with a list of engines and a
// queue that runs each task at once on the first engine.
using System;
using System.Collections.Generic;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.BarTender.PrintServer
{
    public class LicensedTaskManager
    {
        public LicensedTaskManager()
        {
            TaskManager = new TaskManager();
        }

        public TaskManager TaskManager { get; private set; }

        public void Start()
        {
            Start(1);
        }

        public void Start(int numberOfEngines)
        {
            TaskManager.TaskEngines.Start(numberOfEngines);
        }

        public bool IsVersionOrBetter(string version)
        {
            return new Version(TaskManager.EngineVersion) >= new Version(version);
        }
    }

    public class TaskManager : IDisposable
    {
        internal TaskManager()
        {
            TaskEngines = new TaskEngines();
            TaskQueue = new TaskQueue(TaskEngines);
        }

        public TaskEngines TaskEngines { get; private set; }

        public TaskQueue TaskQueue { get; private set; }

        /// <summary>
        /// The stand-in's own assembly version.
        /// </summary>
        public string EngineVersion
        {
            get { return typeof(TaskManager).Assembly.GetName().Version.ToString(); }
        }

        public void Stop(int timeout, bool abortTasks)
        {
            TaskEngines.Stop();
        }

        public void Dispose()
        {
            TaskEngines.Stop();
        }
    }

    public class TaskEngines
    {
        private readonly List<TaskEngine> _engines = new List<TaskEngine>();

        internal TaskEngines()
        {
        }

        public int AliveCount
        {
            get { lock (_engines) return _engines.Count; }
        }

        public TaskEngine this[int index]
        {
            get { lock (_engines) return _engines[index]; }
        }

        internal void Start(int numberOfEngines)
        {
            lock (_engines)
            {
                _engines.Clear();
                for (int i = 0; i < numberOfEngines; i++)
                    _engines.Add(new TaskEngine());
            }
        }

        internal void Stop()
        {
            lock (_engines)
                _engines.Clear();
        }
    }

    public class TaskEngine
    {
        internal TaskEngine()
        {
            Engine = new Engine();
        }

        internal Engine Engine { get; private set; }

        public IntPtr ParentWindow { get; set; }

        public bool TopMost { get; set; }

        public VisibleWindows VisibleWindows { get; set; }
    }

    public class TaskQueue
    {
        private readonly TaskEngines _engines;

        internal TaskQueue(TaskEngines engines)
        {
            _engines = engines;
        }

        /// <summary>
        /// Runs the task on the first engine before returning; the timeout is not used.
        /// </summary>
        public void QueueTaskAndWait(Task task, int timeout)
        {
            if (_engines.AliveCount == 0)
                throw new InvalidOperationException("No print engine is running.");
            task.Run(_engines[0].Engine);
        }
    }
}
