/*
 * Checks the OAuth helpers against signatures recomputed here. Each expected base string is the
 * method, the encoded URL and the encoded, name-sorted parameters joined by '&'. It is signed with
 * HMAC-SHA1 under the encoded consumer secret and the token secret. Nonce and timestamp are read
 * back from the result because they change per call. The other tests cover parsing of name=value
 * replies and the sorted output of both serializers.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using OAuthBase;
using PileUtility;
using Xunit;

public class OAuthTests
{
    const string Url = "http://api.example.com/update";
    const string EncodedUrl = "http%3A%2F%2Fapi.example.com%2Fupdate";

    /// <summary>
    /// The Base64 text is percent-encoded too, so '+', '/' and '=' are expected escaped in
    /// oauth_signature.
    /// </summary>
    static string Sign(string key, string baseString)
    {
        byte[] hash = new HMACSHA1(Encoding.ASCII.GetBytes(key)).ComputeHash(Encoding.UTF8.GetBytes(baseString));
        return Utility.UrlEncode(Convert.ToBase64String(hash));
    }

    [Fact]
    public void RequestParamsSignsPostAndRequestTokenForms()
    {
        // The body is encoded once here and again inside the base string: "é" is %C3%A9 in status,
        // then %25C3%25A9 in the signed text.
        string status = Utility.UrlEncode("héllo world");
        var post = OAuth.request_params("ck", "c&s", "tok", "ts", Url, "POST", "status=" + status, "ver");
        string baseString = "POST&" + EncodedUrl + "&oauth_consumer_key%3Dck%26oauth_nonce%3D" + post["oauth_nonce"]
            + "%26oauth_signature_method%3DHMAC-SHA1%26oauth_timestamp%3D" + post["oauth_timestamp"]
            + "%26oauth_token%3Dtok%26oauth_verifier%3Dver%26oauth_version%3D1.0%26status%3Dh%25C3%25A9llo%2520world";
        // The key is "c%26s&ts" because the secret "c&s" is encoded before '&' joins it to the
        // token secret.
        Assert.Equal(Sign("c%26s&ts", baseString), post["oauth_signature"]);
        Assert.Equal("h%C3%A9llo%20world", post["status"]);
        Assert.Equal("tok", post["oauth_token"]);
        Assert.Equal("ver", post["oauth_verifier"]);

        // With no token, an empty body and no verifier, only the six oauth_ fields remain, and the
        // signing key ends in a bare '&'.
        var request = OAuth.request_params("ck", "cs", null, null, Url, "GET", "", null);
        // Ordinal sorting gives the array's order, so the exact set is checked whatever order the
        // dictionary holds.
        Assert.Equal(new[] { "oauth_consumer_key", "oauth_nonce", "oauth_signature", "oauth_signature_method", "oauth_timestamp", "oauth_version" },
            new SortedSet<string>(request.Keys, StringComparer.Ordinal));
        baseString = "GET&" + EncodedUrl + "&oauth_consumer_key%3Dck%26oauth_nonce%3D" + request["oauth_nonce"]
            + "%26oauth_signature_method%3DHMAC-SHA1%26oauth_timestamp%3D" + request["oauth_timestamp"] + "%26oauth_version%3D1.0";
        Assert.Equal(Sign("cs&", baseString), request["oauth_signature"]);
    }

    [Fact]
    public void Result2dictReadsPairsAndRefusesRepeatedName()
    {
        var dict = OAuth.result2dict("oauth_token=t1&oauth_token_secret=s1&user_id=42");
        Assert.Equal(new Dictionary<string, string> { ["oauth_token"] = "t1", ["oauth_token_secret"] = "s1", ["user_id"] = "42" }, dict);
        Assert.Throws<ArgumentException>(() => OAuth.result2dict("a=1&a=2"));
    }

    [Fact]
    public void Dict2resultAndHeadstringSortKeys()
    {
        // The keys are inserted out of order, so both outputs show sorting by name.
        var dict = new Dictionary<string, string> { ["b"] = "2", ["a"] = "1" };
        Assert.Equal("a=1&b=2", OAuth.dict2result(dict));
        Assert.Equal("a=\"1\",b=\"2\"", OAuth.dict2headstring(dict));
    }
}
