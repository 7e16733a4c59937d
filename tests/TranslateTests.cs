/*
 * Runs the translation call through TranslateStub, which a static constructor starts once on port
 * 18089. Each call sets the process-wide default proxy so that the library's request reaches the
 * chosen port. Replies are decoded into Config, and aiming at 18090, where nothing listens, is
 * expected to give an empty string.
 */
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using GoogleTranslateLib;
using Xunit;

public class TranslateTests
{
    static TranslateTests()
    {
        TranslateStub.Start(18089);
    }

    static string Call(int proxyPort, string text, string pair)
    {
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
        return Translate.translatezh2en(text, pair);
    }

    static Config Read(string reply)
    {
        return (Config)new DataContractJsonSerializer(typeof(Config)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(reply)));
    }

    [Fact]
    public void TranslatesThroughTheService()
    {
        Config first = Read(Call(18089, "你好", "zh-CN|en"));
        Assert.Equal("hello", first.responseData.translatedText);
        Assert.Equal("200", first.responseStatus);
        // Only glossary words change, while punctuation and spaces pass through.
        Assert.Equal("world, friend!", Read(Call(18089, "世界, 朋友!", "zh-CN|en")).responseData.translatedText);
    }

    [Fact]
    public void BadPairAndNoServiceAreReported()
    {
        Config bad = Read(Call(18089, "你好", "zh-CN"));
        Assert.Equal("400", bad.responseStatus);
        Assert.Null(bad.responseData);
        Assert.Equal("", Call(18090, "你好", "zh-CN|en"));
    }
}
