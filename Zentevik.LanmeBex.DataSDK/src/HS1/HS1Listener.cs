/*
 * Pairs incoming IrDA OBEX connections with the objects waiting for them, matched by the peer's
 * device ID. Every HS1Listener registers in the shared sListeners list, and the first one to
 * register starts a single ObexAsyncListener. When a connection arrives, OnConnect finds the
 * listener for that device, removes it from the list, stores the connection and wakes its Wait.
 * Only one listener per device stays registered: constructing a new one removes and wakes the
 * older one, whose Wait then returns null. A time-out, Abort or Dispose also removes the entry, so
 * only a listener that is still registered can receive a connection.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using System;
    using System.Collections;
    using System.Threading;

    using Zentevik.LanmeBex.DataSDK.IrDA;
    using Zentevik.LanmeBex.DataSDK.Obex;
    using Zentevik.LanmeBex.DataSDK.Net;
    using Zentevik.LanmeBex.DataSDK.Common;


    internal class HS1Listener : Disposable {
        /// <summary>
        /// sHS1_service and sCR_service hold the same string, so the remote and local end points
        /// name the same service on a default device ID.
        /// </summary>
        public static IrDAEndPoint RemoteObexServerEndPoint {
            get {
                return new IrDAEndPoint(new IrDADeviceID().ID, sHS1_service);
            }
        }

        public static IrDAEndPoint LocalObexServerEndPoint {
            get {
                return new IrDAEndPoint(new IrDADeviceID().ID, sCR_service);
            }
        }

        /// <summary>
        /// Registry of listeners that have not yet received a connection. Its lock also guards the
        /// creation of sSingletonListener.
        /// </summary>
        private static ArrayList sListeners = new ArrayList();
        /// <summary>
        /// Created once, on the first Add, and shared by all listeners afterwards.
        /// </summary>
        private static ObexAsyncListener sSingletonListener = null;

        /// <summary>
        /// The shared OBEX listener is created and started inside the registry lock, so two
        /// constructors running at once cannot start two of them.
        /// </summary>
        private static void Add(HS1Listener listener) {
            lock (sListeners) {
                if (sSingletonListener == null) {
                    sSingletonListener = new ObexAsyncListener(LocalObexServerEndPoint);
                    sSingletonListener.Start(new ObexAsyncListener.ConnectHandler(OnConnect));
                }

                sListeners.Add(listener);
            }
        }

        /// <summary>
        /// Runs for each accepted connection. The lookup removes the matching entry, so each
        /// listener receives at most one connection.
        /// </summary>
        private static void OnConnect(ObexAsyncListener obex_listener, ServerSideConnection conn) {
            SocketTransport transport = conn.Transport as SocketTransport;
            if (transport != null) {
                // The cast throws InvalidCastException if the socket peer is not an IrDAEndPoint.
                IrDAEndPoint remote_end_point = (IrDAEndPoint)transport.Peer;

                HS1Listener listener = GetListenerOutFromList(remote_end_point);

                // Disconnect incoming connection if corresponding listener record not found

                if (listener == null) {
                    TraceLog.LogWarning("Listener not found for connection from {0}, closing connection", remote_end_point);
                    conn.Close();
                } else {
                    listener.OnConnected(conn);
                }
            }
            else {
                TraceLog.LogError("listener transport is not socket based, ignore");
            }

            CheckListener();
        }

        /// <summary>
        /// 60 * 1000 ms is one minute, used by the parameterless Wait.
        /// </summary>
        private static readonly int DefaultTimeOut = 60 * 1000;
        private static readonly string sHS1_service = "HS_OBEX";
        private static readonly string sCR_service = "HS_OBEX";

        /// <summary>
        /// The event is set but never reset, so once a listener has been woken, later Wait calls
        /// return at once with null.
        /// </summary>
        private ManualResetEvent mWaitEvent = new ManualResetEvent(false);
        private IrDAEndPoint mRemoteEndPoint;

        /// <summary>
        /// Both are held as object and swapped with Interlocked.Exchange, so Wait, the timer
        /// callback and OnConnected can hand them over without a shared lock.
        /// </summary>
        private object mTimer;
        private object mConnection;

        /// <summary>
        /// The older listener for the same device is taken out of the registry and signalled before
        /// this one is added, so its pending Wait returns null rather than competing for the next
        /// connection.
        /// </summary>
        public HS1Listener(IrDAEndPoint remote_ep) {
            if (remote_ep == null) {
                throw new ArgumentNullException("remote_ep");
            }

            mRemoteEndPoint = remote_ep;

            HS1Listener listener = GetListenerOutFromList(remote_ep);
            if (listener != null) {
                lock (listener) {
                    if (listener.mWaitEvent != null) {
                        listener.mWaitEvent.Set();
                    }
                }
            }

            Add(this);
        }

        /// <summary>
        /// The entry is removed first, so a connection that arrives later is no longer routed here.
        /// After that the pending timer is cancelled and the wait event is closed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                lock (sListeners) {
                    sListeners.Remove(this);
                }

                Timer timer = Interlocked.Exchange(ref mTimer, null) as Timer;
                if (timer != null) {
                    timer.Dispose();
                }

                mWaitEvent.Close();

                CheckListener();
            }
        }

        public ServerSideConnection Wait() {
            // Uses the one-minute DefaultTimeOut.
            return Wait(DefaultTimeOut);
        }

        /// <summary>
        /// The timer is one-shot (period Timeout.Infinite). This blocks until a connection arrives, the timer
        /// fires, Abort runs, or a newer listener for the same device replaces this one. Only the
        /// first case returns a connection; the others return null.
        /// </summary>
        public ServerSideConnection Wait(int time_out_ms) {
            Timer timer = new Timer(new TimerCallback(OnTimeout), this, time_out_ms, Timeout.Infinite);
            // The previous timer, if any, is swapped out and disposed, so only the most recent
            // time-out can fire.
            Timer oldTimer = Interlocked.Exchange(ref mTimer, timer) as Timer;
            if (oldTimer != null) {
                oldTimer.Dispose();
            }

            mWaitEvent.WaitOne();
            // The exchange clears the stored connection, so it is returned only once. After a
            // time-out, Abort or replacement nothing was stored, so the result is null.
            return Interlocked.Exchange(ref mConnection, null) as ServerSideConnection;
        }

        /// <summary>
        /// This signals only if this instance was still registered, and it removes its entry; a
        /// newer listener for the same device keeps its own.
        /// </summary>
        public void Abort() {
            if (TakeOutOfList()) {
                mWaitEvent.Set();

                CheckListener();
            }
        }

        /// <summary>
        /// The return value tells the caller whether this instance was still registered, which
        /// means no connection or newer listener has claimed it yet.
        /// </summary>
        private bool TakeOutOfList() {
            lock (sListeners) {
                bool listed = sListeners.Contains(this);
                sListeners.Remove(this);
                return listed;
            }
        }

        private static HS1Listener GetListenerOutFromList(IrDAEndPoint ep) {
            if (ep == null)
                return null;

            return GetListenerOutFromList(new IrDADeviceID(ep.DeviceID));
        }
        /// <summary>
        /// Removing from the ArrayList inside the foreach works only because the method returns at
        /// once; going on with the enumeration after a Remove would throw.
        /// </summary>
        private static HS1Listener GetListenerOutFromList(IrDADeviceID id) {
            if (id == null)
                return null;

            lock (sListeners) {
                foreach (HS1Listener listener in sListeners) {
                    IrDADeviceID peerID = new IrDADeviceID(listener.mRemoteEndPoint.DeviceID);
                    if (id.Equals(peerID)) {
                        sListeners.Remove(listener);
                        return listener;
                    }
                }
            }
            return null;
        }

        private void OnConnected(ServerSideConnection conn) {
            // The connection is stored before the event is set, so the exchange in Wait, which
            // runs after WaitOne returns, sees it.
            Interlocked.Exchange(ref mConnection, conn);
            mWaitEvent.Set();
            CheckListener();
        }

        /// <summary>
        /// If a connection already took the entry, or a newer listener replaced it, the time-out
        /// does nothing, so that connection is not lost.
        /// </summary>
        private void OnTimeout(object target) {
            if (TakeOutOfList()) {
                mWaitEvent.Set();
                CheckListener();
            }
        }

        private static void CheckListener() {
            lock (sListeners) {
                int count = sListeners.Count;
            }
        }

    }
}
