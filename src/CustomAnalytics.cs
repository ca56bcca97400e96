/*
 * Sends Unity Analytics custom events for ad calls and for mission start and end, filling one
 * shared dictionary as the event parameters. The dictionary is never cleared, so keys from earlier
 * calls stay in it. A MissionStart sent after an ad call therefore also carries the ad company and
 * "Got Called" entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using BelveRel;


public class CustomAnalytics : Singleton<CustomAnalytics>
{
    Dictionary<string, object> analyticsDictionary = new Dictionary<string, object>();


    public void OnAdCall(string adCompany, bool gotCalled)
    {
        analyticsDictionary["Ad Company "] = adCompany.ToString();

        if (gotCalled)
        {
            analyticsDictionary["Got Called"] = true;
        }
        else
        {
            analyticsDictionary["Got Called"] = false;
        }

        Analytics.CustomEvent("AdsCalled", analyticsDictionary);
    }

    public void OnMissionStart(int missionNumber)
    {
        analyticsDictionary["Mission Number "] = missionNumber;

        Analytics.CustomEvent("MissionStart", analyticsDictionary);
    }


    public void OnMissionEnd(int missionNumber, bool completed, int starsAwarded)
    {
        analyticsDictionary["Mission Number "] = missionNumber;

        if (completed)
        {
            analyticsDictionary["Completed"] = true;
            analyticsDictionary["Stars Earned "] = starsAwarded;

        }
        else
        {
            analyticsDictionary["Completed"] = false;
            // A failed mission reports 0 stars whatever starsAwarded holds.
            analyticsDictionary["Stars Earned "] = 0;

        }

        Analytics.CustomEvent("MissionEnd", analyticsDictionary);
    }
}
