/*
 * Wraps a ClientWebSocket that connects to a server, reads whole text messages in a loop and
 * passes each one to a received callback. Connect reports success and then stays inside the
 * receive loop until the socket leaves the Open state, so its task completes only then. Messages
 * that arrive before SetCallbacks has set a received callback are dropped.
 */
using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using UnityEngine;
using System.IO;
using AURORS_kernel;

namespace Assets.common.API
{
    public class WebSocket
    {
        private ClientWebSocket webSocket;
        private event FUNC_VOID_STRING onReceivedCallback;
        private event FUNC_VOID_BOOLEAN onCloseCallback;

        /// <summary>
        /// Replaces any earlier callbacks instead of adding to them.
        /// </summary>
        public void SetCallbacks(WebSocketCallBacks webSocketCallBacks)
        {
            onReceivedCallback = webSocketCallBacks.onReceivedCallback;
            onCloseCallback = webSocketCallBacks.onCloseCallback;
        }

        public async Task Connect(string uri, FUNC_VOID_BOOLEAN onConnectCallback)
        {
            try
            {
                Uri serverUri = new Uri(uri);
                webSocket = new ClientWebSocket();

                await webSocket.ConnectAsync(serverUri, CancellationToken.None);
                onConnectCallback(true);

                await Receive();
            }
            catch (Exception ex) when (ex is IOException || ex is WebSocketException || ex is ObjectDisposedException)
            {
                // Errors from both the connect step and the receive loop end up here, so
                // onConnectCallback can get false after it has already got true.
                Debug.Log(ex);
                onConnectCallback(false);
            }
        }

        private async Task Receive()
        {
            // A single 8192-byte buffer is reused, so longer messages arrive over several reads.
            ArraySegment<byte> buffer = new ArraySegment<byte>(new byte[8192]);
            while (webSocket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = null;
                using (var ms = new MemoryStream())
                {
                    do
                    {
                        result = await webSocket.ReceiveAsync(buffer, CancellationToken.None);
                        // Each fragment is appended until EndOfMessage, so the stream holds the
                        // whole message before it is decoded.
                        ms.Write(buffer.Array, buffer.Offset, result.Count);
                    } while (!result.EndOfMessage);

                    ms.Seek(0, SeekOrigin.Begin);
                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        using (var reader = new StreamReader(ms, Encoding.UTF8))
                        {
                            string message = reader.ReadToEnd();
                            if (onReceivedCallback != null)
                            {
                                onReceivedCallback(message);
                            }
                        }
                    }
                    else if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // A close frame from the server starts the close handshake; binary
                        // messages are ignored.
                        await Close();
                    }
                }
            }
        }

        public async Task Send(string message)
        {
            if (webSocket == null)
            {
                return;
            }

            try
            {
                var encoded = Encoding.UTF8.GetBytes(message);
                var buffer = new ArraySegment<byte>(encoded, 0, encoded.Length);
                // The whole message goes out as one text frame marked as end of message.
                await webSocket.SendAsync(buffer, WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception ex) when (ex is IOException || ex is WebSocketException || ex is ObjectDisposedException)
            {
                Debug.Log(ex);
            }
        }

        public async Task Close()
        {
            if (webSocket == null)
            {
                return;
            }

            try
            {
                await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                // The socket is disposed on success and on failure, and the close callback reports
                // which of the two happened.
                webSocket.Dispose();
                if (onCloseCallback != null)
                {
                    onCloseCallback(true);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is WebSocketException || ex is ObjectDisposedException)
            {
                Debug.Log(ex);
                webSocket.Dispose();
                if (onCloseCallback != null)
                {
                    onCloseCallback(false);
                }
            }
        }
    }
}
