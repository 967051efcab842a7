using System;
using System.Globalization;
using Photon.Pun;
using Velriza.Client.Photon.Extension;

/// <summary>
/// The player's country from the machine's region setting, as the lower-case two-letter code of the
/// flag sprites. It is kept as the local player's property "a", which the match reads for the flag.
/// </summary>
public static class Location
{
    public static void GetLocation(Action<string> callback)
    {
        RegionInfo region = RegionInfo.CurrentRegion;
        // A machine with no region set (the invariant culture's "IV") gets the UN flag.
        string country = region.TwoLetterISORegionName == "IV" ? "un" : region.TwoLetterISORegionName.ToLowerInvariant();
        PhotonNetwork.LocalPlayer.SetPlayerProperty("a", country);
        callback(country);
    }
}
