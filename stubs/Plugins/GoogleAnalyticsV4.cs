// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV4 and EventHitBuilder): nothing goes
// over the network; each hit is recorded in `hits` and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public readonly List<string> hits = new List<string>();

    public void LogEvent(EventHitBuilder pBuilder) => Record("event " + pBuilder);

    public void LogScreen(string pTitle) => Record("screen " + pTitle);

    public void LogException(string pDescription, bool pIsFatal) => Record((pIsFatal ? "fatal exception " : "exception ") + pDescription);

    private void Record(string pHit)
    {
        hits.Add(pHit);
        Console.WriteLine("Analytics stand-in: " + pHit.Split('\n')[0]);
    }
}

public class EventHitBuilder
{
    private string category = "";
    private string action = "";
    private string label = "";
    private long value;

    public EventHitBuilder SetEventCategory(string pCategory)
    {
        category = pCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string pAction)
    {
        action = pAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string pLabel)
    {
        label = pLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long pValue)
    {
        value = pValue;
        return this;
    }

    public override string ToString() => category + " / " + action + " / " + label + " / " + value;
}
