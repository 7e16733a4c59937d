/*
 * Drives the OAuth helpers and the translation call from the command line. It prints a signed
 * request-token header, parses a fixed token reply, and signs a POST whose status is all texts
 * joined by spaces. It then translates each text with the given pair, decodes each JSON reply into
 * Config, and counts successes in the shared CountTable.keyCounts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using GoogleTranslateLib;
using OAuthBase;
using PileUtility;

/// <summary>
/// The library as a caller uses it: arguments are a language pair, then one or more texts.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // At least one argument is needed; with only the pair, texts is empty and no translation
        // runs.
        string pair = args[0];
        string[] texts = args[1..];

        var requestToken = OAuth.request_params("example-key", "example-secret", null, null, "http://api.example.com/oauth/request_token", "GET", null, null);
        Console.WriteLine("Authorization: OAuth " + OAuth.dict2headstring(requestToken));

        var token = OAuth.result2dict("oauth_token=example-token&oauth_token_secret=example-token-secret&user_id=1");
        var post = OAuth.request_params("example-key", "example-secret", token["oauth_token"], token["oauth_token_secret"],
            "http://api.example.com/statuses/update", "POST", "status=" + Utility.UrlEncode(string.Join(" ", texts)), null);
        Console.WriteLine(OAuth.dict2result(post));

        // The shared table is replaced by one holding only the pair at zero, so the increment
        // below finds its key.
        CountTable.keyCounts = new Dictionary<string, int> { [pair] = 0 };
        var serializer = new DataContractJsonSerializer(typeof(Config));
        foreach (string text in texts)
        {
            string reply = Translate.translatezh2en(text, pair);
            // An empty reply is skipped before decoding, since it is not JSON and ReadObject would
            // throw on it.
            if (reply == "")
            {
                Console.WriteLine(text + ": no reply came");
                continue;
            }
            var config = (Config)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(reply)));
            // An error reply, such as TranslateStub's 400 for a pair without '|', leaves
            // responseData null.
            if (config.responseData == null)
            {
                Console.WriteLine(text + ": " + config.responseStatus + " " + config.responseDetails);
                continue;
            }
            Console.WriteLine(text + ": " + config.responseData.translatedText);
            CountTable.keyCounts[pair]++;
        }
        foreach (var count in CountTable.keyCounts)
        {
            Console.WriteLine("translations for " + count.Key + ": " + count.Value);
        }
    }
}
