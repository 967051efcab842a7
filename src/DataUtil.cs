/*
 * Supplies random display data, a two-letter country code or a first name, drawn from static
 * lists. One static System.Random serves both methods. It is seeded from the low 32 bits of the
 * current tick count, which a cast from long to int keeps. GetRandomCountryCode weights its pick
 * toward a short list of main codes before falling back to the full list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

// a convenience class to load and give access to arrays of data

public class DataUtil
{
   

    //country code,  some chances to pick as main countries
	static System.Random rand = new System.Random((int) DateTime.Now.Ticks);
	/// <summary>
	/// Full pool for the fallback pick; it also holds every main code, so those codes can come from
	/// either branch.
	/// </summary>
	private static List<string> CountryCodes = new List<string>() { "ad", "ae", "af", "ag", "al", "am", "ao", "ar", "at", "au", "az", "ba", "bb", "bd", "be", "bf", "bg", "bh", "bi", "bj", "bn", "bo", "br", "bs", "bt", "bw", "by", "bz", "ca", "cd", "cf", "cg", "ch", "ci", "cl", "cm", "cn", "co", "cr", "cu", "cv", "cy", "cz", "de", "dj", "dk", "dm", "do", "dz", "ec", "ee", "eg", "eh", "er", "es", "et", "fi", "fj", "fm", "fr", "ga", "gb", "gd", "ge", "gh", "gm", "gn", "gq", "gr", "gt", "gw", "gy", "hn", "hr", "ht", "hu", "id", "ie", "il", "in", "iq", "ir", "is", "it", "jm", "jo", "jp", "ke", "kg", "kh", "ki", "km", "kn", "kp", "kr", "ks", "kw", "kz", "la", "lb", "lc", "li", "lk", "lr", "ls", "lt", "lu", "lv", "ly", "ma", "mc", "md", "me", "mg", "mh", "mk", "ml", "mm", "mn", "mr", "mt", "mu", "mv", "mw", "mx", "my", "mz", "na", "ne", "ng", "ni", "nl", "no", "np", "nr", "nz", "om", "pa", "pe", "pg", "ph", "pk", "pl", "pt", "pw", "py", "qa", "ro", "rs", "ru", "rw", "sa", "sb", "sc", "sd", "se", "sg", "si", "sk", "sl", "sm", "sn", "so", "sr", "st", "sv", "sy", "sz", "td", "tg", "th", "tj", "tl", "tm", "tn", "to", "tr", "tt", "tv", "tw", "tz", "ua", "ug", "un", "us", "uy", "uz", "va", "vc", "ve", "vn", "vu", "ws", "ye", "za", "zm", "zw"};
	private static List<string> MainCountryCodes = new List<string>() { "cn", "jp", "us", "gb", "fr", "de", "ru", "ca", "au" };
    private static List<string> AllNames = new List<string>() {"Bradley","Alex","Ben","Albert","Alfred","Brian","Bruce","Charles","Christian","Dennis",
                                "Donald","David","Eric","Evan","Frank","Franklin","Jack","Jacob","James","Mark",
                                "Phoebe","Philip","Martin","Jim","Adeline","Alice","Becky","Betty","Carol","Carry",
                                "Cassie","Catherine","Chelsea","Cheryl","Diana","Daisy","Eva","Emma","Emily","Jessie",
                                "Judy","Julia","Lucy","Lily","Sue","Susan"
                                   };


    public static string GetRandomCountryCode()
    {
        // Next excludes its upper bound, so r is uniform over 1..100 and values up to 60 give a
        // 60% chance of a main code. Each of the 9 main codes therefore has at least 60/9, about
        // 6.7%, chance.
        int r = rand.Next(1, 101);
        int id = 0;
        if (r <= 60) {
			id = rand.Next(0, MainCountryCodes.Count);
			return MainCountryCodes[id];
		}
        // The remaining 40% picks uniformly over every code, main ones included.
        id = rand.Next(0, CountryCodes.Count);
        return CountryCodes[id];
    }

    public static string GetRandomName()
    {
        // The exclusive upper bound makes every index from 0 to Count-1 reachable and never
        // overruns the list.
        int id = rand.Next(0, AllNames.Count);
        return AllNames[id];
    }
    

}
