/*
 * Fetches a translation with a GET request whose query carries the URL-encoded language pair and
 * source text. It returns the whole response body, read as UTF-8 and unparsed. Any exception while
 * getting or reading the response yields an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using PileUtility;

namespace GoogleTranslateLib
{
    class Translate
    {
        public static string translatezh2en(string sourceText, string langPair)
        {
            string encourl = "http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&langpair=";
            encourl = encourl + Utility.UrlEncode(langPair) + "&q=" + Utility.UrlEncode(sourceText);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(encourl);
            webRequest.Method = "GET";
            webRequest.Referer = "http://www.sample-page.example";

            string result;
            try
            {
                using HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                using Stream receiveStream = webResponse.GetResponseStream();
                using StreamReader sr = new StreamReader(receiveStream, Encoding.GetEncoding("UTF-8"));
                result = sr.ReadToEnd();
            }
            catch (Exception)
            {
                // GetResponse throws WebException on network errors and non-success statuses, so
                // those failures end here as an empty result.
                return "";
            }

            return result;
        }
    }
}
