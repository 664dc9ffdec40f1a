// Stands in for the Windows Phone 7 runtime's DispatcherTimer: the ticks run in real time on the host's one thread,
// while DispatcherTimer.Run is pumping them.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        static readonly List<DispatcherTimer> started = new List<DispatcherTimer>();
        DateTime due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = DateTime.Now + Interval;
            if (!started.Contains(this))
                started.Add(this);
        }

        public void Stop()
        {
            started.Remove(this);
        }

        // Runs for the time span, raising each started timer's Tick when it falls due
        public static void Run(TimeSpan span)
        {
            DateTime end = DateTime.Now + span;
            while (true)
            {
                foreach (DispatcherTimer timer in started.ToArray())
                {
                    if (started.Contains(timer) && timer.due <= DateTime.Now)
                    {
                        timer.due = DateTime.Now + timer.Interval;
                        timer.Tick(timer, EventArgs.Empty);
                    }
                }
                DateTime next = started.Select(t => t.due).Concat(new[] { end }).Min();
                if (DateTime.Now >= end)
                    return;
                TimeSpan wait = next - DateTime.Now;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
            }
        }
    }
}
