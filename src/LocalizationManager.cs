/*
 * Replaces the ASCII multiplication and division signs in level text with × and ÷; null or empty
 * text becomes empty.
 */
using UnityEngine;

public static class LocalizationManager
{
    private const char MultiplicationDefault = '*';
    private const char DivisionDefault = '/';

    private static char MultiplicationCurrent = '×';
    private static char DivisionCurrent = '÷';

    public static void Init()
    {
    }

    public static string LocalizeContent(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;

        // Example: "6/3*2" becomes "6÷3×2".
        return text.Replace(MultiplicationDefault, MultiplicationCurrent).Replace(DivisionDefault, DivisionCurrent);
    }
}
