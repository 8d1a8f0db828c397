/*
 * Receives OBEX Put replies from the device and hands each reply to the ReplyWaiter that expects
 * its correlator. ExpectingReply registers a waiter in the shared Waiters list and, on its first
 * call, starts a single listener. The caller then blocks in ReplyWaiter.Wait. Each accepted
 * connection gets its own thread running HalfConnection, which answers OBEX requests in a loop and
 * reads each Put payload's FileHeader sequence number as the correlator. The first waiter with the
 * same correlator and device takes the payload and is woken. The static constructor chooses IrDA
 * or IP transport from app settings; IrDA is used when the setting is absent or not recognised.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using System;
    using System.Collections;
    using System.Threading;
    using System.Net;
    using System.Net.Sockets;

    using Zentevik.LanmeBex.DataSDK.IrDA;
    using Zentevik.LanmeBex.DataSDK.Net;
    using Zentevik.LanmeBex.DataSDK.Obex;
    using Zentevik.LanmeBex.DataSDK.Common;

    /// <summary>
    /// to receive HS replies for piggy back data request
    /// </summary>
    internal class HS1ObexServer {
        /// <summary>
        /// Only when INET is selected is this an IP end point (loopback and port 1001 unless
        /// configured); otherwise it is the IrDA service end point.
        /// </summary>
        public static EndPoint RemoteObexServerEndPoint {
            get {
                if (sAF_INET && !sAF_IrDA) {
                    return new IPEndPoint(sHS1_ipAddress, sHS1_port);
                }
                else {
                    return new IrDAEndPoint(new IrDADeviceID().ID, sHS1_service);
                }
            }
        }

        /// <summary>
        /// With INET the listener binds every local address on the CR port, 1002 by default.
        /// </summary>
        public static EndPoint LocalObexServerEndPoint {
            get {
                if (sAF_INET && !sAF_IrDA) {
                    return new IPEndPoint(IPAddress.Any, sCR_port);
                }
                else {
                    return new IrDAEndPoint(new IrDADeviceID().ID, sCR_service);
                }
            }
        }

        /// <summary>
        /// The waiter is registered before it is returned, so a reply arriving at any time after
        /// this call can be matched. Zero is refused because ProcessPutRequest ignores replies
        /// whose correlator is zero, and IsWaitingFor uses zero to mark a waiter as finished.
        /// </summary>
        public static ReplyWaiter ExpectingReply(EndPoint from_ep, ushort correlator) {
            if (from_ep == null) {
                throw new ArgumentNullException("from_ep");
            }

            if (correlator == 0) {
                throw new ArgumentException("zero is not a valid correlator value", "correlator");
            }

            ReplyWaiter waiter = new ReplyWaiter(from_ep, correlator);

            Add(waiter);

            return waiter;
        }

        private static HS1ObexServer Singleton = null;
        /// <summary>
        /// Locked by Add, by ReplyWaiter.Dispose and by ProcessPutRequest for the whole matching
        /// loop.
        /// </summary>
        private static ArrayList Waiters = new ArrayList();

        private static void Add(ReplyWaiter waiter) {
            lock (Waiters) {
                // Checked and created under the Waiters lock, so only one server instance is
                // started.
                if (Singleton == null) {
                    Singleton = new HS1ObexServer();
                    Singleton.Start();
                }

                Waiters.Add(waiter);
            }
        }

        private ObexAsyncListener mListener;

        private HS1ObexServer() {
        }

        /// <summary>
        /// A one-shot waiter: once a reply is taken or the time-out fires, its correlator becomes 0
        /// and it never matches again. Disposing it removes it from Waiters.
        /// </summary>
        public class ReplyWaiter : Disposable {
            private ManualResetEvent mWaitEvent = new ManualResetEvent(false);
            private EndPoint mHS1_ep;
            private ushort mCorrelator;
            private byte[] mData;
            /// <summary>
            /// Starts as SeeOther, meaning neither a reply nor a time-out has happened yet. It
            /// becomes OK on a reply or RequestTimeOut on a time-out.
            /// </summary>
            private ResponseCode mErrorCode = ResponseCode.SeeOther;

            public ReplyWaiter(EndPoint hs1_ep, ushort correlator) {
                mHS1_ep = hs1_ep;
                mCorrelator = correlator;
            }

            public ResponseCode LastResponseCode {
                get {
                    return mErrorCode;
                }
            }

            /// <summary>
            /// The waiter leaves Waiters before its event is disposed, so a reply arriving later is
            /// not delivered to it.
            /// </summary>
            protected override void Dispose(bool disposing) {
                if (disposing) {
                    lock (HS1ObexServer.Waiters) {
                        HS1ObexServer.Waiters.Remove(this);
                    }

                    ManualResetEvent waitEvent = mWaitEvent;
                    try {
                    }
                    finally {
                        if (waitEvent != null) {
                            waitEvent.Dispose();
                        }
                    }
                }
            }

            /// <summary>
            /// Blocks with no limit until a reply or time-out. The data is cleared under the lock,
            /// so it is returned only once; a second call returns null at once because the event
            /// stays set. An exception from the wait, for example on a disposed event, is logged
            /// and null is returned.
            /// </summary>
            public byte[] Wait() {
                try {
                    mWaitEvent.WaitOne();
                    lock (this) {
                        byte[] data = mData;
                        mData = null;
                        return data;
                    }
                }
                catch (Exception ex) {
                    TraceLog.LogException(ex);
                    return null;
                }
            }

            public byte[] Wait(int t_out_ms) {
                // The one-shot timer calls OnTimedOut after t_out_ms; using disposes it when the
                // wait ends. After a time-out the result is null, and LastResponseCode tells this
                // case apart from a reply.
                using (Timer timer = new Timer(new TimerCallback(OnTimedOut), null, t_out_ms, Timeout.Infinite)) {
                    try {
                        mWaitEvent.WaitOne();
                        lock (this) {
                            byte[] data = mData;
                            mData = null;
                            return data;
                        }
                    }
                    catch (Exception ex) {
                        TraceLog.LogException(ex);
                        return null;
                    }
                }
            }

            /// <summary>
            /// Besides testing the match, this claims the reply: it stores the data, zeroes the
            /// correlator and sets OK under the waiter's lock. For example, with a waiter for
            /// correlator 7 from device A, the first Put from A with sequence 7 matches; a second
            /// one does not, because the correlator is now 0.
            /// </summary>
            public bool IsWaitingFor(EndPoint ep, ushort correlator, byte[] data) {
                bool result = false;
                lock (this) {
                    if (mCorrelator != 0 && correlator == mCorrelator && EndPointUtil.SameDevice(mHS1_ep, ep)) {
                        mData = data;
                        mCorrelator = 0;
                        result = true;
                        mErrorCode = ResponseCode.OK;
                    }
                }

                if (result) {
                    // The event is set outside the lock, after the data is stored, so Wait finds
                    // the data once it wakes.
                    mWaitEvent.Set();
                }

                return result;
            }

            private void OnTimedOut(object obj) {
                lock (this) {
                    // A reply that comes after the time-out is no longer taken.
                    mCorrelator = 0;
                    mErrorCode = ResponseCode.RequestTimeOut;
                }
                // Wakes Wait on the timer thread. Unless a reply was stored first, Wait then finds
                // mData still null.
                mWaitEvent.Set();
            }
        }


        /// <summary>
        /// These defaults select IrDA. The static constructor may overwrite these readonly fields
        /// from app settings.
        /// </summary>
        private static readonly bool sAF_IrDA = true;
        private static readonly bool sAF_INET = false;
        private static readonly string sHS1_service = "HS_OBEX";
        private static readonly string sCR_service = "HS_OBEX";

        private static readonly IPAddress sHS1_ipAddress = IPAddress.Loopback;
        private static readonly int sHS1_port = 1001;
        private static readonly int sCR_port = 1002;

        /// <summary>
        /// The address-family setting is compared case-insensitively. A missing or unrecognised
        /// value keeps the IrDA defaults. A value that fails to parse is logged and its default is
        /// kept. ip is reused for the port settings, so each log message shows the raw text that
        /// failed.
        /// </summary>
        static HS1ObexServer() {
            string af = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.AF");
            if (af != null) {
                if (String.Compare("IrDA", af, true) == 0) {
                    sAF_IrDA = true;
                    sAF_INET = false;
                    sHS1_service = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.HS1_Service", sHS1_service);
                    sCR_service = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.CR_Service", sCR_service);
                } else if (String.Compare("INET", af, true) == 0) {
                    sAF_IrDA = false;
                    sAF_INET = true;
                    string ip = "";

                    try {
                        ip = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.HS1_IPAddress");
                        if (ip != null) {
                            sHS1_ipAddress = IPAddress.Parse(ip);
                        }
                    } catch (Exception) {
                        TraceLog.LogError("Exception parsing HS1_IPAddress '{0}' from app.config", ip);
                    }

                    try {
                        ip = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.HS1_Port");
                        if (ip != null) {
                            sHS1_port = Int32.Parse(ip);
                        }
                    } catch (Exception) {
                        TraceLog.LogError("Exception parsing HS1_Port '{0}' from app.config", ip);
                    }

                    try {
                        ip = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.CR_Port");
                        if (ip != null) {
                            sCR_port = Int32.Parse(ip);
                        }
                    } catch (Exception) {
                        TraceLog.LogError("Exception parsing CR_Port '{0}' from app.config", ip);
                    }
                }
            }
        }

        private void Start() {
            // Start may run only once per instance; a second call throws instead of opening
            // another listener.
            if (mListener != null) {
                throw new InvalidOperationException("posible logic error, HS1ObexServer listener is not null before start");
            }

            mListener = new ObexAsyncListener(LocalObexServerEndPoint);
            mListener.Start(new ObexAsyncListener.ConnectHandler(OnConnected));
        }

        private void Stop() {
            if (mListener != null) {
                mListener.Stop();
                mListener = null;
            }
        }

        /// <summary>
        /// Each connection is served on its own thread, so one peer's slow exchange does not hold
        /// up the others. A new Thread is a foreground thread by default, so an open connection
        /// keeps the process alive until it ends.
        /// </summary>
        private void OnConnected(ObexAsyncListener listener, ServerSideConnection conn) {
            Object peer = conn.Transport;
            HalfConnection half_conn = new HalfConnection(conn);
            Thread half_conn_thread = new Thread(new ThreadStart(half_conn.Start));
            half_conn_thread.Start();
            TraceLog.LogVerbose("Started new thread to handle connection {0}", peer);
        }

        /// <summary>
        /// Serves one accepted connection until Disconnect or an exception ends its loop.
        /// </summary>
        class HalfConnection {
            private ServerSideConnection mConnection;
            private EndPoint mPeer;

            public HalfConnection(ServerSideConnection conn) {
                mConnection = conn;
                SocketTransport tran = conn.Transport as SocketTransport;
                // The transport must be a SocketTransport; otherwise tran is null and reading Peer
                // throws.
                mPeer = tran.Peer;
            }

            public void Start() {
                try {
                    while (mConnection != null) {
                        RequestPacket req = mConnection.ReceiveRequest();
                        switch (req.OpCode) {
                            case ObexOpCode.Connect:
                                mConnection.SendPacket(new ConnectResponsePacket(ResponseCode.OK));
                                break;

                            case ObexOpCode.Disconnect:
                                mConnection.SendResponse(ResponseCode.OK);
                                mConnection.Close();
                                mConnection = null; // Exit the loop
                                break;

                            case ObexOpCode.Put: {
                                    // For a multi-packet Put, ContinuePutResponse gathers the
                                    // remaining packets and returns null if the transfer fails or
                                    // is aborted.
                                    byte[] req_buf = mConnection.ContinuePutResponse((PutPacket)req);
                                    if (req_buf == null) {
                                        TraceLog.LogInfo("multi-packet Put request error/aborted from {0} request discarded", mPeer);
                                    }
                                    else {
                                        ProcessPutRequest(req_buf);
                                    }
                                }
                                break;

                            case ObexOpCode.Put_F: {
                                    byte[] req_buf = null;
                                    // Only the first EndOfBody header is used as the payload.
                                    foreach (Header hdr in req.Headers.Select(HeaderSelector.Selector((byte)Zentevik.LanmeBex.DataSDK.Obex.HeaderType.EndOfBody))) {
                                        req_buf = ((EndOfBodyHeader)hdr).Value;
                                        break;
                                    }
                                    if (req_buf != null) {
                                        // OK is sent before the payload is processed, so the peer
                                        // is acknowledged even when no waiter matches.
                                        mConnection.SendResponse(ResponseCode.OK);

                                        ProcessPutRequest(req_buf);
                                    }
                                    else { // p66 Section 3.3.3.1
                                        TraceLog.LogWarning("Single packet put from {0} with no/empty request data, reject request", mPeer);
                                        mConnection.SendResponse(ResponseCode.BadRequest);
                                    }
                                }
                                break;

                            case ObexOpCode.Abort:
                                // Abort is simply acknowledged; the loop keeps no per-request
                                // state to clear.
                                mConnection.SendResponse(ResponseCode.OK);
                                break;

                            default:
                                // Any other opcode is answered with NotImplemented, and the loop
                                // goes on.
                                mConnection.SendResponse(ResponseCode.NotImplemented);
                                break;
                        }
                    }
                }
                catch (Exception ex) {
                    TraceLog.LogError("Exception while receiving/waiting from {0},{1}", mPeer, ex);
                }

                // Reached after an exception, because the Disconnect path has already closed the
                // connection and set it to null.
                if (mConnection != null) {
                    try {
                        mConnection.Dispose();
                        mConnection = null;
                    }
                    catch (Exception) {
                    }
                }
            }

            /// <summary>
            /// Parses the FileHeader from the start of the payload and uses its SequenceNumber as
            /// the correlator. The whole buffer, header included, is handed to the waiter. The
            /// result is false for a parse failure or a zero correlator and true otherwise, even
            /// when no waiter matched.
            /// </summary>
            private bool ProcessPutRequest(byte[] req_buf) {
                int buf_pos = 0;
                ushort correlator = 0;

                try {
                    FileHeader file_header = new FileHeader(req_buf, ref buf_pos);
                    correlator = file_header.SequenceNumber;
                }
                catch (Exception ex) {
                    TraceLog.LogException(ex);
                    return false;
                }

                if (correlator != 0) { // check correlator
                    lock (HS1ObexServer.Waiters) {
                        // Here the Waiters lock is held while each waiter's own lock is taken.
                        // Matching stops at the first waiter that claims the reply.
                        foreach (ReplyWaiter waiter in HS1ObexServer.Waiters) {
                            if (waiter.IsWaitingFor(mPeer, correlator, req_buf)) {
                                TraceLog.LogVerbose("Reply from {0} with correlator {1} waiter found", mPeer, correlator);
                                return true;
                            }
                        }
                    }
                    TraceLog.LogVerbose("No waiter found for request from {0} with correlator {1}", mPeer, correlator);
                    return true;
                } else {
                    TraceLog.LogWarning("Correlator is zero from {0}", mPeer);
                    return false;
                }
            }

        }
    }
}
