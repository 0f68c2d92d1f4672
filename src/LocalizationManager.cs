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

        var resultA = text.Replace(MultiplicationDefault, MultiplicationCurrent);
        var resultB = resultA.Replace(DivisionDefault, DivisionCurrent);

        return resultB;
    }
}
