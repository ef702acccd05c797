namespace PicasaMobileInterface
{
    /// <summary> 
    /// Storing authentication value 
    /// </summary>
    public class CONST
    {
        /// <summary>
        /// Written by each sign-in; empty until one succeeds and again after a failed one.
        /// </summary>
        static public string AUTH_BToken = string.Empty;
        /// <summary>
        /// Where sign-in goes; a run may point it at another sign-in server.
        /// </summary>
        static public string AUTH_URL = "https://www.google.com";
        public const string AUTH_REQ = "/accounts/CLientLogin";
        public const string AUTH_SERVICE = "lh2";
        public const string AUTH_BSERVICE = "blogger";
        public const string AUTH_ACCOUNTTYPE = "GOOGLE";
        public const string AUTH_SOURCE = "exampleCo-exampleApp-1";
        public const string AUTH_BSOURCE = "blogger-example";
        public const string PIC_AUTH = "GoogleLogin auth=";
        static public string AUTH_Token = string.Empty;
        /// <summary>
        /// Set to the part of the e-mail address before '@'.
        /// </summary>
        static public string USER = string.Empty;
    }
}
