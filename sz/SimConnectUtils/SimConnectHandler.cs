using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using sz.Utils;

namespace sz.SimConnectUtils
{
    /// <summary>
    /// The connection to the flight simulator. Here the simulator is the stand-in program
    /// (stubs/FlightSimulator), reached over TCP at ServerHost:ServerPort with one text line per
    /// message. Events, data samples and status changes reach the handlers on the thread that
    /// created the handler when it has a SynchronizationContext (the UI thread), otherwise on the
    /// receiving thread.
    /// </summary>
    public class SimConnectHandler
    {
        public enum Status { disconnected, connected, Shutdown }
        public enum FSEventIdNone { Sim, SimStop }
        public enum FSEventIdBool { Paused }
        public enum DisplayTextColor { black, white, red, green, blue, yellow, magenta, cyan }

        /// <summary>The window message that receiveMessage consumes.</summary>
        public const int WM_USER_SIMCONNECT = 0x0402;
        /// <summary>Object id of the user aircraft (transmitClientEvent, setSimObjectPos).</summary>
        public const int UserAircraftId = 0;

        /// <summary>Address of the simulator; the programs set it from their settings.</summary>
        public static string ServerHost = "127.0.0.1";
        public static int ServerPort = 50500;

        /// <summary>The handler created last; the simulator objects create and move themselves through it.</summary>
        public static SimConnectHandler Current { get; private set; }

        private const int ReplyTimeoutMs = 5000;

        private readonly object _lock = new object();
        /// <summary>
        /// _queue has its own lock, separate from _lock. Handle enqueues while holding _lock, and
        /// Dispatch runs the actions outside both, so a handler may call back into this class.
        /// </summary>
        private readonly Queue<Action> _queue = new Queue<Action>();
        private SynchronizationContext _syncContext;
        private TcpClient _client;
        private StreamWriter _writer;
        private Status _status = Status.disconnected;
        private bool _closing;
        /// <summary>
        /// This id is shared by create and data requests and starts at 1, so ids in _createReplies
        /// and _dataRequests never collide.
        /// </summary>
        private int _nextRequestId;
        private Thread _dispatchThread;

        private readonly Dictionary<string, List<KeyValuePair<Action<object>, Type>>> _clientEventHandlers =
            new Dictionary<string, List<KeyValuePair<Action<object>, Type>>>(StringComparer.OrdinalIgnoreCase);
        private EventHandler _sim;
        private EventHandler _simStop;
        private EventHandler<EventArgsBool> _paused;
        /// <summary>
        /// Request id to (interval in ms, callback). Entries stay across reconnects and are resent
        /// by connect.
        /// </summary>
        private readonly Dictionary<int, KeyValuePair<int, Action<UserAircraftData>>> _dataRequests =
            new Dictionary<int, KeyValuePair<int, Action<UserAircraftData>>>();
        /// <summary>
        /// Request id to object id. The entry stays -1 until the CREATED reply arrives.
        /// </summary>
        private readonly Dictionary<int, int> _createReplies = new Dictionary<int, int>();

        public event EventHandler StatusChanged;

        public SimConnectHandler()
        {
            _syncContext = SynchronizationContext.Current;
            Current = this;
        }

        public Status status
        {
            get { return _status; }
        }

        /// <summary>Counts the connections made; objects created in an earlier one are gone.</summary>
        public int ConnectionCount { get; private set; }

        #region Connection

        /// <summary>One attempt to connect; true when connected (StatusChanged follows).</summary>
        public bool connect(string pAppName)
        {
            // A handler built off the UI thread takes the context of the first thread that calls
            // connect with one.
            if (_syncContext == null)
                _syncContext = SynchronizationContext.Current;
            if (_status == Status.connected)
                return true;
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ServerHost, ServerPort);
            }
            catch (SocketException)
            {
                client.Close();
                return false;
            }
            // The state is set before the reader starts and before the first Send, since Send
            // drops every line unless connected with a writer.
            lock (_lock)
            {
                _client = client;
                _writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                _writer.NewLine = "\n";
                _closing = false;
                _status = Status.connected;
                ConnectionCount++;
            }
            // The reader gets its own client as argument, so a loop left over from an earlier
            // connection can tell it is no longer current.
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start(client);

            // HELLO goes first. Every subscribed key name and every standing data request is then
            // sent again, so they survive a reconnect. Send takes _lock again here, which Monitor
            // allows on the same thread.
            Send("HELLO " + pAppName);
            lock (_lock)
            {
                foreach (string name in _clientEventHandlers.Keys)
                    Send("SUBKEY " + name);
                foreach (KeyValuePair<int, KeyValuePair<int, Action<UserAircraftData>>> r in _dataRequests)
                    Send(Line("REQDATA", r.Key, r.Value.Key));
            }
            Enqueue(OnStatusChanged);
            return true;
        }

        /// <summary>Closes the connection; the status becomes disconnected.</summary>
        public void disconnect()
        {
            lock (_lock)
            {
                if (_client == null)
                    return;
                // Close ends the reader's ReadLine. _closing and the null _client keep that loop
                // from reporting Shutdown.
                _closing = true;
                _client.Close();
                _client = null;
                _writer = null;
                _status = Status.disconnected;
                // This wakes a waiting createSimObject so it returns 0 at once instead of at the
                // timeout.
                Monitor.PulseAll(_lock);
            }
            Enqueue(OnStatusChanged);
        }

        /// <summary>Handles the simulator's window message; true if pMsg was that message.</summary>
        public bool receiveMessage(int pMsg)
        {
            // Any other message is left to the caller.
            if (pMsg != WM_USER_SIMCONNECT)
                return false;
            Dispatch(null);
            return true;
        }

        #endregion

        #region Events

        /// <summary>Sends a key event (e.g. "SLEW_ON") for an object (0 = user aircraft).</summary>
        public void transmitClientEvent(int pObjectId, string pEventName)
        {
            Send(Line("EVENT", pObjectId, pEventName, 0));
        }

        /// <summary>pHandler gets the event's data converted to pType (an int for typeof(Object)).</summary>
        public void subscribeToClientEvent(string pEventName, Action<object> pHandler, Type pType)
        {
            bool first;
            lock (_lock)
            {
                List<KeyValuePair<Action<object>, Type>> list;
                // SUBKEY is sent only for the first handler of a name, UNSUBKEY only when its last
                // one is gone.
                first = !_clientEventHandlers.TryGetValue(pEventName, out list);
                if (first)
                {
                    list = new List<KeyValuePair<Action<object>, Type>>();
                    _clientEventHandlers[pEventName] = list;
                }
                list.Add(new KeyValuePair<Action<object>, Type>(pHandler, pType));
            }
            if (first)
                Send("SUBKEY " + pEventName);
        }

        public void unsubscribeFromClientEvent(string pEventName, Action<object> pHandler)
        {
            bool last = false;
            lock (_lock)
            {
                List<KeyValuePair<Action<object>, Type>> list;
                if (!_clientEventHandlers.TryGetValue(pEventName, out list))
                    return;
                // This removes every entry of that delegate, including one added twice.
                list.RemoveAll(kv => kv.Key.Equals(pHandler));
                if (list.Count == 0)
                {
                    _clientEventHandlers.Remove(pEventName);
                    last = true;
                }
            }
            if (last)
                Send("UNSUBKEY " + pEventName);
        }

        public void subscribeToSystemEvent(FSEventIdNone pEvent, EventHandler pHandler)
        {
            lock (_lock)
            {
                // Any value but Sim counts as SimStop.
                if (pEvent == FSEventIdNone.Sim) _sim += pHandler;
                else _simStop += pHandler;
            }
        }

        public void unsubscribeFromSystemEvent(FSEventIdNone pEvent, EventHandler pHandler)
        {
            lock (_lock)
            {
                if (pEvent == FSEventIdNone.Sim) _sim -= pHandler;
                else _simStop -= pHandler;
            }
        }

        public void subscribeToSystemEvent(FSEventIdBool pEvent, EventHandler<EventArgsBool> pHandler)
        {
            // pEvent is not read, since Paused is the only value.
            lock (_lock) _paused += pHandler;
        }

        public void unsubscribeFromSystemEvent(FSEventIdBool pEvent, EventHandler<EventArgsBool> pHandler)
        {
            lock (_lock) _paused -= pHandler;
        }

        #endregion

        #region Simulator services

        /// <summary>Shows a text in the simulator: pStatic true prints it in place, false scrolls it; pSeconds 0 = until replaced.</summary>
        public void DisplayText(string pText, DisplayTextColor pColor, bool pStatic, float pSeconds)
        {
            // One line is one message, so line breaks become spaces. Null becomes an empty text,
            // and the colour goes as its enum name.
            Send(Line("TEXT", pColor, pStatic ? 1 : 0, pSeconds, (pText ?? "").Replace('\r', ' ').Replace('\n', ' ')));
        }

        /// <summary>Creates an object by title; returns its id, or 0 if not connected or refused.</summary>
        public int createSimObject(string pTitle, PosAbs pPos, bool pOnGround)
        {
            int req;
            lock (_lock)
            {
                // Without a connection nothing is sent and 0 comes back.
                if (_status != Status.connected)
                    return 0;
                req = ++_nextRequestId;
                _createReplies[req] = -1;
            }
            Send(Line("CREATE", req, pPos.Latitude, pPos.Longitude, pPos.Altitude, pPos.Heading, pPos.Pitch, pPos.Bank,
                pOnGround ? 1 : 0, pTitle));
            lock (_lock)
            {
                // Monitor.Wait releases _lock, so the receiving thread can store the CREATED reply
                // meanwhile. Waiting in 100 ms slices rechecks the deadline and the status even
                // without a pulse. This must not run on the receiving thread, which is the one
                // that delivers the reply.
                DateTime end = DateTime.Now.AddMilliseconds(ReplyTimeoutMs);
                while (_createReplies[req] < 0 && _status == Status.connected && DateTime.Now < end)
                    Monitor.Wait(_lock, 100);
                int id = _createReplies[req];
                _createReplies.Remove(req);
                // A timeout, a lost connection or a negative reply all give 0.
                return id < 0 ? 0 : id;
            }
        }

        public void removeSimObject(int pObjectId)
        {
            Send(Line("REMOVE", pObjectId));
        }

        /// <summary>Moves an object (UserAircraftId = the user aircraft).</summary>
        public void setSimObjectPos(int pObjectId, PosAbs pPos)
        {
            Send(Line("SETPOS", pObjectId, pPos.Latitude, pPos.Longitude, pPos.Altitude, pPos.Heading, pPos.Pitch, pPos.Bank));
        }

        /// <summary>
        /// Asks for the user aircraft's data every pIntervalSec seconds (0 = once); pCallback gets
        /// each sample. Kept over reconnects. Returns the request id for stopUserAircraftData.
        /// </summary>
        public int requestUserAircraftData(float pIntervalSec, Action<UserAircraftData> pCallback)
        {
            int req;
            // Seconds to whole milliseconds: 0.25 gives 250, and 0 gives a single sample.
            int ms = (int)Math.Round(pIntervalSec * 1000f);
            lock (_lock)
            {
                // The request is kept even when not connected. Send then drops the line, and
                // connect sends it later.
                req = ++_nextRequestId;
                _dataRequests[req] = new KeyValuePair<int, Action<UserAircraftData>>(ms, pCallback);
            }
            Send(Line("REQDATA", req, ms));
            return req;
        }

        public void stopUserAircraftData(int pRequestId)
        {
            lock (_lock)
            {
                // An unknown or already finished id sends nothing.
                if (!_dataRequests.Remove(pRequestId))
                    return;
            }
            Send(Line("STOPDATA", pRequestId));
        }

        /// <summary>Saves the current flight to a file (the simulator writes it).</summary>
        public void saveFlight(string pFullFileName)
        {
            // A relative name is resolved against this process's current directory before it goes
            // to the simulator.
            Send("SAVE " + Path.GetFullPath(pFullFileName));
        }

        /// <summary>Loads a flight saved by saveFlight.</summary>
        public void loadFlight(string pFullFileName)
        {
            Send("LOAD " + Path.GetFullPath(pFullFileName));
        }

        #endregion

        #region Protocol

        /// <summary>
        /// The invariant culture makes decimals use a point: 12.5 becomes "12.5", never "12,5".
        /// Text arguments go in unquoted, so a text that may hold spaces must be the last field.
        /// </summary>
        private static string Line(string pCommand, params object[] pArgs)
        {
            StringBuilder sb = new StringBuilder(pCommand);
            foreach (object arg in pArgs)
                sb.Append(' ').Append(Convert.ToString(arg, CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        /// <summary>
        /// The lock keeps lines from several threads from interleaving. Lines sent while
        /// disconnected are dropped, and write errors are ignored; the reader notices the lost
        /// connection.
        /// </summary>
        private void Send(string pLine)
        {
            lock (_lock)
            {
                if (_writer == null || _status != Status.connected)
                    return;
                try
                {
                    _writer.WriteLine(pLine);
                    _writer.Flush();
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private void ReadLoop(object pClient)
        {
            TcpClient client = (TcpClient)pClient;
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // QUIT ends the connection the same way as the simulator closing the stream.
                    if (line == "QUIT")
                        break;
                    Handle(line);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (_lock)
            {
                // After disconnect, or once a newer connection has replaced this client, this loop
                // leaves the shared state alone. Only a loss the simulator caused is reported.
                if (_closing || _client != client)
                    return;
                client.Close();
                _client = null;
                _writer = null;
                // Shutdown tells a connection lost from the simulator's side apart from
                // disconnected, which only disconnect sets.
                _status = Status.Shutdown;
                Monitor.PulseAll(_lock);
            }
            Enqueue(OnStatusChanged);
        }

        private void Handle(string pLine)
        {
            // The line is split into the command and the rest at the first space. Unknown commands
            // are ignored.
            string[] f = pLine.Split(new char[] { ' ' }, 2);
            string rest = f.Length > 1 ? f[1] : "";
            switch (f[0])
            {
                case "CREATED":
                    {
                        string[] a = rest.Split(' ');
                        lock (_lock)
                        {
                            _createReplies[int.Parse(a[0])] = int.Parse(a[1]);
                            Monitor.PulseAll(_lock);
                        }
                        break;
                    }
                case "KEY":
                    {
                        string[] a = rest.Split(' ');
                        // A KEY without data gives 0.
                        int data = a.Length > 1 ? int.Parse(a[1]) : 0;
                        lock (_lock)
                        {
                            List<KeyValuePair<Action<object>, Type>> list;
                            if (_clientEventHandlers.TryGetValue(a[0], out list))
                                foreach (KeyValuePair<Action<object>, Type> kv in list.ToArray())
                                {
                                    // With no type or typeof(object), the handler gets the int
                                    // itself. Otherwise it is converted: typeof(double) turns 5
                                    // into 5.0, typeof(bool) turns any nonzero value into true.
                                    object arg = (kv.Value == null || kv.Value == typeof(object)) ? (object)data : Convert.ChangeType(data, kv.Value);
                                    Action<object> h = kv.Key;
                                    // Handlers are queued, never called, while _lock is held.
                                    Enqueue(() => h(arg));
                                }
                        }
                        break;
                    }
                case "SYS":
                    {
                        string[] a = rest.Split(' ');
                        lock (_lock)
                        {
                            if (a[0] == "Sim" && _sim != null)
                            {
                                // The delegate is taken now, so an unsubscribe after this line
                                // does not affect the queued call.
                                EventHandler h = _sim;
                                Enqueue(() => h(this, EventArgs.Empty));
                            }
                            else if (a[0] == "SimStop" && _simStop != null)
                            {
                                EventHandler h = _simStop;
                                Enqueue(() => h(this, EventArgs.Empty));
                            }
                            else if (a[0] == "Paused" && _paused != null)
                            {
                                EventHandler<EventArgsBool> h = _paused;
                                // Only "1" means paused.
                                EventArgsBool e = new EventArgsBool(a.Length > 1 && a[1] == "1");
                                Enqueue(() => h(this, e));
                            }
                        }
                        break;
                    }
                case "DATA":
                    {
                        // DATA req lat lon alt hdg pitch bank onGround slew simRate paused vs title
                        string[] a = rest.Split(new char[] { ' ' }, 13);
                        // Splitting into at most 13 fields keeps any spaces in the title. a[0] is
                        // the request id.
                        UserAircraftData d = new UserAircraftData();
                        d.Latitude = Num(a[1]);
                        d.Longitude = Num(a[2]);
                        d.AltitudeFt = Num(a[3]);
                        d.Heading = Num(a[4]);
                        d.Pitch = Num(a[5]);
                        d.Bank = Num(a[6]);
                        d.OnGround = a[7] == "1";
                        d.IsSlewActive = a[8] == "1";
                        d.SimRate = Num(a[9]);
                        d.IsPaused = a[10] == "1";
                        d.VerticalSpeedFtPerMin = Num(a[11]);
                        d.Title = a.Length > 12 ? a[12] : "";
                        int req = int.Parse(a[0]);
                        lock (_lock)
                        {
                            KeyValuePair<int, Action<UserAircraftData>> r;
                            if (_dataRequests.TryGetValue(req, out r))
                            {
                                Action<UserAircraftData> h = r.Value;
                                // An interval of 0 or less asks for one sample, and its request
                                // ends with it.
                                bool once = r.Key <= 0;
                                if (once)
                                    _dataRequests.Remove(req);
                                Enqueue(() =>
                                {
                                    // A sample that was under way when the request stopped is dropped.
                                    if (once || IsDataRequested(req))
                                        h(d);
                                });
                            }
                        }
                        break;
                    }
            }
        }

        private bool IsDataRequested(int pRequestId)
        {
            lock (_lock) return _dataRequests.ContainsKey(pRequestId);
        }

        private static double Num(string pText)
        {
            return double.Parse(pText, CultureInfo.InvariantCulture);
        }

        private void OnStatusChanged()
        {
            EventHandler h = StatusChanged;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Queues a call, in arrival order, for the creating thread's context or, without one, for a
        /// dispatch thread of its own (never the receiving thread, which must stay free for replies).
        /// </summary>
        private void Enqueue(Action pAction)
        {
            SynchronizationContext ctx;
            lock (_queue)
            {
                _queue.Enqueue(pAction);
                ctx = _syncContext;
                if (ctx == null)
                {
                    // The dispatch thread starts once, on the first call without a context. As a
                    // background thread it does not keep the process alive.
                    if (_dispatchThread == null)
                    {
                        _dispatchThread = new Thread(DispatchLoop);
                        _dispatchThread.IsBackground = true;
                        _dispatchThread.Start();
                    }
                    Monitor.PulseAll(_queue);
                }
            }
            // Each Post drains the whole queue, so a later post may find it empty and return at
            // once.
            if (ctx != null)
                ctx.Post(Dispatch, null);
        }

        private void DispatchLoop()
        {
            while (true)
            {
                lock (_queue)
                {
                    // Checking the count again covers a wakeup after another pass has already
                    // emptied the queue.
                    while (_queue.Count == 0)
                        Monitor.Wait(_queue);
                }
                Dispatch(null);
            }
        }

        private void Dispatch(object pState)
        {
            while (true)
            {
                Action a;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                        return;
                    a = _queue.Dequeue();
                }
                // The action runs outside the queue lock, so it may enqueue more.
                a();
            }
        }

        #endregion
    }
}
