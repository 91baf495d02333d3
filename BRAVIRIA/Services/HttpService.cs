/*
 * Sends JSON GET and POST requests and turns the replies into objects with Newtonsoft.Json. Every
 * request carries the authorization-token header from kPublicKey and a request-type of 1. It also
 * carries a Basic Authorization header built from the caller's AuthToken when that token is not
 * empty. A non-success status yields default(T) or null rather than an exception, while network
 * failures, cancellation and malformed JSON still throw to the caller. PostAsync<T> is the plain
 * PostAsync followed by deserialization.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVIRIA.Services
{
    public class HttpService
    {
        private const string kPublicKey = "YOUR_AUTHORIZATION_TOKEN";

        public async Task<T> GetAsync<T>(Uri uri, AuthToken authToken, CancellationToken cancellationToken)
        {
            // A new client is created for each call, so headers set here apply only to this
            // request; it is disposed with its connection when the call ends.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // Basic scheme carrying the base64 of the token's UTF-8 bytes, so "abc" is sent as
            // "Basic YWJj". An empty or whitespace token sends no Authorization header at all.
            if (!authToken.IsEmpty)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authToken.Value)));
            }

            var request = new HttpRequestMessage(HttpMethod.Get, uri);
            request.Headers.Add("authorization-token", kPublicKey);
            request.Headers.Add("request-type", 1.ToString());

            using HttpResponseMessage response = await client.SendAsync(request, cancellationToken);
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // A JSON body that does not match T makes DeserializeObject throw, and that
                // exception reaches the caller.
                return JsonConvert.DeserializeObject<T>(content);
            }

            return default(T);
        }

        public async Task<string> PostAsync(Uri uri, AuthToken authToken,
            string postData, CancellationToken cancellationToken)
        {
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            if (!authToken.IsEmpty)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authToken.Value)));
            }

            // On POST the two custom headers go on the content rather than the request, so they
            // travel with the body's headers. An empty postData still sends them, with a
            // zero-length body.
            var content = new StringContent(postData);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            content.Headers.Add("authorization-token", kPublicKey);
            content.Headers.Add("request-type", 1.ToString());

            using HttpResponseMessage response = await client.PostAsync(uri, content, cancellationToken);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return null;
        }

        public async Task<T> PostAsync<T>(Uri uri, AuthToken authToken,
            string postData, CancellationToken cancellationToken)
        {
            var response = await PostAsync(uri, authToken, postData, cancellationToken);
            // Null means the status was not a success, and that case returns default(T), which is
            // null for reference types.
            if (response != null)
            {
                return JsonConvert.DeserializeObject<T>(response);
            }
            return default(T);
        }
    }
}
