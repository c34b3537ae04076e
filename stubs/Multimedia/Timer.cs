// Stand-in for the third-party Windows multimedia timer (Multimedia.Timer) that ValidatorProtocol
// creates: no package serves it, so this one runs the same Tick/Period/Mode surface on a
// thread of its own, as the real one does. Resolution is kept but has no effect here.
using System;
using System.Threading;

namespace Multimedia
{
    public enum TimerMode
    {
        OneShot,
        Periodic
    }

    public class Timer : IDisposable
    {
        private Thread _Thread;
        private volatile bool _Disposed = false;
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
            if (_Mode == TimerMode.Periodic && _Thread != null && _Thread.IsAlive)
                return;
            _Thread = new Thread(Run);
            _Thread.IsBackground = true;
            _Thread.Start();
        }

        private void Run()
        {
            do
            {
                Thread.Sleep(_Period);
                if (_Disposed)
                    return;
                EventHandler tick = Tick;
                if (tick != null)
                    tick(this, EventArgs.Empty);
            }
            while (_Mode == TimerMode.Periodic);
        }

        public void Dispose()
        {
            _Disposed = true;
            EventHandler disposed = Disposed;
            if (disposed != null)
                disposed(this, EventArgs.Empty);
        }
    }
}
