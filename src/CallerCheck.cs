using System.Globalization;

/// <summary>
/// The code hides its own strings behind these numbers. They are not decoded here: each number
/// stands for itself, so one number always gives the same text and nothing hidden is shown.
/// </summary>
public static class CallerCheck
{
    public static string GetString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
