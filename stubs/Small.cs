// Small working replacements for Lean.Localization (the current language), PlayerPrefsX (PlayerPrefs with bools) and FloatTime (seconds as minutes:seconds); BelveRel and ArabicSupport are namespaces only, as nothing of theirs is called.
using System;
using System.Globalization;
using UnityEngine;

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        public static string CurrentLanguage = "English";

        // No phrases are held here, so there is nothing to refresh.
        public static void UpdateTranslations()
        {
        }
    }
}

public static class PlayerPrefsX
{
    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    public static int GetInt(string key) => PlayerPrefs.GetInt(key);
    public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
    public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
    public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
}

public static class FloatTime
{
    // "#0:00" gives minutes:seconds, a format with a decimal point ("#0:00.00") adds hundredths.
    public static string FloatToTime(float seconds, string format)
    {
        string sign = seconds < 0f ? "-" : "";
        bool hundredths = format.Contains(".");
        long units = (long)Math.Floor(Math.Abs((double)seconds) * (hundredths ? 100 : 1) + 1e-4);
        long perMinute = hundredths ? 6000 : 60;
        long rest = units % perMinute;
        string secs = hundredths ? (rest / 100).ToString("00") + "." + (rest % 100).ToString("00") : rest.ToString("00");
        return sign + (units / perMinute).ToString(CultureInfo.InvariantCulture) + ":" + secs;
    }
}

namespace BelveRel
{
    internal static class Placeholder
    {
    }
}

namespace ArabicSupport
{
    internal static class Placeholder
    {
    }
}
