// Stand-in for the third-party Windows multimedia timer (Multimedia.Timer) that ValidatorProtocol
// creates: no package serves it, so this one runs the same Tick/Period/Mode surface on a
// System.Threading.Timer. Resolution is kept but has no effect here.
using System;

namespace Multimedia
{
    public enum TimerMode
    {
        OneShot,
        Periodic
    }

    public class Timer : IDisposable
    {
        private System.Threading.Timer _Timer;
        private int _Period = 1;
        private int _Resolution = 1;
        private TimerMode _Mode = TimerMode.Periodic;

        public event EventHandler Tick;
        public event EventHandler Disposed;

        public int Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        public int Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }

        public TimerMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        public void Start()
        {
            int repeat = _Mode == TimerMode.Periodic ? _Period : System.Threading.Timeout.Infinite;
            if (_Timer == null)
                _Timer = new System.Threading.Timer(OnTimer, null, _Period, repeat);
            else
                _Timer.Change(_Period, repeat);
        }

        private void OnTimer(object state)
        {
            EventHandler tick = Tick;
            if (tick != null)
                tick(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (_Timer != null)
                _Timer.Dispose();
            EventHandler disposed = Disposed;
            if (disposed != null)
                disposed(this, EventArgs.Empty);
        }
    }
}
