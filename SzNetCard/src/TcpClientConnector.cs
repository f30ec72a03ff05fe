using System;

namespace SzNetCard
{
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Encapsulates a thread-safe, timeout-enabled asynchronous connection attempt.
    /// Static-only class. Use the TcpClientConnector.Connect() method to attempt a connection.
    /// </summary>
    public class TcpClientConnector
    {
        /// <summary>
        /// A small class used to transport connection state information around the threadpool.
        /// </summary>
        private class ConnectorState
        {
            /// <summary>
            /// The endpoint to connect to.
            /// </summary>
            public IPEndPoint IP;

            // These variables are all declared volatile because they are manipulated by worker threads.

            /// <summary>
            /// The thread used to make the connection. This is used to allow aborting the thread should
            /// the connection take too long.
            /// </summary>
            public volatile Thread Thread;

            /// <summary>
            /// The TcpClient being used to make the connection. This will be returned to the initial caller.
            /// </summary>
            public volatile TcpClient TcpClient;

            /// <summary>
            /// The exception (if any) thrown during the connection process.
            /// </summary>
            public volatile Exception Exception;

            /// <summary>
            /// Flag indicating whether or not the connection attempt was aborted.
            /// 
            /// If true, the initial caller has stopped listening. Any connection must be cleaned up and 
            /// disposed of.
            /// </summary>
            public volatile bool Aborted;

            /// <summary>
            /// ManualResetEvent flagged when the connection process has completed.
            /// </summary>
            public readonly ManualResetEvent Completed = new ManualResetEvent(false);

            /// <summary>
            /// Aborts the connection attempt by killing the connection thread.
            /// </summary>
            public void Abort()
            {
                // Abort runs at most once; the flag also tells the connect thread to close a
                // connection that completes late. Under the lock the connect thread is either
                // still connecting, or done with its result: then its pool thread may already run
                // other work, and only a client it left is closed.
                lock (this)
                {
                    if (this.Aborted) return;
                    this.Aborted = true;
                    if (this.Completed.WaitOne(0, false))
                    {
                        if (this.TcpClient != null) this.TcpClient.Close();
                        return;
                    }
                    try
                    {
                        // Thread can still be null if the pool thread has not started yet; the empty
                        // catch absorbs that and any abort failure.
                        this.Thread.Abort();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to TcpClient.Connect to a remote TCP port with a specified timeout. Throws SocketException on timeout.
        /// </summary>
        /// <param name="ipstr">Remote IP address</param>
        /// <param name="port">Remote port number</param>
        /// <param name="milliseconds">Timeout value in milliseconds</param>
        /// <returns>A connected TcpClient</returns>
        public static TcpClient Connect(string ipstr, int port, int milliseconds)
        {
            // This object will contain everything the connection thread needs to know about its work
            // assignment, and everything it needs to tell the spawning thread about its results.
            ConnectorState state = new ConnectorState();
            // Only literal IP addresses are accepted; a host name throws here, before any thread
            // is queued.
            state.IP = new IPEndPoint(IPAddress.Parse(ipstr), port);

            ThreadPool.QueueUserWorkItem(new WaitCallback(ConnectThreaded), state);

            if (state.Completed.WaitOne(milliseconds, false))
            {
                if (state.TcpClient != null)
                    return state.TcpClient;
                // Reached when the connect thread caught an error; that exception is rethrown to
                // the caller.
                throw state.Exception;
            }
            state.Abort();
            // The timeout is reported with this socket error code.
            throw new SocketException((int)SocketError.HostNotFound);
        }

        /// <summary>
        /// ThreadPool handler.
        /// 
        /// Creates, opens, and cleans up the connection attempt.
        /// </summary>
        /// <param name="state">ConnectorState object</param>
        private static void ConnectThreaded(object state)
        {
            ConnectorState cs = (ConnectorState)state;

            // Let the calling thread know how to abort us if things are taking too long
            cs.Thread = Thread.CurrentThread;

            TcpClient tcpClient = null;
            try
            {
                tcpClient = new TcpClient();
                // Blocks until the connection succeeds or fails; the caller may have given up by
                // then.
                tcpClient.Connect(cs.IP);

                // Enforce nice clean close under all circumstances
                lock (cs)
                {
                    if (cs.Aborted)
                    {
                        try
                        {
                            // Closing the client also closes the stream, according to the docs
                            tcpClient.GetStream().Close();
                        }
                        catch { }
                        try
                        {
                            tcpClient.Close();
                        }
                        catch { }
                    }
                    else
                    {
                        cs.TcpClient = tcpClient;
                        cs.Completed.Set();
                    }
                }
            }
            catch (Exception e)
            {
                // Something went wrong. The client is closed, and the exception saved so it can
                // be thrown to the caller.
                if (tcpClient != null) tcpClient.Close();
                lock (cs)
                {
                    cs.Exception = e;
                    cs.Completed.Set();
                }
            }
        }
    }
}
