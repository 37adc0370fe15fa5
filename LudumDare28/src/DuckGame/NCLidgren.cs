/*
 * Carries the game's networking over the Lidgren library. Hosting creates and starts a server
 * peer, and joining creates and starts a client peer; each then starts the matching base-class
 * thread. Outgoing bytes are copied into a Lidgren message and sent unreliably. Both thread spins
 * empty the peer's incoming queue: library log and status messages become NCError entries on
 * _pendingMessages, and data payloads go to OnPacket together with the sender's connection.
 */
namespace DuckGame
{
    internal class NCLidgren : NCNetworkImplementation
    {
        /// <summary>
        /// The one peer used by both the host and join paths; while it is null, hosting may start
        /// and the spin loop reports a lost connection.
        /// </summary>
        private Lidgren.Network.NetPeer _peer;
        /// <summary>
        /// Set only when joining: the connection that Connect returns for the server.
        /// </summary>
        private Lidgren.Network.NetConnection _serverConnection;
        public NCLidgren(Network c, int networkIndex) : base(c, networkIndex)
        {
        }
        /// <summary>
        /// Only the first length bytes of data are written, so a larger reused buffer works.
        /// Unreliable delivery on channel 0 means packets may be dropped or arrive out of order.
        /// </summary>
        public override NCError OnSendPacket(byte[] data, int length, object connection)
        {
            Lidgren.Network.NetOutgoingMessage om = _peer.CreateMessage();
            om.Write(data, 0, length);
            (connection as Lidgren.Network.NetConnection).SendMessage(om, Lidgren.Network.NetDeliveryMethod.Unreliable, 0);
            return null;
        }

        public override string GetConnectionIdentifier(object connection)
        {
            // Both the identifier and the name are the remote endpoint's text, so two connections
            // from one address differ only by port.
            Lidgren.Network.NetConnection con = connection as Lidgren.Network.NetConnection;
            return con.RemoteEndPoint.ToString();
        }

        public override string GetConnectionName(object connection)
        {
            Lidgren.Network.NetConnection con = connection as Lidgren.Network.NetConnection;
            return con.RemoteEndPoint.ToString();
        }

        public override NCError OnHostServer(string identifier, int port, NetworkLobbyType lobbyType, int maxConnections)
        {
            // Hosting again while a peer exists returns an Error result and leaves the running
            // server untouched.
            if (_peer == null)
            {
                Lidgren.Network.NetPeerConfiguration c = new Lidgren.Network.NetPeerConfiguration(identifier);
                c.MaximumConnections = maxConnections;
                c.Port = port;
                _peer = new Lidgren.Network.NetServer(c);
                _peer.Start();
                StartServerThread();
                return new NCError("server started on port " + port + ".", NCErrorType.Success);
            }
            return new NCError("server is already started...", NCErrorType.Error);
        }

        public override NCError OnJoinServer(string identifier, int port, string ip)
        {
            Lidgren.Network.NetPeerConfiguration c = new Lidgren.Network.NetPeerConfiguration(identifier);
            _peer = new Lidgren.Network.NetClient(c);
            _peer.Start();
            // Connect only begins the handshake, so the Success result means connecting has
            // started, not that it is done.
            _serverConnection = _peer.Connect(ip, port);
            StartClientThread();
            return new NCError("client connecting to " + ip + ":" + port + ".", NCErrorType.Success);
        }

        protected override NCError OnSpinServerThread()
        {
            if (_peer == null)
                return new NCError("connection was lost.", NCErrorType.CriticalError);
            Lidgren.Network.NetIncomingMessage im;
            // ReadMessage gives null once the queue is empty, so each spin handles every message
            // queued so far and then returns.
            while ((im = _peer.ReadMessage()) != null)
            {
                switch (im.MessageType)
                {
                    case Lidgren.Network.NetIncomingMessageType.DebugMessage:
                    case Lidgren.Network.NetIncomingMessageType.VerboseDebugMessage:
                        _pendingMessages.Enqueue(new NCError(im.ReadString(), NCErrorType.Debug));
                        break;
                    case Lidgren.Network.NetIncomingMessageType.WarningMessage:
                        _pendingMessages.Enqueue(new NCError(im.ReadString(), NCErrorType.Warning));
                        break;
                    case Lidgren.Network.NetIncomingMessageType.ErrorMessage:
                        _pendingMessages.Enqueue(new NCError(im.ReadString(), NCErrorType.Error));
                        break;
                    case Lidgren.Network.NetIncomingMessageType.StatusChanged:
                        // The status byte is read before the reason string because they are stored
                        // in that order; the text shows the peer's overall status.
                        Lidgren.Network.NetConnectionStatus status = (Lidgren.Network.NetConnectionStatus)im.ReadByte();
                        _pendingMessages.Enqueue(new NCError("Network Status: " + _peer.Status + " (" + im.ReadString() + ")", NCErrorType.Message));
                        break;
                    case Lidgren.Network.NetIncomingMessageType.Data:
                        // LengthBytes covers the whole payload, so OnPacket gets exactly the bytes
                        // that OnSendPacket wrote.
                        this.OnPacket(im.ReadBytes(im.LengthBytes), im.SenderConnection);
                        break;
                    default:
                        _pendingMessages.Enqueue(new NCError("Unhandled type: " + im.MessageType, NCErrorType.Message));
                        break;
                }
                // Recycle hands the message back to Lidgren's pool; im must not be used after this
                // call.
                _peer.Recycle(im);
            }
            return null;
        }

        protected override NCError OnSpinClientThread()
        {
            // The client runs the same loop because both roles read from the one _peer.
            return OnSpinServerThread();
        }
    }
}
