/*
 * Formats a whole number with the current culture's group separators and no decimals.
 */
using UnityEngine;
using System.Globalization;

public class api
{
    public static string getNumberSeparation(int number)
    {
        return number.ToString("N0", CultureInfo.GetCultureInfo(CultureInfo.CurrentCulture.Name));
    }
}
