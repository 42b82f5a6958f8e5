/*
 * Sends one form-encoded POST to the configured web service as soon as an instance is constructed,
 * and keeps the reply text. The kept answer is an empty string when the call is skipped or fails.
 * A process-wide IsRequestingWebservice flag blocks overlapping requests; it is set while a
 * request runs and cleared before that request returns. If reading the response fails, the timeout
 * grows by 4 s and the request is retried while the timeout stays within 10 s. A shared stopwatch
 * times each attempt for the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using SellaVia.SoftReg.Auto.Properties;
using SellaVia.Logging;

namespace SellaVia.SoftReg.Auto.Class
{
    public class Webrequest
    {
        #region fields
        private static bool _error_WebException;
        private static string _messageText_WebExeption;
        private string _postData;
        private bool _error_Webservice;
        private readonly string _WebServiceAnswer;
        private bool _IsTimeOutOccured;
        private readonly string _MsgBoxCaption = Resources.MsgBox_Caption;
        /// <summary>
        /// Starts at 6000 ms and grows by 4000 after each failed response read. Once it exceeds
        /// 10000, no further attempt is made on this instance.
        /// </summary>
        private int _TimeOutForWebRequest = 6000;

        private Stopwatch _StopWatch = new Stopwatch();
        private Logging.Logging _log = Logging.Logging.GetInstance();
        private string _AgentVersion = GlobalEnvironment.GetInstance().Agent;
        #endregion

        #region ctor
        /// <summary>
        /// The request runs synchronously inside the constructor, so construction blocks until the
        /// request, plus any retry, finishes or times out.
        /// </summary>
        public Webrequest(string POST_data, int TimeOut_ms = 6000)
        {
            _postData = POST_data;

            _WebServiceAnswer = WRequest(CommonData.WebserviceUrl, "POST", _postData);

            _log.WriteLogEntry("Webservice answer", Logging.Logging.LogEntryType.Info_);
        }
        #endregion

        #region methods

        private string WRequest(string URL, string method, string POSTdata)
        {
            // Returns empty without touching the flag when another request is already in progress,
            // so an overlapping call sends nothing.
            if (GlobalEnvironment.GetInstance().IsRequestingWebservice) return string.Empty;

            GlobalEnvironment.GetInstance().IsRequestingWebservice = true;

            // Sends the body together with the headers instead of first waiting for a 100-Continue
            // reply. This is a static, process-wide setting.
            ServicePointManager.Expect100Continue = false;

            // zu viele timoutes
            if (_TimeOutForWebRequest > 10 * 1000)
            {
                GlobalEnvironment.GetInstance().IsRequestingWebservice = false;
                return string.Empty;
            }


            _log.WriteLogEntry("Requesting web service " + URL , Logging.Logging.LogEntryType.Info_);

            _StopWatch.Reset();
            _StopWatch.Start();

            var result = string.Empty;
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(URL);

            // Takes the proxy that WebRequest.Create assigned and gives it the current user's
            // default credentials; both branches set the same credentials. A failure here is only
            // logged, and the request still proceeds.
            var proxy = httpWebRequest.Proxy;
            try
            {
                httpWebRequest.Proxy = proxy;

                if (httpWebRequest.Proxy.Credentials != null)
                {
                    httpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    _log.WriteLogEntry("Assign proxy credentials", Logging.Logging.LogEntryType.Info_);
                }
                else
                {
                    httpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    _log.WriteLogEntry(".Proxy.Credentials Is NotNothing. Setting to .Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials ", Logging.Logging.LogEntryType.Info_);
                }
            }
            catch (Exception ex)
            {

                _log.WriteLogEntry("Get system web proxy: " + ex.Message, Logging.Logging.LogEntryType.Exception_);
            }


            httpWebRequest.Accept = "*/*";
            httpWebRequest.AllowAutoRedirect = true;

            httpWebRequest.UserAgent = _AgentVersion;
            httpWebRequest.Timeout = _TimeOutForWebRequest;
            httpWebRequest.Method = method;
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";


            // ContentLength must be the byte count, not the character count. For example, "ä=1"
            // has 3 characters but encodes to 4 UTF-8 bytes.
            var postByteArray = new UTF8Encoding().GetBytes(POSTdata);
            httpWebRequest.ContentLength = postByteArray.Length;
            try
            {

                // Writing the body fails when the server cannot be reached. Either catch sets the
                // error flag, and the check below then returns empty without asking for a
                // response.
                var postStream = httpWebRequest.GetRequestStream();
                postStream.Write(postByteArray, 0, postByteArray.Length);
                postStream.Close();
            }
            catch (WebException ex)
            {
                // Stops the stopwatch and logs the elapsed time; the timeout message below then
                // reads that stopped value.
                ReportFinish(_StopWatch);

                _log.WriteLogEntry("The web service is not responding. " + ex.Message, Logging.Logging.LogEntryType.Exception_);

                _error_Webservice = true;
            }
            catch (Exception ex)
            {
                _log.WriteLogEntry("The web service is not responding. " + ex.Message, Logging.Logging.LogEntryType.Exception_);

                _error_Webservice = true;
            }

            // Get the response.

            if (_error_Webservice == true && _TimeOutForWebRequest <= 10 * 1000)
            {
                // The timeout is never above 10 s at this point, because larger values returned
                // earlier, so every write failure ends here.
                _log.WriteLogEntry($"Web request timeout after: {_StopWatch.ElapsedMilliseconds/1000d} s", Logging.Logging.LogEntryType.Info_);

                GlobalEnvironment.GetInstance().IsRequestingWebservice = false;
                return string.Empty;
            }
            
            HttpWebResponse response = null;

            
            try
            {
                response = (HttpWebResponse) httpWebRequest.GetResponse();
                // Only a 200 OK reply is read as the answer. Any other status leaves the result
                // empty and sets the error flag.
                if (response != null && HttpStatusCode.OK == response.StatusCode)
                    result = new StreamReader(response.GetResponseStream()).ReadToEnd();
                else
                {
                    _error_Webservice = true;
                }
            }
            catch (Exception ex)
            {

                _log.WriteLogEntry("Web service is not responding. " + ex.Message, Logging.Logging.LogEntryType.Exception_);


                // Worked case: the first failure raises 6000 to 10000, which still passes the
                // check, so one retry runs with a 10 s timeout. A second failure raises it to
                // 14000, and no third try follows.
                _TimeOutForWebRequest += 4000;
                if (_TimeOutForWebRequest <= 10 * 1000)
                {
                    _log.WriteLogEntry(
                        $"Web request 2nd try with timeout: {_TimeOutForWebRequest / 1000d} s", Logging.Logging.LogEntryType.Info_);
                        // The flag must be cleared before recursing; otherwise the nested call
                        // would hit the guard at its top and return empty at once.
                        GlobalEnvironment.GetInstance().IsRequestingWebservice = false;
                        result = WRequest(CommonData.WebserviceUrl, "POST", _postData);
                }

                _error_Webservice = true;
                
            }
            finally
            {
                // Closes the response and releases the flag in every case, including after a
                // successful read or after a retry.
                response?.Close();
                GlobalEnvironment.GetInstance().IsRequestingWebservice = false;
            }
            
            ReportFinish(_StopWatch);
            
            return result;
        }

        /// <summary>
        /// Logs the elapsed time only while the timeout is within 10 s. After a second failure the
        /// timeout is 14000, so nothing is logged.
        /// </summary>
        private void ReportFinish(Stopwatch _stopwatch)
        {

            _stopwatch.Stop();

            if (_TimeOutForWebRequest <= 10 * 1000)
            {
                _log.WriteLogEntry(
                    $"Used net time for requesting web service: {_stopwatch.ElapsedMilliseconds / 1000d} s", Logging.Logging.LogEntryType.Info_);

            }
        }
        #endregion

        #region properties
        public static bool Error_WebException => _error_WebException;

        public bool Error_Webservice => _error_Webservice;

        /// <summary>
        /// THe part of theW eb-request message if the remote webservice server has no connection. See CommonData. WebserviceUrl.
        /// </summary>
        public static string MessageText_WebExeption
        {
            get
            {
                // Rebuilt from the resource text on every read, with Environment.NewLine passed as
                // the format argument.
                _messageText_WebExeption = string.Format(Resources.Msg_WebserviceDoesntRespond, Environment.NewLine);
                return _messageText_WebExeption;
            }
        }

        /// <summary>
        /// The post data to be send to web service.
        /// </summary>
        public string PostData => _postData;

        /// <summary>
        /// The web service answer after sending some post data.
        /// </summary>
        public string WebServiceAnswer => _WebServiceAnswer;
   
        #endregion
    }
}
