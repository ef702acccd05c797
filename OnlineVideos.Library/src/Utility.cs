/*
 * Turns the callback-based BeginGetResponse/EndGetResponse pair of HttpWebRequest into an
 * awaitable Task, and supplies the standard HTTP method names as strings.
 */
using System.Net;
using System.Threading.Tasks;
using OnlineVideos.Data;
using OnlineVideos.Entities;

namespace OnlineVideos.Library
{
    public static class HttpExtensions
    {
        /// <summary>
        /// The task is completed with a result rather than faulted when a WebException occurs, so
        /// callers must check the returned response's StatusCode and also handle null.
        /// </summary>
        public static Task<HttpWebResponse> GetResponseAsync(this HttpWebRequest request)
        {
            var taskComplete = new TaskCompletionSource<HttpWebResponse>();

            request.BeginGetResponse(asyncResponse =>
            {
                try
                {
                    // The request itself is passed as the state argument to BeginGetResponse, so
                    // AsyncState returns that same request here.
                    HttpWebRequest responseRequest = (HttpWebRequest)asyncResponse.AsyncState;

                    HttpWebResponse someResponse = (HttpWebResponse)responseRequest.EndGetResponse(asyncResponse);
                    taskComplete.TrySetResult(someResponse);
                }
                catch (WebException webExc)
                {
                    // HTTP error statuses such as 404 arrive here, carrying the server's response;
                    // when no response was received at all, Response is null and null becomes the
                    // result.
                    HttpWebResponse failedResponse = (HttpWebResponse)webExc.Response;
                    taskComplete.TrySetResult(failedResponse);
                }

            }, request);

            return taskComplete.Task;
        }
    }

    public static class HttpMethod
    {
        public static string Head { get { return "HEAD"; } }
        public static string Post { get { return "POST"; } }
        public static string Put { get { return "PUT"; } }
        public static string Get { get { return "GET"; } }
        public static string Delete { get { return "DELETE"; } }
        public static string Trace { get { return "TRACE"; } }
        public static string Options { get { return "OPTIONS"; } }
        public static string Connect { get { return "CONNECT"; } }
        public static string Patch { get { return "PATCH"; } }
    }

}
