using System;
using System.Timers;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Fires Event once, after StartOrRefresh has not been called for the interval (two seconds by
    /// default). Each call pushes the deadline back.
    /// </summary>
    public class EventDelay : IDisposable
    {
        private DateTime eventTime;
        private TimeSpan refreshInterval;

        private Timer timer;

        public EventDelay()
            : this(TimeSpan.FromSeconds(2))
        { }

        public EventDelay(TimeSpan timespan)
        {
            this.refreshInterval = timespan;
            // Polls every 250 ms, so the event can fire up to that long after the deadline.
            this.timer = new Timer(250);
            this.timer.Elapsed += timer_Elapsed;
        }

        public void StartOrRefresh()
        {
            eventTime = DateTime.Now.Add(refreshInterval);
            if (!timer.Enabled)
            {
                timer.Start();
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so handlers that touch
            // controls must marshal to the UI thread.
            // The timer stops before the event, so a slow handler doesn't fire it again and a
            // refresh from the handler starts it anew.
            if (DateTime.Now > eventTime)
            {
                timer.Enabled = false;
                OnEvent();
            }
        }

        public bool IsRunning
        {
            get { return timer.Enabled; }
        }

        protected void OnEvent()
        {
            if (Event != null)
            {
                Event(this, EventArgs.Empty);
            }
        }

        public event EventHandler Event;

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
