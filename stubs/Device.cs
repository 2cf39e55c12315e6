// Stand-in for the phone's native side and the carriers' billing SDKs: it prints what it is asked
// to show, and answers each order unpaid at the next Deliver(), which the host calls once a frame.
using System;
using System.Collections.Generic;

public static class Device
{
    private static readonly Queue<KeyValuePair<Action<string>, string>> mAnswers = new Queue<KeyValuePair<Action<string>, string>>();

    public static void Show(string text)
    {
        Console.WriteLine("[phone] " + text);
    }

    public static void Order(string code, Action<string> answer)
    {
        Console.WriteLine("[billing] order " + code);
        mAnswers.Enqueue(new KeyValuePair<Action<string>, string>(answer, code + "@00000000000000000000"));
    }

    public static void Deliver()
    {
        while (mAnswers.Count > 0)
        {
            KeyValuePair<Action<string>, string> answer = mAnswers.Dequeue();
            answer.Key(answer.Value);
        }
    }
}
