/*
 * Holds app-wide constants: the game version string and the in-app purchase id for removing ads.
 */
using UnityEngine;

public class GameDataController : MonoBehaviour
{
    public static readonly string GameVersion = "1.0.0";

    //Iap
    public const string Iap_RemoveAds = "com.party.io.games.removeads";
}
