using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts: short number text, hex colours, shuffles and a
/// SetActive that only acts on a change.
/// </summary>
public static class RDGlobal
{
    /// <summary>
    /// Short text for an amount: 950 gives "950", 1500 gives "1.5K", 2000000 gives "2.0M".
    /// Amounts below 1000 are rounded to a whole number.
    /// </summary>
    public static string FormatNumber(float value)
    {
        return Format(value, "0.0");
    }

    /// <summary>
    /// Same as FormatNumber without a trailing ".0": 2000 gives "2K", 1500 gives "1.5K".
    /// </summary>
    public static string FormatNumber_Without_Decimal_Zero(float value)
    {
        return Format(value, "0.#");
    }

    static string Format(float value, string format)
    {
        if (value >= 1000000f)
        {
            return (value / 1000000f).ToString(format, CultureInfo.InvariantCulture) + "M";
        }
        if (value >= 1000f)
        {
            return (value / 1000f).ToString(format, CultureInfo.InvariantCulture) + "K";
        }
        return value.ToString("0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "RRGGBB" or "RRGGBBAA"; without the alpha pair the colour is opaque.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        byte a = 255;
        if (hex.Length >= 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Shuffles the list in place.
    /// </summary>
    public static void Shuffle(List<int> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// count distinct numbers from 0 to range - 1, in random order.
    /// </summary>
    public static List<int> GenerateRandom(int count, int range)
    {
        List<int> numbers = new List<int>();
        for (int i = 0; i < range; i++)
        {
            numbers.Add(i);
        }
        Shuffle(numbers);
        return numbers.GetRange(0, count);
    }

    /// <summary>
    /// Calls SetActive only when the state changes.
    /// </summary>
    public static void CustomActive(GameObject go, bool state)
    {
        if (go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }
}
