// Stands in for Unity's WWW and WWWForm: a real HTTP POST of the form with one shared HttpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The fields of a form, posted as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Posts the form when constructed, in the background. isDone turns true when the request ends,
    /// on success or failure (at the latest after the timeout); error is null on a 2xx answer.
    /// The URL's host is reached through the standard proxy setting (http_proxy, or
    /// HttpClient.DefaultProxy, read at each request); connections go only to this machine.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        static readonly object clientLock = new object();
        static HttpClient client;

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        string errorText;
        string bodyText = string.Empty;

        public WWW(string url, WWWForm form)
        {
            var fields = form != null ? new List<KeyValuePair<string, string>>(form.fields)
                                      : new List<KeyValuePair<string, string>>();
            Task.Run(() => Send(url, fields));
        }

        public bool isDone { get { return done; } }

        /// <summary>Null on success; the failure's message, or "code reason" for a non-2xx status.</summary>
        public string error { get { return done ? errorText : null; } }

        public string text { get { return done ? bodyText : string.Empty; } }

        public void Dispose()
        {
            try { cancel.Cancel(); } catch (ObjectDisposedException) { }
        }

        async Task Send(string url, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                using (var content = new FormUrlEncodedContent(fields))
                using (var response = await Client.PostAsync(url, content, cancel.Token).ConfigureAwait(false))
                {
                    bodyText = await response.Content.ReadAsStringAsync(cancel.Token).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        errorText = ((int)response.StatusCode).ToString() + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) when (!cancel.IsCancellationRequested)
            {
                errorText = "Request timeout";
            }
            catch (OperationCanceledException)
            {
                errorText = "Aborted";
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        static HttpClient Client
        {
            get
            {
                lock (clientLock)
                {
                    if (client == null)
                    {
                        var handler = new SocketsHttpHandler
                        {
                            UseProxy = true,
                            Proxy = new FollowDefaultProxy(),
                            ConnectCallback = ConnectLocalOnly,
                        };
                        client = new HttpClient(handler) { Timeout = Timeout };
                    }
                    return client;
                }
            }
        }

        /// <summary>Asks HttpClient.DefaultProxy at every request, so a later change is honoured.</summary>
        sealed class FollowDefaultProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri destination) { return HttpClient.DefaultProxy.GetProxy(destination); }
            public bool IsBypassed(Uri host) { return HttpClient.DefaultProxy.IsBypassed(host); }
        }

        /// <summary>Opens connections to loopback addresses only: no run reaches outside this machine.</summary>
        static async ValueTask<System.IO.Stream> ConnectLocalOnly(SocketsHttpConnectionContext context, CancellationToken token)
        {
            DnsEndPoint target = context.DnsEndPoint;
            IPAddress[] addresses;
            IPAddress address;
            if (IPAddress.TryParse(target.Host.Trim('[', ']'), out address))
                addresses = new[] { address };
            else if (string.Equals(target.Host, "localhost", StringComparison.OrdinalIgnoreCase))
                addresses = new[] { IPAddress.Loopback, IPAddress.IPv6Loopback };
            else
                addresses = new IPAddress[0];
            if (addresses.Length == 0 || !IPAddress.IsLoopback(addresses[0]))
                throw new HttpRequestException("Cannot reach " + target.Host + ":" + target.Port +
                    ": only this machine is reached (set http_proxy to the stand-in web server)");

            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                await socket.ConnectAsync(addresses, target.Port, token).ConfigureAwait(false);
                return new NetworkStream(socket, ownsSocket: true);
            }
            catch
            {
                socket.Dispose();
                throw;
            }
        }
    }
}
