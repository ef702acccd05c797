/*
 * Signs in to the blogging service with a form POST of the user's credentials and stores the
 * returned token in CONST.AUTH_BToken. The constructor calls Login, which starts an asynchronous
 * request and blocks on an AutoResetEvent. GetRequestStreamCallbackItem writes the form body and
 * starts the response. RequestBlogCompleted then reads the reply and parses the token. A failed
 * request sets the token to an empty string, and both the failure path and the response callback
 * signal the event that unblocks the constructor.
 */
using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using System.Net;
namespace PicasaMobileInterface
{
    public class BloggerInterface
    {
        #region "Properties"
        /// <summary>
        /// Starts unsignalled, so Login waits until a callback calls Set.
        /// </summary>
        AutoResetEvent auto = new AutoResetEvent(false);
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private string _userId = string.Empty;
        private string _token = string.Empty;

        #endregion
        #region "Constructor"
        public BloggerInterface(string UserName, string Password)
        {
            _userName = UserName;
            // Keeps the part before "@", so "name@host" gives "name"; a name without "@" makes
            // IndexOf return -1, and Substring throws.
            _userId = _userName.Substring(0, _userName.IndexOf("@"));
            CONST.USER = _userId;
            _password = Password;
            // The constructor does not return until sign-in has finished or failed.
            Login();
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Authentication process for the blogging service.
        /// </summary>
        private void Login()
        {
            // The sign-in address is the settable AUTH_URL joined to the fixed request path.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CONST.AUTH_URL + CONST.AUTH_REQ);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST"; // POST REQUEST
            // Control continues in GetRequestStreamCallbackItem once the request stream is ready.
            request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallbackItem), request);

            //Wait till request is Completed

            auto.WaitOne();


        }

        private void GetRequestStreamCallbackItem(IAsyncResult asynchronousResult)
        {
            // POST REQUEST FOR AUTHENTICATION

            string bodydata = "accountType=GOOGLE";
            // Escaping stops an "&" or "=" in the credentials from splitting the form fields.
            bodydata += "&Email=" + Uri.EscapeDataString(_userName ?? string.Empty);
            bodydata += "&Passwd=" + Uri.EscapeDataString(_password ?? string.Empty);
            bodydata += "&service=blogger";
            bodydata += "&source=blogger-example";

            HttpWebRequest request = (HttpWebRequest)asynchronousResult.AsyncState;
            //Get The STream Values
            Stream postStream = new MemoryStream(Encoding.UTF8.GetBytes(bodydata));
            //End Stream
            Stream requestStream;
            try
            {
                requestStream = request.EndGetRequestStream(asynchronousResult);
            }
            catch (WebException)
            {
                // A request that fails before it is sent ends as a failed response does: an empty
                // token, and the constructor released.
                ParseAuthToken(string.Empty);
                auto.Set();
                return;
            }



            // The buffer is a quarter of the body's length, so a 120-byte body is copied in four
            // 30-byte reads.
            byte[] bytes = new byte[(int)(postStream.Length / 4)];
            int bytesRead = -1;

            // Rewind our post data stream, ready to copy into the request stream
            postStream.Position = 0;
            while ((bytesRead = postStream.Read(bytes, 0, bytes.Length)) > 0)
            {
                requestStream.Write(bytes, 0, bytesRead);
            }

            //clear posted contents
            postStream.Dispose();

            //End Request Connection
            requestStream.Dispose();

            // The reply is handled in RequestBlogCompleted.
            request.BeginGetResponse(new AsyncCallback(RequestBlogCompleted), request);

        }

        private void RequestBlogCompleted(System.IAsyncResult result)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)result.AsyncState;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream);
                string message = reader.ReadToEnd();
                reader.Dispose();
                response.Dispose();

                ParseAuthToken(message);
            }
            catch (WebException)
            {
                ParseAuthToken(string.Empty);
            }
            finally
            {
                // The constructor is released whether a token was read or a WebException left it
                // empty.
                auto.Set();
            }
        }

        /// <summary>
        /// ParseAuthToken
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns> 
        private string ParseAuthToken(string response)
        {

            string auth = "";

            try
            {
                // Captures the non-whitespace text after "Auth=", so "SID=x\nAuth=abc\n" gives
                // "abc"; if there is no match, the exception is swallowed and auth stays empty.
                auth = (new Regex("Auth=(?<auth>\\S+)")).Match(response).Result("${auth}");
            }
            catch (Exception)
            {

            }

            // The token is shared through a static field rather than through the return value.
            CONST.AUTH_BToken= auth;
            return auth;
        }

        #endregion
    }
}
