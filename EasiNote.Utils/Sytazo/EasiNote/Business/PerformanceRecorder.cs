/*
 * Records named steps with the milliseconds elapsed since the current process started. It locks
 * the step list so that several threads can record. Steps hands out a copy, which Print turns into
 * one log line and DataCollectionReporter turns into one data point per step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 记下各步骤距进程启动的时间（毫秒），供打印与性能上报
    /// </summary>
    public class PerformanceRecorder
    {
        private readonly List<(string Step, double Milliseconds)> _steps = new List<(string, double)>();

        public PerformanceRecorder(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// 记下的步骤，按记录的顺序
        /// </summary>
        public IReadOnlyList<(string Step, double Milliseconds)> Steps
        {
            get
            {
                lock (_steps)
                {
                    // Returns a snapshot copy, so callers can enumerate it while other threads
                    // keep recording.
                    return _steps.ToList();
                }
            }
        }

        public double Record(string step)
        {
            // Time is measured from process start, not from creation of the recorder. Reset
            // therefore clears the steps without restarting the clock.
            var milliseconds = (DateTime.Now - Process.GetCurrentProcess().StartTime).TotalMilliseconds;
            lock (_steps)
            {
                _steps.Add((step, milliseconds));
            }

            return milliseconds;
        }

        /// <summary>
        /// 把记下的步骤写到日志；<paramref name="isDllDetail"/> 时也写出已加载的程序集
        /// </summary>
        public void Print(bool isDllDetail = false)
        {
            // F0 rounds to whole milliseconds; for example, a value of 1234.6 prints as
            // "Begin=1235ms".
            Log.Info($"[{Name}] " + string.Join("; ", Steps.Select(s => $"{s.Step}={s.Milliseconds:F0}ms")));
            if (isDllDetail)
            {
                Log.Info($"[{Name}] " + string.Join("; ", AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name)));
            }
        }

        public void Reset()
        {
            lock (_steps)
            {
                _steps.Clear();
            }
        }
    }
}
