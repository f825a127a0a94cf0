// Stand-in for the nend ad banner SDK: there is no ad service here, so Initialize only reports the call.
using System.Globalization;
using UnityEngine;

public static class AdBannerObserver
{
    public static void Initialize(int spotID, string apiKey, float rotationTime)
    {
        Engine.Report("ad: nend banner Initialize(" + spotID + ", " + apiKey + ", " + rotationTime.ToString(CultureInfo.InvariantCulture) + ")");
    }
}
