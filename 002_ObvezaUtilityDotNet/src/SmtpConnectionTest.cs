/*
 * Checks that an SMTP server is reachable and, when a login is given, that it accepts AUTH LOGIN,
 * by running the first steps of a session by hand and throwing when a reply code differs from the
 * one expected. Test picks a plain-socket or a STARTTLS connector, then alternates SendData and
 * CheckResponse: greeting 220, HELO 250, and then 334, 334 and 235 for the login steps. Each
 * connector keeps its own socket or stream, and each CheckResponse reads one reply into
 * LastResponse. The first CheckResponse must come before any SendData, because it consumes the
 * greeting; the TLS connector reads that greeting during construction and returns it on this first
 * call.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Obveza.Utility.DotNet
{
    public static class SmtpConnectionTest
    {
        /// <summary>
        /// Credentials give a login only when they are a NetworkCredential; for any other
        /// credential type, login and password are null and Test skips authentication.
        /// </summary>
        public static void TestConnection(this SmtpClient client)
        {
            var login = (client.Credentials as NetworkCredential)?.UserName;
            var password = (client.Credentials as NetworkCredential)?.Password;
            Test(client.Host, client.Port, client.EnableSsl, login, password);
        }

        /// <summary>
        /// Returns normally only when every reply matches. A bad greeting or HELO reply raises
        /// SmtpException with ServiceNotAvailable, a refused login step raises
        /// AuthenticationException, and a silent plain-text server raises TimeoutException.
        /// </summary>
        public static void Test(string server, int port, bool enableSsl, string login = null, string password = null)
        {
            SmtpConnectorBase smtpConnector;
            if (enableSsl)
                smtpConnector = new SmtpConnectorWithSsl(server, port);
            else
                smtpConnector = new SmtpConnectorWithoutSsl(server, port);

            // For the TLS connector, this check returns the greeting saved in its constructor, or
            // false if that greeting was not 220.
            if (!smtpConnector.CheckResponse(220)) throw new SmtpException() { StatusCode = SmtpStatusCode.ServiceNotAvailable };
            smtpConnector.SendData("HELO " + Dns.GetHostName() + "\r\n");
            if (!smtpConnector.CheckResponse(250)) throw new SmtpException() { StatusCode = SmtpStatusCode.ServiceNotAvailable };

            // Each credential is sent as base64 of its UTF-8 bytes; for example "user" goes out as
            // "dXNlcg==". A null password is sent as an empty string.
            if (!string.IsNullOrEmpty(login))
            {
                smtpConnector.SendData("AUTH LOGIN\r\n");
                if (!smtpConnector.CheckResponse(334)) throw new System.Security.Authentication.AuthenticationException();

                smtpConnector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(login ?? "")) + "\r\n");
                if (!smtpConnector.CheckResponse(334)) throw new System.Security.Authentication.AuthenticationException();

                smtpConnector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(password ?? "")) + "\r\n");
                if (!smtpConnector.CheckResponse(235)) throw new System.Security.Authentication.AuthenticationException();
            }
        }

        /// <summary>
        /// CheckResponse reads one reply, stores it in LastResponse and compares its first three
        /// characters, parsed as an integer, with expectedCode. SendData writes text as given, so
        /// the caller must add the CRLF.
        /// </summary>
        internal abstract class SmtpConnectorBase
        {
            /// <summary>
            /// A read stops as soon as this CRLF appears anywhere in the received text.
            /// </summary>
            public const string EOF = "\r\n";

            protected string SmtpServerAddress { get; set; }
            protected int Port { get; set; }
            protected int Timeout { get; set; }

            /// <summary>
            /// Only the plain-socket connector reads Timeout. Its default is 10000 ms.
            /// </summary>
            protected SmtpConnectorBase(string smtpServerAddress, int port, int msecTimeout = 10000)
            {
                this.SmtpServerAddress = smtpServerAddress;
                this.Port = port;
                this.Timeout = msecTimeout;
            }
            public string LastResponse { get; set; }
            public abstract bool CheckResponse(int expectedCode);
            public abstract void SendData(string data);
        }

        internal class SmtpConnectorWithoutSsl : SmtpConnectorBase
        {
            private Socket _socket;

            public SmtpConnectorWithoutSsl(string smtpServerAddress, int port, int msecTimeout = 10000) : base(smtpServerAddress, port, msecTimeout)
            {
                // Uses the first address DNS returns, and the socket's address family follows it,
                // whether IPv4 or IPv6.
                var ep = new IPEndPoint(Dns.GetHostEntry(smtpServerAddress).AddressList[0], port);
                _socket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                _socket.Connect(ep);
            }

            /// <summary>
            /// Closes the socket when the object is collected. Exceptions are swallowed so that the
            /// finalizer cannot throw.
            /// </summary>
            ~SmtpConnectorWithoutSsl()
            {
                try
                {
                    if (_socket != null)
                    {
                        _socket.Close();
                        _socket.Dispose();
                        _socket = null;
                    }
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Polls Available every 100 ms and throws TimeoutException after Timeout ms with no
            /// data. It appends decoded chunks until a CRLF is present; for example, "250 OK\r\n"
            /// parses to 250. Reusing one decoder keeps a UTF-8 character split across two reads
            /// intact.
            /// </summary>
            public override bool CheckResponse(int expectedCode)
            {
                var sw = Stopwatch.StartNew();
                var decoder = Encoding.UTF8.GetDecoder();
                var response = new StringBuilder();
                var data = new byte[1024];
                do
                {
                    while (_socket.Available == 0)
                    {
                        if (sw.ElapsedMilliseconds > Timeout) throw new TimeoutException();
                        System.Threading.Thread.Sleep(100);
                    }

                    // Asks only for bytes already buffered, at most 1024, so Receive returns at
                    // once.
                    var bytes = _socket.Receive(data, 0, Math.Min(data.Length, _socket.Available), SocketFlags.None);
                    var chars = new char[decoder.GetCharCount(data, 0, bytes)];
                    decoder.GetChars(data, 0, bytes, chars, 0);
                    response.Append(chars);
                } while (response.ToString().IndexOf(EOF) == -1);
                LastResponse = response.ToString();
                // If the first three characters are not digits, Convert.ToInt32 throws
                // FormatException instead of returning false.
                if (Convert.ToInt32(LastResponse.Substring(0, 3)) == expectedCode) return true;
                return false;

            }

            public override void SendData(string data)
            {
                var msg = Encoding.UTF8.GetBytes(data);
                _socket.Send(msg, 0, msg.Length, SocketFlags.None);
            }
        }

        internal class SmtpConnectorWithSsl : SmtpConnectorBase
        {
            private System.Net.Security.SslStream _sslStream;
            private System.Net.Sockets.TcpClient _client;
            /// <summary>
            /// Holds the plain-text greeting until the first CheckResponse takes it.
            /// </summary>
            private string greeting;
            public SmtpConnectorWithSsl(string smtpServerAddress, int port, int msecTimeout = 10000) : base(smtpServerAddress, port, msecTimeout)
            {
                var client = new TcpClient(smtpServerAddress, port);
                // As with SmtpClient.EnableSsl, the session starts in plain text and STARTTLS turns
                // it into TLS (RFC 3207). The greeting is kept for the first CheckResponse; any
                // other greeting leaves no stream, so that check fails.
                var plain = new System.IO.StreamReader(client.GetStream(), Encoding.UTF8);
                Func<string> readReply = () =>
                {
                    // A reply goes on over "250-" lines up to the line with a space after the code.
                    string line, reply = "";
                    // For example, "250-SIZE" continues the loop and "250 STARTTLS" ends it. At
                    // end of stream ReadLine gives null, so "000" is appended, which ends the loop
                    // and fails any code check.
                    do { line = plain.ReadLine() ?? "000"; reply += line + EOF; } while (line.Length > 3 && line[3] == '-');
                    return reply;
                };
                greeting = readReply();
                // With no 220 greeting, the connection closes and _sslStream stays null, so
                // CheckResponse returns false and Test throws ServiceNotAvailable.
                if (!greeting.StartsWith("220"))
                {
                    client.Close();
                    return;
                }
                // EHLO must get 250 and STARTTLS must get 220. Otherwise the connection closes and
                // AuthenticationException names the refused command.
                foreach (var command in new[] { "EHLO " + Dns.GetHostName(), "STARTTLS" })
                {
                    var bytes = Encoding.UTF8.GetBytes(command + EOF);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                    if (!readReply().StartsWith(command == "STARTTLS" ? "220" : "250"))
                    {
                        client.Close();
                        throw new System.Security.Authentication.AuthenticationException(command + " refused");
                    }
                }
                // TLS runs over the same network stream that carried the plain exchange. Because
                // leaveInnerStreamOpen is false, closing the SslStream also closes that stream.
                this._sslStream = new SslStream(client.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
                try
                {
                    // The server name is checked against the certificate, and
                    // ValidateServerCertificate decides whether the certificate is accepted.
                    this._sslStream.AuthenticateAsClient(this.SmtpServerAddress);
                }
                catch (System.Security.Authentication.AuthenticationException e)
                {
                    this._sslStream = null;
                    client.Close();
                    throw e;
                }
            }

            ~SmtpConnectorWithSsl()
            {
                try
                {
                    if (_sslStream != null)
                    {
                        _sslStream.Close();
                        _sslStream.Dispose();
                        _sslStream = null;
                    }
                }
                catch (Exception) { }

                try
                {
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Accepts a certificate only when there are no policy errors. Otherwise it prints the
            /// errors and returns false, and AuthenticateAsClient then throws
            /// AuthenticationException.
            /// </summary>
            private static bool ValidateServerCertificate(
                object sender,
                X509Certificate certificate,
                X509Chain chain,
                SslPolicyErrors sslPolicyErrors)
            {
                if (sslPolicyErrors == SslPolicyErrors.None)
                    return true;
                Console.WriteLine("Certificate error: {0}", sslPolicyErrors);

                return false;
            }

            /// <summary>
            /// The first call returns the saved greeting; clearing greeting makes every later call
            /// read a new reply from the TLS stream.
            /// </summary>
            public override bool CheckResponse(int expectedCode)
            {
                if (_sslStream == null) return false;
                LastResponse = greeting ?? ReadMessageFromStream(_sslStream);
                greeting = null;
                if (Convert.ToInt32(LastResponse.Substring(0, 3)) == expectedCode) return true;
                return false;
            }

            public override void SendData(string data)
            {
                byte[] msg = Encoding.UTF8.GetBytes(data);
                _sslStream.Write(msg);
                _sslStream.Flush();
            }

            /// <summary>
            /// Reads up to 2048 bytes at a time and stops once the text holds a CRLF or Read
            /// returns 0.
            /// </summary>
            string ReadMessageFromStream(SslStream stream)
            {
                var buffer = new byte[2048];
                var messageData = new StringBuilder();
                var bytes = -1;
                do
                {
                    bytes = stream.Read(buffer, 0, buffer.Length);

                    var decoder = Encoding.UTF8.GetDecoder();
                    var chars = new char[decoder.GetCharCount(buffer, 0, bytes)];
                    decoder.GetChars(buffer, 0, bytes, chars, 0);
                    messageData.Append(chars);
                    // Check for EOF.
                    if (messageData.ToString().IndexOf(EOF) != -1)
                    {
                        break;
                    }
                } while (bytes != 0);

                return messageData.ToString();
            }
        }

    }

}
