/*
 * Produces signed OAuth 1.0 request parameters using HMAC-SHA1. request_params merges post fields
 * parsed by result2dict with a nonce, a timestamp and fixed oauth fields. to_base_string then
 * sorts and joins them through dict2result, hashes the joined string with the secrets and adds the
 * Base64 signature. The resulting dictionary can be rendered by dict2result or dict2headstring.
 */
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using PileUtility;
using System;


namespace OAuthBase
{
    class OAuth
    {
        /// <summary>
        /// Splits text such as "a=1&amp;b=2" into {a:"1", b:"2"}; a pair with no '=' throws
        /// IndexOutOfRangeException and a repeated key throws ArgumentException.
        /// </summary>
        public static Dictionary<string, string> result2dict(string result)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string pair in result.Split('&'))
            {
                dict.Add(pair.Split('=')[0], pair.Split('=')[1]);
            }
            return dict;
        }

        public static string dict2result(Dictionary<string, string> dict)
        {
            // Keys are sorted with the default string comparer so output order does not depend on
            // insertion order, e.g. {b:"2", a:"1"} gives "a=1&b=2"; values are written unencoded.
            List<string> keys = dict.Keys.ToList();
            keys.Sort();
            StringBuilder sb = new StringBuilder();
            foreach (string s in keys)
            {
                sb.Append("&" + s + "=" + dict[s]);
            }
            // Drops the leading '&'; an empty dictionary makes Remove throw
            // ArgumentOutOfRangeException.
            return sb.ToString().Remove(0, 1);
        }

        public static string dict2headstring(Dictionary<string,string> dict)
        {
            List<string> keys = dict.Keys.ToList();
            keys.Sort();
            StringBuilder sb = new StringBuilder();
            foreach (string s in keys)
            {
                // Renders each entry as key="value", e.g. {a:"1"} becomes a="1".
                sb.Append("," + s + "=\"" + dict[s] + "\"");
            }
            return sb.ToString().Remove(0, 1);
        }

        private static string to_base_string(string Method, string request_url, Dictionary<string, string> param)
        {
            //result加入到param参数列表中，然后参数列表按照参数名升序排序，然后组合成下面的格式(request_url不需要进行url编码)：
            //    baseString =
            //    Method +  "&"
            //    + Request_URL.UrlEncode +  "&"
            //    +oauth_consumer_key=value&
            //    oauth_nonce=value&
            //    oauth_signature=value&
            //    oauth_signature_method=value&
            //    oauth_timestamp=value&
            //    oauth_token=value&
            //    oauth_version=value.UrlEncode;
            string paramStr = dict2result(param);

            // The parameter string is encoded as a whole, so its own '&' and '=' become escapes
            // and only the two separators added here stay literal.
            string totalresult = Method + "&" + Utility.UrlEncode(request_url) + "&" +
                    Utility.UrlEncode(paramStr);
            return totalresult;
        }

        public static Dictionary<string, string> request_params(string consumer_key, string consumer_secret, string oauth_token, string oauth_secret, string request_url, string method, string postData, string verifier)
        {
            //随机码
            Random random = new Random();
            // Next's upper bound is exclusive, so the nonce falls in 123400 to 9999998.
            string oauth_nonce = random.Next(123400, 9999999).ToString();

            //时间戳
            var Time = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Whole seconds since the Unix epoch; Convert.ToInt64 rounds the fractional part to
            // the nearest value.
            string oauth_timestamp = Convert.ToInt64(Time.TotalSeconds).ToString();

            //将待加密区组成列表
            //     result参数，如果是GET请求，空；如果是POST，包含参数及相应值。例如

            //    oauth_consumer_key=oauth_consumer_key&
            //     oauth_nonce=oauth_nonce&
            //     oauth_signature_method=oauth_signature_method&
            //     oauth_timestamp=oauth_timestamp&
            //     oauth_token=oauth_token&
            //     oauth_version=oauth_version&
            //     type=test&
            //     content=test

            Dictionary<string, string> param = new Dictionary<string, string>();
            // Post fields are signed together with the oauth fields; a post field with one of the
            // oauth names makes the matching Add below throw.
            if (!string.IsNullOrEmpty(postData))
            {
                param = result2dict(postData);
            }

            param.Add("oauth_consumer_key", consumer_key);
            if (!string.IsNullOrEmpty(oauth_token))
            {
                param.Add("oauth_token", oauth_token);
            }
            param.Add("oauth_signature_method", "HMAC-SHA1");
            param.Add("oauth_timestamp", oauth_timestamp);
            param.Add("oauth_nonce", oauth_nonce);
            param.Add("oauth_version", "1.0");
            if (!string.IsNullOrEmpty(verifier))
            {
                param.Add("oauth_verifier", verifier);
            }

            // Built before oauth_signature is added, so the signature never covers itself.
            string baseString = to_base_string(method, request_url, param);

            //对待加密区进行数据加密，用来产生signature


            //secret为密钥，密钥由key、token、secret组合而成，其中key、secret由申请应用的时候分配，token对于请求临时用户许可，参数名为oauth_token_secret；
            //对于获取到许可之后的请求，oauth_token_secret的值为空，更多的情况下密钥的值为“oauth_consumer_secret”&“oauth_token_secret”；
            HMACSHA1 hmac = new HMACSHA1();
            // The key is the encoded consumer secret and encoded token secret joined by '&'.
            hmac.Key = Encoding.ASCII.GetBytes(Utility.UrlEncode(consumer_secret) + "&" + Utility.UrlEncode(oauth_secret));
            byte[] buffer = Encoding.UTF8.GetBytes(baseString);
            byte[] hash = hmac.ComputeHash(buffer);
            string EncryptResult = Convert.ToBase64String(hash);

            // Only the signature is URL-encoded when stored; every other value keeps the form it
            // was passed in.
            param.Add("oauth_signature", Utility.UrlEncode(EncryptResult));

            return param;
        }
    }
}
