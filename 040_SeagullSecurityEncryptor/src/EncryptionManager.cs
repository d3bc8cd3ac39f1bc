using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.VisualBasic.Devices;
using Seagull.BarTender.Print;
using Seagull.Security.Encryptor.Properties;

namespace Seagull.Security.Encryptor
{
    /// <summary>
    /// Runs queued tasks on a pool of print engines, one worker thread per engine. The pool grows
    /// with the queue as the settings allow; an idle engine waits StopTimeout ms for more work
    /// (-1: until the program ends).
    /// </summary>
    internal class EncryptionManager
    {
        const long MegaByte = 1024 * 1024;

        static readonly EncryptionManager _instance = new EncryptionManager();

        readonly Queue<EncryptionTask> _queue = new Queue<EncryptionTask>();
        int _unfinished;
        int _engines;
        int _idle;

        public static EncryptionManager Instance
        {
            get { return _instance; }
        }

        public event DelegateEncryption TaskCompleted;
        public event DelegateError Error;

        /// <summary>
        /// True while a task is queued or running.
        /// </summary>
        public bool IsRunning
        {
            get { lock (_queue) return _unfinished > 0; }
        }

        public void Add(EncryptionTask task)
        {
            lock (_queue)
            {
                _queue.Enqueue(task);
                _unfinished++;
                if (_idle > 0)
                    Monitor.Pulse(_queue);
                else if (_engines < PoolSize(_unfinished))
                {
                    _engines++;
                    Thread worker = new Thread(Work);
                    worker.IsBackground = true;
                    worker.Start();
                }
            }
        }

        /// <summary>
        /// BtPoolSize when it is set; else one engine per TasksPerBt tasks, at most BtPoolMax, as
        /// many as the machine's memory holds at MemoryPerBt MB each and its free memory at
        /// AvailableMemoryPerBt MB each, and at least one.
        /// </summary>
        static int PoolSize(int tasks)
        {
            Settings settings = Settings.Default;
            if (settings.BtPoolSize > 0)
                return settings.BtPoolSize;
            ComputerInfo computer = new ComputerInfo();
            long size = Math.Min((tasks + settings.TasksPerBt - 1) / settings.TasksPerBt, settings.BtPoolMax);
            size = Math.Min(size, (long)(computer.TotalPhysicalMemory / MegaByte) / settings.MemoryPerBt);
            size = Math.Min(size, (long)(computer.AvailablePhysicalMemory / MegaByte) / settings.AvailableMemoryPerBt);
            return (int)Math.Max(size, 1);
        }

        void Work()
        {
            Engine engine = null;
            try
            {
                engine = new Engine();
            }
            catch (Exception ex)
            {
                OnError(ex);
            }

            while (true)
            {
                EncryptionTask task;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                    {
                        _idle++;
                        Monitor.Wait(_queue, Settings.Default.StopTimeout);
                        _idle--;
                    }
                    if (_queue.Count == 0)
                    {
                        _engines--;
                        return;
                    }
                    task = _queue.Dequeue();
                }

                // Without an engine the task fails and is reported like any other.
                try
                {
                    task.Run(engine);
                    DelegateEncryption completed = TaskCompleted;
                    if (completed != null)
                        completed(task);
                }
                catch (Exception ex)
                {
                    OnError(ex);
                }
                finally
                {
                    lock (_queue)
                        _unfinished--;
                }
            }
        }

        void OnError(Exception ex)
        {
            DelegateError error = Error;
            if (error != null)
                error(ex);
        }
    }
}
