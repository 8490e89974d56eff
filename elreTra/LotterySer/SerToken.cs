/*
 * Keeps one TCP client connection to a server chosen from a rotating address queue, and turns
 * SendCommandAsync calls into queued commands that a background loop sends one at a time. Each
 * accepted command is also registered with SerTimeOut (20000 ms default); a parsed reply or a send
 * failure removes that entry, and replies, errors and timeouts are all reported through
 * EventArgs.StartHandleCommand, with Header carrying the error text. The socket is opened lazily
 * by the send loop, the receive chain refreshes _lastActiveTime, and after UserLoadingCompleted a
 * heartbeat timer closes a socket silent for 10 s and queues a HeartConnect command every 3 s.
 */
using elreTra.BaseMethod;
using elreTra.ProtocolArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace elreTra.LotterySer
{
    public class SerToken
    {
        #region Fields

        /// <summary>
        /// 连接地址队列
        /// </summary>
        private Queue<IPEndPoint> _serAddress { get; set; }
        /// <summary>
        /// 连接服务端socket
        /// </summary>
        private Socket _connectSocket { get; set; }

        /// <summary>
        /// Receives every outcome: server replies, send errors, timeouts and new-connection
        /// notices.
        /// </summary>
        public SerEvents EventArgs { get; set; }
        /// <summary>
        /// 数据等待处理队列
        /// </summary>
        public SerTimeOut _serTimeOut { get; set; }
        /// <summary>
        /// 数据接收解析
        /// </summary>
        private ReceiveProtocolParser _receiveProtocolParser { get; set; }
        /// <summary>
        /// 数据发送解析
        /// </summary>
        private SeedProtocolParser _seedProtocolParser { get; set; }
        /// <summary>
        /// socket接收buffer
        /// </summary>
        private byte[] _receiveBuffer { get; set; }
        /// <summary>
        /// 上一次活跃时间
        /// </summary>
        private DateTime _lastActiveTime { get; set; }
        /// <summary>
        /// 数据发送信号
        /// </summary>
        private ManualResetEvent _manualSendCommandEvent { get; set; }

        /// <summary>
        /// Put into the Header of each command built later; it is null until UserLoadingCompleted
        /// runs.
        /// </summary>
        private string _userID { get; set; }

        private string _addressUri { get; set; }

        /// <summary>
        /// Stays null until UserLoadingCompleted, so no heartbeat runs before a user is set.
        /// </summary>
        private Timer _heartTimer;

        #endregion
        public SerToken(KeyValuePair<string, int> address, string uri)
        {
            this._addressUri = uri;
            #region 连接地址
            this._serAddress = new Queue<IPEndPoint>();

            // The downloaded list takes priority; the address pair passed in is used only when
            // that list is empty.
            List<IPEndPoint> endPoints = DownHelper.DownAddressBack(_addressUri);

            if (endPoints.Count >= 1)
            {
                endPoints.ForEach((a) => this._serAddress.Enqueue(a));
            }
            else
            {
                this._serAddress.Enqueue(new IPEndPoint(IPAddress.Parse(address.Key), address.Value));
            }
            #endregion




            this.EventArgs = new SerEvents();

            this._receiveProtocolParser = new ReceiveProtocolParser();
            this._seedProtocolParser = new SeedProtocolParser();

            // One 1 MiB buffer is reused by each receive; a new receive is posted only after the
            // previous one has been handed to the parser.
            this._receiveBuffer = new byte[1048576];

            this._manualSendCommandEvent = new ManualResetEvent(false);
            //启动发送数据监听线程
            Task.Factory.StartNew(() => AsynSendCommandThread());

            _serTimeOut = new SerTimeOut(20000);
            _serTimeOut.SerTimeOutCompleted += new SerTimeOut.TimeOutCommandEvent(_serTimeOut_SerTimeOutCompleted);


        }
        /// <summary>
        /// Starts the heartbeat 3 s after the user is set, then every 3 s.
        /// </summary>
        public void UserLoadingCompleted(string userID)
        {
            this._userID = userID;
            _heartTimer = new Timer(this.TimerHeartConnect);

            _heartTimer.Change(3000, 3000);
        }

        /// <summary>
        /// 关闭连接socket
        /// </summary>
        public void CloseSocket()
        {
            try
            {
                // Clearing the field is what makes the send loop open a new connection for its
                // next command.
                if (this._connectSocket != null)
                {
                    this._connectSocket.Shutdown(SocketShutdown.Both);
                    this._connectSocket.Close();
                    this._connectSocket = null;
                    this._receiveProtocolParser.Dispose();
                }
            }
            catch (Exception)
            {
                // The field is still cleared on failure so reconnection happens, though the parser
                // Dispose is skipped then.
                _connectSocket = null;
            }

        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="args"></param>
        public void SendCommandAsync(ECommandName commandName, object args)
        {
            StartSendCommandAsync(commandName, args, null, null);
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="args"></param>
        /// <param name="timeOutSpan">发送后超时时间(单位：毫秒),默认20000</param>
        public void SendCommandAsync(ECommandName commandName, object args, int timeOutSpan)
        {
            StartSendCommandAsync(commandName, args, null, timeOutSpan);
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="args"></param>
        /// <param name="state">唯一回调内容</param>
        public void SendCommandAsync(ECommandName commandName, object args, string state)
        {
            StartSendCommandAsync(commandName, args, state, null);
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="args"></param>
        /// <param name="state">唯一回调内容</param>
        /// <param name="timeOutSpan">发送后超时时间(单位：毫秒),默认20000</param>
        public void SendCommandAsync(ECommandName commandName, object args, string state, int timeOutSpan)
        {
            StartSendCommandAsync(commandName, args, state, timeOutSpan);
        }
        /// <summary>
        /// 入队等待发送
        /// </summary>
        private void StartSendCommandAsync(ECommandName commandName, object args, string state, int? timeOutSpan)
        {

            try
            {
                // Index is the enum value cast to short; together with State it is the key used to
                // match replies and timeouts.
                var command = new CommandToken { Index = (short)commandName, Header = this._userID, Content = args, State = state };
                //检查指令是否存在
                if (_seedProtocolParser.AddSeedProtocolCache(command))
                {
                    // Timeout tracking and the wake-up happen only for a newly queued command; a
                    // duplicate is dropped silently with no event.
                    this._serTimeOut.Add(command.Index, command.State, timeOutSpan);
                    this._manualSendCommandEvent.Set();
                }
            }
            catch (Exception ex)
            {
                // A failure is reported with the same shape as a reply, with the exception message
                // in Header and no Content.
                EventArgs.StartHandleCommand(new CommandToken { Index = (short)commandName, Header = ex.Message, State = state });
            }
        }

        /// <summary>
        /// Runs forever on a task; the event stays set while commands remain and is reset only when
        /// a dequeue finds the queue empty.
        /// </summary>
        private void AsynSendCommandThread()
        {
            while (true)
            {
                try
                {
                    this._manualSendCommandEvent.WaitOne();

                    CommandToken command = null;
                    //检查指令是否存在

                    if (this._seedProtocolParser.GetFirstSeedCommandToken(ref command))
                    {
                        try
                        {
                            // Connect on demand: try the current addresses, and if all fail
                            // download the list again, replace the queue and try once more.
                            if (this._connectSocket == null)
                            {
                                this._connectSocket = GetConnectSocket();
                                if (this._connectSocket == null)
                                {
                                    List<IPEndPoint> endPoints = DownHelper.DownAddressBack(_addressUri);
                                    if (endPoints.Count >= 1)
                                    {
                                        this._serAddress.Clear(); endPoints.ForEach((a) => this._serAddress.Enqueue(a));
                                        this._connectSocket = GetConnectSocket();
                                    }
                                }
                            }
                            if (this._connectSocket == null)
                            {
                                // Throwing routes the command to the catch below, so the caller
                                // gets the failure as a reply.
                                throw new Exception("连接服务器失败!");
                            }

                            var seed = this._seedProtocolParser.ToSeedProtocol(command);

                            IAsyncResult asynResult = this._connectSocket.BeginSend(seed, 0, seed.Length, SocketFlags.None, null, null);

                            // Waits at most 3 s for the send to finish before reporting it as
                            // failed.
                            asynResult.AsyncWaitHandle.WaitOne(3000, false);

                            if (!asynResult.IsCompleted)
                            {
                                throw new Exception("消息发送超时!");
                            }

                        }
                        catch (Exception ex)
                        {
                            // The failure goes through ParserCommand so its timeout entry is
                            // removed and no later timeout event is raised for it.
                            command.Content = null;
                            command.Header = ex.Message;

                            ParserCommand(command);
                        }
                        finally
                        {
                            // Runs after both success and failure, once the command has been sent
                            // or reported.
                            command.Dispose();
                        }
                    }
                    else
                    {
                        this._manualSendCommandEvent.Reset();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Tries each address at most once, always connecting to the head; a timeout or exception
        /// moves that address to the back, so a working address stays first. Example: [A,B,C], A
        /// times out giving [B,C,A], B connects and is returned with B still first.
        /// </summary>
        private Socket GetConnectSocket()
        {
            int length = this._serAddress.Count;
            for (int i = 0; i < length; i++)
            {
                try
                {
                    IPEndPoint endPoint = this._serAddress.Peek();

                    Socket connectSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    IAsyncResult asynResult = connectSocket.BeginConnect(endPoint, null, null);

                    // 2500 ms per address, so three unreachable addresses cost about 7.5 s.
                    asynResult.AsyncWaitHandle.WaitOne(2500, false);

                    if (!asynResult.IsCompleted)
                    {
                        connectSocket.Close(); connectSocket.Dispose();

                        this._serAddress.Enqueue(this._serAddress.Dequeue());
                    }
                    else
                    {
                        // EndConnect throws if the connection was refused, and the catch then
                        // moves the address to the back, so the next iteration tries another.
                        connectSocket.EndConnect(asynResult);

                        // The receive chain starts before the socket is returned, with the socket
                        // passed as the callback state.
                        connectSocket.BeginReceive(this._receiveBuffer, 0, this._receiveBuffer.Length, SocketFlags.None, new AsyncCallback(BeginReceiveCompleted), connectSocket);

                        EventArgs.SendNewSocketConnectEvent();


                        // Resets the activity time so the heartbeat does not close a fresh
                        // connection.
                        this._lastActiveTime = DateTime.Now;

                        return connectSocket;
                    }

                }
                catch (Exception)
                {
                    this._serAddress.Enqueue(this._serAddress.Dequeue());
                }
            }
            return null;
        }

        private void BeginReceiveCompleted(IAsyncResult asyncResult)
        {
            try
            {
                // Set before EndReceive, so even a failing completion counts as activity.
                this._lastActiveTime = DateTime.Now;

                Socket socket = asyncResult.AsyncState as Socket;

                int receiveLength = socket.EndReceive(asyncResult);

                // A zero-byte receive means the server closed the connection; the throw sends it
                // to CloseSocket.
                if (receiveLength >= 1)
                {
                    this._receiveProtocolParser.AddReceiveProtocolCache(this._receiveBuffer, 0, receiveLength);
                    //继续接收数据
                    socket.BeginReceive(this._receiveBuffer, 0, this._receiveBuffer.Length, SocketFlags.None, new AsyncCallback(BeginReceiveCompleted), socket);

                    // The next receive is already posted, so the packets parsed so far are handled
                    // while more data can arrive.
                    var commands = this._receiveProtocolParser.GetReveiveProtocolPack();

                    for (int i = 0; i < commands.Count; i++)
                    {
                        ParserCommand(commands[i]);
                    }
                }
                else
                {
                    throw new Exception("服务器已断开!");
                }
            }
            catch (Exception)
            {
                // Any error here, including one thrown by a handler in the loop above, closes the
                // socket.
                CloseSocket();
            }
        }

        private void ParserCommand(CommandToken command)
        {
            // Clears the pending timeout for the same Index and State; a reply with no matching
            // entry is still reported.
            this._serTimeOut.Remove(command.Index, command.State);
            EventArgs.StartHandleCommand(command);
        }


        /// <summary>
        /// Called from SerTimeOut's timer thread, inside its list lock.
        /// </summary>
        private void _serTimeOut_SerTimeOutCompleted(short index, string state)
        {
            var command = new CommandToken
            {
                Index = index,
                Content = null,
                Header = "消息接收超时",
                State = state,
            };
            // The timeout is reported through the same path as a reply, with null Content and a
            // fixed Header text.
            EventArgs.StartHandleCommand(command);
        }

        private void TimerHeartConnect(object state)
        {
            if (this._connectSocket != null)
            {
                // _lastActiveTime changes only on connect and receive; for example, last data at
                // t=0 and a tick at t=12 s closes the socket.
                if (DateTime.Now.Subtract(_lastActiveTime).TotalMilliseconds >= 10000)
                {
                    CloseSocket();
                }
            }
            // Queued even when disconnected, so the send loop reconnects to send it; while an
            // earlier heartbeat is still queued, this one is refused as a duplicate.
            this.SendCommandAsync(ECommandName.HeartConnect, null);
        }
    }
}
