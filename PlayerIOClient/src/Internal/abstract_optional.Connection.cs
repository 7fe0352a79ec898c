/*
 * Runs one peer connection whose wire protocol starts as Auto and is fixed either by our own
 * choice or by the first incoming bytes. A leading protocol byte picks a binary or WebSocket
 * framing, and later bytes go to the deserializer, which calls back into this connection. When the
 * bytes form an HTTP request instead, a WebSocket upgrade gets a handshake reply; any other
 * request is answered through GetHttpReply and the connection is closed. Outgoing messages are
 * serialized once per message and cached on it. Subclasses hook in through OnAutoProtocolSelection
 * and GetHttpReply.
 */
using System;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;
using System.IO;
using PlayerIOClient.Internal.Binary;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Manages the actual connection object which can be Sockets or WebSockets.
	/// </summary>
	internal abstract class Connection_optional :ServerConnection
	{
        /// <summary>
        /// Stays Auto until setProtocol runs; Send refuses to work while it is Auto.
        /// </summary>
        Protocol _protocol = Protocol.Auto;
        /// <summary>
        /// The protocol used to communicate
        /// </summary>
        public Protocol Protocol
        {
            get{return _protocol;}
        }

        static Connection_optional()
        {
            // Runs once per process before any instance exists, so no connection of this type can
            // be created on a big-endian machine.
            if (!BitConverter.IsLittleEndian)
            {
                throw new Exception("You can't run the socket library on big endian machines: we only currently support running on little endian machines.");
            }
        }



        #region Sending (outgoing data)

        Serializer serializer = new Serializer();
        /// <summary>
        /// Assigned only in setProtocol, and only for Binary, where the serializer object also
        /// serves as the deserializer.
        /// </summary>
        Deserializer deserializer = null; //To be set when the protocol is selected

        /// <summary>
        /// Send the actual bytes of the specific protocol.
        /// </summary>
        public void SendProtocolSelection(Protocol newProtocol)
        {
            // The peer reads this single byte as the protocol choice, the same byte receivedBytes
            // looks at while still in Auto.
            SendBytes(new byte[] { (byte)newProtocol });

            // Passing false means OnAutoProtocolSelection is not raised for a protocol we chose
            // ourselves.
            setProtocol(newProtocol, false);
        }

        /// <summary>
        /// 'Just' sets the protocol to use.
        /// </summary>
        void setProtocol(Protocol newProtocol, bool isAutoSelection)
        {
            _protocol = newProtocol;
            switch (_protocol)
            {
                case Protocol.Binary:
                    deserializer = serializer;
                    break;
            }

            // Only selections made from incoming data reach the subclass hook.
            if (isAutoSelection){
                OnAutoProtocolSelection(newProtocol);
            }
        }

        public void Send(Message message)
        {
            Counters.Sent(0, 1);

            Message.SerializedBytes bytes = null;
            switch (Protocol)
            {
                case Protocol.Binary:
                    // The encoded bytes are stored on the message, so sending one message on many
                    // connections serializes it only once.
                    if (message.SerializedCache_Binary == null)
                    {
                        using (var stream = new StreamOutput())
                        {
                            serializer.Serialize(message, stream);
                            message.SerializedCache_Binary = new Message.SerializedBytes(stream.GetBytes());
                        }
                    }

                    bytes = message.SerializedCache_Binary;
                    break;

                case Protocol.Auto:
                    // Throwing here stops any bytes from going out before both sides agree on a
                    // protocol.
                    throw new Exception("You can't send from a connection with Auto Protocol. First set the protcol to the desired type.");
            }

            SendBytes(bytes.Array, bytes.Start, bytes.Count);
        }

        /// <summary>
        /// Called when we got *raw* bytes
        ///  - Parses them
        ///  - builds messages from them
        ///  - sends mesages to OnReceived to be handled
        /// </summary>
        public override void ReceivedBytes(byte[] buffer, int start, int count)
        {
            // Public entry point that forwards to receivedBytes, which also calls itself for the
            // bytes left after a protocol byte.
            receivedBytes(buffer, start, count);
        }


        #endregion

        #region Receiving (incomming data)

        /// <summary>
        /// Called when we got *raw* bytes
        ///  - Parses them
        ///  - builds messages from them
        ///  - sends mesages to OnReceived to be handled
        /// </summary>
        public void receivedBytes(byte[] buffer, int start, int count)
        {
            switch (Protocol)
            {
                case Protocol.WebsocketRfc6544Binary:
                case Protocol.WebsocketV76Base64:
                case Protocol.Binary:
                // Any exception while decoding is logged with the peer's endpoint and the
                // connection is dropped, so bad input never reaches the caller.
                try{
                    deserializer.Deserialize(buffer, start, count, this);
                }catch (Exception e)
                {
                    LogWarn("Unhandled exception while deserializing message from client@" + EndPoint + ", disconnecting.", e);
                    Disconnect();
                }
                break;

                case Protocol.Auto:
                // Once an HTTP request has started, every later chunk belongs to it; otherwise the
                // first byte is read as the protocol id. A first byte that matches no case below
                // is ignored and the protocol stays Auto.
                var selectedProtocol = httpRequest != null ? Protocol.Http : (Protocol)buffer[start];

                switch (selectedProtocol)
                {
                    case Protocol.WebsocketRfc6544Binary:
                    case Protocol.WebsocketV76Base64:
                    case Protocol.Binary:
                        setProtocol(selectedProtocol, true);
                        // A chunk can carry the protocol byte and message data together; with
                        // count 10, the remaining 9 bytes from start+1 are fed back through the
                        // newly chosen protocol.
                        if (count>1){
                            receivedBytes(buffer, start+1, count-1);
                        }
                    break;

                    case Protocol.Http:
                        if (httpRequest == null)
                        {
                            httpRequest = new Http.Request();
                        }

                        // Bytes are buffered until AddBytes returns true; until then nothing is
                        // sent and the request is kept for the next chunk.
                        if (httpRequest.AddBytes(buffer, start, count))
                        {
                            var upgradeHeader = "";
							var isUpgrade = httpRequest.Headers.TryGetValue("upgrade", out upgradeHeader);
							// Headers are looked up by lower-case name, and the upgrade value is
							// compared ignoring case, so "WebSocket" also matches.
							if (isUpgrade && string.Compare(upgradeHeader, "websocket", /*ignoreCase*/ true) == 0)
							{
								//Send WebSocket handshake
								// http://en.wikipedia.org/wiki/WebSockets#WebSocket_protocol_handshake

								using (var memory = new MemoryStream(2048))
								using (var streamwriter = new StreamWriter(memory, new UTF8Encoding(false)))
								{
									var headers = httpRequest.Headers;
									streamwriter.WriteLine("HTTP/1.1 101 WebSocket Protocol Handshake");
									streamwriter.WriteLine("Upgrade: websocket");
									streamwriter.WriteLine("Connection: Upgrade");
									if (headers.ContainsKey("origin"))
									{
										streamwriter.WriteLine("Sec-WebSocket-Origin: " + headers["origin"]);
									}
									streamwriter.WriteLine("Sec-WebSocket-Location: ws://" + headers["host"] + httpRequest.Resource);
									string protocol = null;
									if (headers.TryGetValue("sec-websocket-protocol", out protocol))
									{
										streamwriter.WriteLine("Sec-WebSocket-Protocol: " + protocol);
									}

									// A sec-websocket-key header selects the newer handshake;
									// without it the older two-key challenge below is used.
									if (headers.ContainsKey("sec-websocket-key"))
                                    {
                                        // The key plus the WebSocket handshake's fixed GUID is
                                        // SHA-1 hashed and Base64 encoded to give the accept value
                                        // the client checks.
                                        var response = headers["sec-websocket-key"] + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
                                        var shaResult = System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(response));
                                        var accept = Convert.ToBase64String(shaResult);
                                        streamwriter.WriteLine("Sec-WebSocket-Accept: " + accept);
                                        streamwriter.WriteLine("");
                                        streamwriter.Flush();
                                        // The protocol is switched before the handshake bytes are
                                        // sent at the end of this block, so
                                        // OnAutoProtocolSelection runs first.
                                        setProtocol(Protocol.WebsocketRfc6544Binary, true);
                                    }
                                    else
                                    {
                                        streamwriter.WriteLine("");
                                        streamwriter.Flush();

                                        //challenge | response
                                        // first 4 bytes = int32 based on digits in key1 / number of spaces in key1
                                        // next 4 bytes = int32 based on digits in key2 / number of spaces in key2
                                        // last 8 bytes = body
                                        // MD5 over that followed by the buffer received
                                        var challengeResponse = new byte[16];
                                        // The 8 body bytes go to positions 8 to 15; the two key
                                        // numbers fill 0 to 3 and 4 to 7.
                                        httpRequest.Body.Read(challengeResponse, 8, 8);
                                        addKeyBytes(challengeResponse, 0, headers["sec-websocket-key1"]);
                                        addKeyBytes(challengeResponse, 4, headers["sec-websocket-key2"]);
										// The writer is flushed before the hash is written to
										// memory, so the 16-byte MD5 follows the blank line that
										// ends the headers.
										var md5Sum = System.Security.Cryptography.MD5.Create().ComputeHash(challengeResponse);
										memory.Write(md5Sum, 0, md5Sum.Length);
										setProtocol(Protocol.WebsocketV76Base64, true);
									}
							  	SendBytes(memory.ToArray());
								}
							}
							else
							{
								//Http GET request!
								HttpResult reply = GetHttpReply(httpRequest);
								// A null reply sends nothing, but the connection is still closed
								// below.
								if (reply != null)
								{
									using (var memory = new MemoryStream(2048))
									using (var streamwriter = new StreamWriter(memory))
									{
										streamwriter.WriteLine("HTTP/1.1 200 OK");
										// These assignments replace any same-named headers the
										// subclass put in the reply; Content-Length counts the
										// content's bytes.
										reply.Headers["Cache-Control"] = "private";
										reply.Headers["Content-Type"] = reply.ContentType;
										reply.Headers["Server"] = "GameServer";
										// We cannot determine that the content is complete if we don't send the content
										// length and don't use chunked transfer encoding, so we just tell the client that
										// the connection will be closed after the content has been sent.
										reply.Headers["Connection"] = "close";
										// The "R" format with invariant culture gives the RFC 1123
										// date form used in HTTP headers.
										reply.Headers["Date"] = DateTime.UtcNow.ToString("R", DateTimeFormatInfo.InvariantInfo);
										reply.Headers["Content-Length"] = reply.Content.Length.ToString();
										foreach (var header in reply.Headers)
								  		{
									  		streamwriter.Write(header.Key);
									  		streamwriter.Write(": ");
									  		streamwriter.WriteLine(header.Value);
								  		}
								  		streamwriter.WriteLine();
								  		streamwriter.Flush();
								  		memory.Write(reply.Content, 0, reply.Content.Length);
								  		SendBytes(memory.ToArray());
									}
								}
								// A plain HTTP request gets one reply at most, after which the
								// connection ends.
								Disconnect();
							}
						}
						break;
					}
					break;
            }
        }

        /// <summary>
        /// Builds one 4-byte field of the old WebSocket challenge from a key header.
        /// </summary>
        void addKeyBytes(byte[] challengeResponse, int position, string key)
        {
            var chars = key.ToCharArray();
            // All digits in the key are joined into one number and divided by the count of spaces,
            // using integer division; for "4 @1 2x" the digits give 412 and the 3 spaces give 412
            // / 3 = 137.
            var value = long.Parse(new string(Array.FindAll(chars, c => c >= '0' && c <= '9')));
            var spaces = Array.FindAll(chars, c => c == ' ').Length;
            var num = (int)(value / spaces);
            var bytes = BitConverter.GetBytes(num);
            // The static constructor rules out big-endian machines, so the bytes are always
            // reversed here, putting the number in big-endian order.
            if (BitConverter.IsLittleEndian){
                Array.Reverse(bytes);
            }
            Array.Copy(bytes, 0, challengeResponse, position, 4);
        }

        /// <summary>
        /// Raised only when the protocol was chosen from incoming data, either by the leading byte
        /// or by a WebSocket handshake.
        /// </summary>
        public virtual void OnAutoProtocolSelection(Protocol selectedProtocol)
        {
        }

        /// <summary>
        /// Returning null sends no HTTP response; the caller disconnects either way.
        /// </summary>
        public virtual HttpResult GetHttpReply(Http.Request request)
        {
            return null;
        }

        /// <summary>
        /// The HTTP request being parsed while the protocol is not yet selected.
        /// </summary>
        Http.Request httpRequest = null;

        #endregion
    }
}
