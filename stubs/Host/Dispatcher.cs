// Stands in for the phone's UI thread (Android's main looper): one thread that runs, in order, everything the app
// and Xamarin.Forms post to it, as the SynchronizationContext of that thread. It also tells when the app is idle,
// so that the host prints the screen only after a step has settled: nothing queued or running, no async-void
// operation (App.OnStart/OnSleep/OnResume, the app's async Command lambdas) unfinished, no short timer pending, no
// HTTP request in flight, no code of the app's running on another thread (Task.Run, continuations, MessagingCenter
// sends from pool threads: told apart by the main thread's execution context, which they carry), and all of that
// for a short quiet period.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Threading;
using System.Threading.Tasks;

namespace PhoneStandIn
{
    public sealed class Dispatcher : SynchronizationContext, IDisposable
    {
        readonly object _lock = new object();
        readonly Queue<(SendOrPostCallback Callback, object State)> _queue = new Queue<(SendOrPostCallback, object)>();
        readonly Thread _thread;
        readonly List<Timer> _timers = new List<Timer>();
        bool _stopped;
        bool _running;
        int _operations;
        int _work;
        int _shortTimers;
        int _appThreads;
        static readonly AsyncLocal<Dispatcher> s_origin = new AsyncLocal<Dispatcher>(OnOriginChanged);
        long _lastActivity = Stopwatch.GetTimestamp();

        /// <summary>An exception that escaped something the thread ran (an async-void method, a posted callback).</summary>
        public event Action<Exception> UnhandledException;

        public Dispatcher()
        {
            HttpRequestCounter.EnsureStarted();
            _thread = new Thread(Loop) { IsBackground = true, Name = "Phone main thread" };
            _thread.Start();
        }

        public bool IsOnThread => Thread.CurrentThread == _thread;

        public override SynchronizationContext CreateCopy() => this;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_lock)
            {
                if (_stopped)
                    return;
                _queue.Enqueue((d, state));
                Touch();
                Monitor.Pulse(_lock);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsOnThread)
                d(state);
            else
                Invoke(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _operations);
            Touch();
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _operations);
            Touch();
        }

        /// <summary>Runs the action on the thread and waits for it; its exception is thrown here.</summary>
        public void Invoke(Action action)
        {
            if (IsOnThread)
            {
                action();
                return;
            }
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(_ =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            done.Task.GetAwaiter().GetResult();
        }

        public T Invoke<T>(Func<T> func)
        {
            var result = default(T);
            Invoke(() => { result = func(); });
            return result;
        }

        /// <summary>Runs an async action on the thread; the app counts as busy until it has finished.</summary>
        public void InvokeAsync(Func<Task> action)
        {
            var work = TrackWork();
            Post(async _ =>
            {
                try
                {
                    await action();
                }
                catch (Exception ex)
                {
                    UnhandledException?.Invoke(ex);
                }
                finally
                {
                    work.Dispose();
                }
            }, null);
        }

        /// <summary>Work of the host's own (the browser's request) that the app waits for: busy until disposed.</summary>
        public IDisposable TrackWork()
        {
            Interlocked.Increment(ref _work);
            Touch();
            return new WorkToken(this);
        }

        /// <summary>Device.StartTimer: the callback runs on this thread after each interval while it returns true.
        /// A pending timer of a few seconds or less keeps the app busy.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var isShort = interval <= TimeSpan.FromSeconds(5);
            if (isShort)
                Interlocked.Increment(ref _shortTimers);
            Timer timer = null;
            timer = new Timer(_ => Post(__ =>
            {
                var again = false;
                try
                {
                    again = callback();
                }
                finally
                {
                    if (again)
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    }
                    else
                    {
                        lock (_lock)
                            _timers.Remove(timer);
                        timer.Dispose();
                        if (isShort)
                            Interlocked.Decrement(ref _shortTimers);
                    }
                }
            }, null));
            lock (_lock)
                _timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Waits until the app is idle (see the top of this file) for the quiet period without a break, at most
        /// limit. waitingForUser: a dialog is open, so the app's operations are waiting for an answer and only the
        /// queue, the app's code on other threads and the HTTP requests are watched. Returns false when the limit
        /// was reached.
        /// </summary>
        public bool WaitForIdle(TimeSpan quiet, TimeSpan limit, Func<bool> waitingForUser)
        {
            if (IsOnThread)
                throw new InvalidOperationException("WaitForIdle can't run on the phone's main thread.");
            var start = Stopwatch.GetTimestamp();
            while (true)
            {
                bool busy;
                lock (_lock)
                {
                    busy = _queue.Count > 0 || _running;
                }
                if (!busy && !(waitingForUser?.Invoke() ?? false))
                    busy = Volatile.Read(ref _operations) > 0 || Volatile.Read(ref _work) > 0 || Volatile.Read(ref _shortTimers) > 0;
                if (!busy)
                    busy = Volatile.Read(ref _appThreads) > 0 || HttpRequestCounter.InFlight > 0;
                if (busy)
                    Touch();
                else if (Elapsed(Volatile.Read(ref _lastActivity)) >= quiet)
                    return true;
                if (Elapsed(start) >= limit)
                {
                    if (Environment.GetEnvironmentVariable("PHONEHOST_TRACE") == "1")
                        Console.Error.WriteLine($"(not idle: queue {_queue.Count}, running {_running}, operations {_operations}, work {_work}, " +
                            $"timers {_shortTimers}, app threads {_appThreads}, http {HttpRequestCounter.InFlight}, dialog {waitingForUser?.Invoke()})");
                    return false;
                }
                Thread.Sleep(15);
            }
        }

        /// <summary>
        /// Counts the other threads that run code of the app's: everything started from the main thread (Task.Run,
        /// continuations, timers, the work items of MessagingCenter senders) carries the main thread's execution
        /// context, and with it this value; the runtime says whenever a thread takes it up or puts it down.
        /// </summary>
        static void OnOriginChanged(AsyncLocalValueChangedArgs<Dispatcher> args)
        {
            if (!args.ThreadContextChanged)
                return;
            if (args.PreviousValue is Dispatcher previous && !previous.IsOnThread)
            {
                Interlocked.Decrement(ref previous._appThreads);
                previous.Touch();
            }
            if (args.CurrentValue is Dispatcher current && !current.IsOnThread)
            {
                Interlocked.Increment(ref current._appThreads);
                current.Touch();
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _stopped = true;
                _queue.Clear();
                foreach (var timer in _timers)
                    timer.Dispose();
                _timers.Clear();
                Monitor.PulseAll(_lock);
            }
            if (!IsOnThread)
                _thread.Join(TimeSpan.FromSeconds(5));
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            s_origin.Value = this;
            while (true)
            {
                (SendOrPostCallback Callback, object State) item;
                lock (_lock)
                {
                    while (_queue.Count == 0 && !_stopped)
                        Monitor.Wait(_lock);
                    if (_stopped)
                        return;
                    item = _queue.Dequeue();
                    _running = true;
                }
                try
                {
                    item.Callback(item.State);
                }
                catch (Exception ex)
                {
                    UnhandledException?.Invoke(ex);
                }
                finally
                {
                    lock (_lock)
                        _running = false;
                    Touch();
                }
            }
        }

        void Touch() => Volatile.Write(ref _lastActivity, Stopwatch.GetTimestamp());

        static TimeSpan Elapsed(long since) => Stopwatch.GetElapsedTime(since);

        sealed class WorkToken : IDisposable
        {
            Dispatcher _owner;

            public WorkToken(Dispatcher owner) => _owner = owner;

            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner == null)
                    return;
                Interlocked.Decrement(ref owner._work);
                owner.Touch();
            }
        }
    }

    /// <summary>Counts the process's HttpClient requests in flight, from the System.Net.Http event source.</summary>
    sealed class HttpRequestCounter : EventListener
    {
        static readonly object s_lock = new object();
        static HttpRequestCounter s_instance;
        static int s_inFlight;

        public static int InFlight => Math.Max(0, Volatile.Read(ref s_inFlight));

        public static void EnsureStarted()
        {
            lock (s_lock)
            {
                if (s_instance == null)
                    s_instance = new HttpRequestCounter();
            }
        }

        protected override void OnEventSourceCreated(EventSource eventSource)
        {
            if (eventSource.Name == "System.Net.Http")
                EnableEvents(eventSource, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs eventData)
        {
            if (eventData.EventName == "RequestStart")
                Interlocked.Increment(ref s_inFlight);
            else if (eventData.EventName == "RequestStop")
                Interlocked.Decrement(ref s_inFlight);
        }
    }
}
