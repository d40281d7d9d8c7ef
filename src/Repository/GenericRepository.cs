/*
 * Every request goes through one static HttpClient. Get, Post and Put all hand off to SendAsync,
 * which rewrites the URL, adds any token, serializes the body for calls other than GET and
 * deserializes the reply into the same T. Post and Put therefore read the answer as the same type
 * as the data they send.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BrilaLin.Repository
{
    /// <summary>
    /// JSON over HTTP for the Bll classes. When the environment variable BRILALIN_API is set, its
    /// scheme, host and port replace those of every URL, so the app can be pointed at another server.
    /// </summary>
    public class GenericRepository
    {
        /// <summary>
        /// Static, so every repository instance, one per Bll object, shares a single client.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        public async Task<T> GetAsync<T>(string uri, string authToken = "")
        {
            return await SendAsync<T>(HttpMethod.Get, uri, null, authToken);
        }

        public async Task<T> PostAsync<T>(string uri, T data, string authToken = "")
        {
            return await SendAsync<T>(HttpMethod.Post, uri, data, authToken);
        }

        public async Task<T> PutAsync<T>(string uri, T data, string authToken = "")
        {
            return await SendAsync<T>(HttpMethod.Put, uri, data, authToken);
        }

        async Task<T> SendAsync<T>(HttpMethod method, string uri, object data, string authToken)
        {
            var request = new HttpRequestMessage(method, ApiUri(uri));
            // An empty token sends no header; any other token is sent raw, with no scheme prefix,
            // and is not validated.
            if (!string.IsNullOrEmpty(authToken))
                request.Headers.TryAddWithoutValidation("Authorization", authToken);
            // GET carries no body; other methods send data as UTF-8 JSON, and null data is sent as
            // the text null.
            if (method != HttpMethod.Get)
                request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            using (var response = await client.SendAsync(request))
            {
                // A non-success status throws HttpRequestException, so callers get an exception
                // rather than a default T.
                response.EnsureSuccessStatusCode();
                var json = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(json);
            }
        }

        static Uri ApiUri(string uri)
        {
            // The incoming URL must be absolute, or UriFormatException is thrown before any
            // request is made.
            var target = new Uri(uri);
            var api = Environment.GetEnvironmentVariable("BRILALIN_API");
            // The request keeps its path and query but takes its scheme, host and port from the
            // variable; any path in the variable is dropped, because PathAndQuery begins with a
            // slash and replaces the base path.
            return string.IsNullOrEmpty(api) ? target : new Uri(new Uri(api), target.PathAndQuery);
        }
    }
}
