/*
 * Measures wall-clock time across pauses: elapsed holds the sum of finished running stretches and
 * startTime marks where the current one began, so ElapsedSeconds adds the live stretch only while
 * running. Pause folds that stretch into elapsed, Resume starts a new one, and Reset zeroes the
 * sum, but only from the paused state.
 */
using System;

namespace Analysis
{
    public class ElapsedTimer
    {
        private System.DateTime startTime;
        private System.TimeSpan elapsed;
        private bool paused;

        /// <summary>
        /// With start false the timer begins paused and reads zero until Resume. With start true,
        /// paused is already false, so Reset changes nothing and timing runs from now.
        /// </summary>
        public ElapsedTimer(bool start)
        {
            this.startTime = System.DateTime.Now;
            this.paused = !start;
            if (start)
            {
                this.Reset();
            }
        }

        public ElapsedTimer()
            : this(true)
        {
        }

        public System.DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
        }

        public bool IsPaused
        {
            get
            {
                return this.paused;
            }
        }

        public void Pause()
        {
            if (!this.paused)
            {
                this.elapsed += System.DateTime.Now.Subtract(this.startTime);
                this.paused = true;
            }
        }

        /// <summary>
        /// Keeps elapsed; if the timer is running, the live stretch is dropped instead of added.
        /// </summary>
        public void Restart()
        {
            this.startTime = System.DateTime.Now;
            this.paused = false;
        }

        public void Reset()
        {
            if (this.paused)
            {
                this.elapsed = System.TimeSpan.Zero;
                this.Resume();
            }
        }

        public void Resume()
        {
            if (this.paused)
            {
                this.startTime = System.DateTime.Now;
                this.paused = false;
            }
        }

        public double ElapsedSeconds
        {
            get
            {
                // The total is the time gathered before the last pause plus, while running, the
                // current stretch.
                System.TimeSpan total = this.elapsed;
                // Example: run 3 s, Pause, Resume, then run 2 s; elapsed is 3 and the live stretch
                // is 2, giving 5.
                if (!this.paused)
                {
                    total += System.DateTime.Now.Subtract(this.startTime);
                }
                return total.TotalSeconds;
            }
        }

        public void ShowElapsed()
        {
            // The Resume after the message box resets startTime, so the time the box stays open is
            // not counted.
            bool wasPaused = this.paused;
            this.Pause();
            System.Windows.Forms.MessageBox.Show(UiText.abY() + this.elapsed.TotalSeconds.ToString());
            if (!wasPaused)
            {
                this.Resume();
            }
        }
    }
}
