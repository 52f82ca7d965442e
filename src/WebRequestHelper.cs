using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;

namespace belveVia
{
    /// <summary>
    /// Plain HTTP calls for the connector. A failed request comes back as text that starts with
    /// ErrorMarker, never as an exception.
    /// </summary>
    static class WebRequestHelper
    {
        internal const string ErrorMarker = "ERROR: ";

        /// <summary>
        /// GET or POST; a method name other than these is taken as POST when there are form
        /// parameters, else GET. Header names go out URL-escaped, which leaves valid names as they
        /// are.
        /// </summary>
        internal static string ExecuteRequest(object method, object url, object headers, object parameters)
        {
            NameValueCollection form = (NameValueCollection)parameters;
            string verb = ((string)method ?? "").ToUpperInvariant();
            if (verb != "GET" && verb != "POST")
                verb = form.Count > 0 ? "POST" : "GET";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create((string)url);
                request.Method = verb;
                NameValueCollection headerValues = (NameValueCollection)headers;
                foreach (string name in headerValues.AllKeys)
                    request.Headers.Add(Uri.EscapeDataString(name), headerValues[name]);
                if (verb == "POST")
                {
                    StringBuilder body = new StringBuilder();
                    foreach (string name in form.AllKeys)
                    {
                        if (body.Length > 0)
                            body.Append('&');
                        body.Append(UrlEncode(name)).Append('=').Append(UrlEncode(form[name]));
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(bytes, 0, bytes.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException e)
            {
                string detail = "";
                if (e.Response != null)
                    using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
                        detail = " " + reader.ReadToEnd();
                return ErrorMarker + e.Message + detail;
            }
            catch (Exception e)
            {
                return ErrorMarker + e.Message;
            }
        }

        /// <summary>
        /// The top-level member's value as text, or null when the text is no JSON object or lacks
        /// the member.
        /// </summary>
        internal static string QueryJsonValue(object name, object json)
        {
            try
            {
                JToken value = JObject.Parse((string)json)[(string)name];
                return value == null ? null : value.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static string UrlEncode(object text)
        {
            return HttpUtility.UrlEncode((string)text);
        }

        internal static string UrlDecode(object text)
        {
            return HttpUtility.UrlDecode((string)text);
        }

        /// <summary>
        /// The first group of the pattern's first match, or "" when it does not match.
        /// </summary>
        internal static string ExtractRegexGroup(object pattern, object text)
        {
            return Regex.Match((string)text, (string)pattern).Groups[1].Value;
        }

        /// <summary>
        /// Sends one hit to the given address and answers its reply.
        /// </summary>
        internal static object SendEventHit(object url)
        {
            return ExecuteRequest("GET", url, new NameValueCollection(), new NameValueCollection());
        }
    }
}
