/*
 * Fetches a page over HTTP and returns its body as a string. The URL, method and encoding are set
 * through a constructor or SetHtmlInfo. ReadHtml then sends the request and decodes the response,
 * and the last response text is kept in a field.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace RagDoram
{
    public enum HttpRequestType
    {
        HTTP_REQUEST_TYPE_GET,
        HTTP_REQUEST_TYPE_POST,
    };

    public class HtmlHelper
    {
        private HttpRequestType m_httpRequestType;
        private HttpWebRequest m_wReqeust;
        private HttpWebResponse m_wResponse;
        private Uri m_uri;
        private string m_strUrl;
        private string m_strContent;
        private Encoding m_encodingType = Encoding.UTF8;


        /// <summary>
        /// Leaves the URI unset, so SetHtmlInfo must be called before ReadHtml.
        /// </summary>
        public HtmlHelper()
        {

        }

        public HtmlHelper(Uri uri, HttpRequestType requestType)
        {
            this.m_uri = uri;
            this.m_strUrl = uri.ToString();
            this.m_httpRequestType = requestType;
        }

        public HtmlHelper(string uri, HttpRequestType requestType)
        {
            this.m_uri = new Uri(uri);
            this.m_strUrl = uri;
            this.m_httpRequestType = requestType;
        }


        /// <summary>
        /// Only the SetHtmlInfo overloads set the encoding. The constructors keep UTF-8, the
        /// site's encoding.
        /// </summary>
        public void SetHtmlInfo(string url, HttpRequestType requestType, Encoding encodingType)
        {
            this.m_strUrl = url;
            this.m_uri = new Uri(this.m_strUrl);
            this.m_httpRequestType = requestType;
            this.m_encodingType = encodingType;
        }

        public void SetHtmlInfo(Uri uri, HttpRequestType requestType, Encoding encodingType)
        {
            this.m_strUrl = uri.ToString();
            this.m_uri = uri;
            this.m_httpRequestType = requestType;
            this.m_encodingType = encodingType;
        }


        /// <summary>
        /// Any value other than POST sends GET, and a POST carries no body. GetResponse throws
        /// WebException for failed requests and error status codes, and nothing here catches it.
        /// </summary>
        public string ReadHtml()
        {
            this.m_wReqeust = (HttpWebRequest)HttpWebRequest.Create(this.m_uri);

            if (HttpRequestType.HTTP_REQUEST_TYPE_POST == this.m_httpRequestType)
            {
                this.m_wReqeust.Method = "POST";
            }
            else
            {
                this.m_wReqeust.Method = "GET";
            }

            // Stops the request from sending an Expect: 100-continue header; the setting lives on
            // the ServicePoint that requests to the same host share.
            this.m_wReqeust.ServicePoint.Expect100Continue = false;

            using (this.m_wResponse = (HttpWebResponse)this.m_wReqeust.GetResponse())
            {
                // With detection on, a byte order mark in the response overrides the chosen
                // encoding.
                StreamReader sr = new StreamReader(this.m_wResponse.GetResponseStream(), this.m_encodingType, true);
                this.m_strContent = sr.ReadToEnd();
            }

            return this.m_strContent;
        }
    }
}
