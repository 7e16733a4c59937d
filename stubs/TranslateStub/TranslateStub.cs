// A stand-in for the retired translation service. The library reaches it as an HTTP proxy; it
// answers the translate GET by replacing each word of a small Chinese-to-English glossary.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class TranslateStub
{
    static readonly Dictionary<string, string> Glossary = new Dictionary<string, string>
    {
        ["你好"] = "hello", ["世界"] = "world", ["朋友"] = "friend", ["谢谢"] = "thank you"
    };

    public static void Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        Task.Run(async () => { while (true) Answer(await listener.GetContextAsync()); });
    }

    static void Answer(HttpListenerContext context)
    {
        string[] pair = (context.Request.QueryString["langpair"] ?? "").Split('|');
        string text = context.Request.QueryString["q"] ?? "";
        object reply;
        if (pair.Length != 2 || pair[0] == "" || pair[1] == "")
        {
            reply = new { responseData = (object)null, responseDetails = "invalid translation language pair", responseStatus = 400 };
        }
        else
        {
            // The real service translates between the languages the pair names. This stub ignores
            // them and only swaps glossary words.
            foreach (var word in Glossary) text = text.Replace(word.Key, word.Value);
            reply = new { responseData = new { translatedText = text }, responseDetails = (string)null, responseStatus = 200 };
        }
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(reply));
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("Translation stand-in listening on port " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }
}
