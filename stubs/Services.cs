// Stand-ins for the phone's services: EtceteraAndroid (the alert dialog), FlurryAndroid (analytics)
// and Chartboost (ads). Each prints what it was asked; nothing answers the alert, so no purchase
// is ever made.
public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Console.WriteLine("Alert: " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
    }
}

public static class FlurryAndroid
{
    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Console.WriteLine("Flurry: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}

public static class Chartboost
{
    public static void ShowMoreApps()
    {
        Console.WriteLine("Chartboost: show more apps");
    }

    public static void CacheMoreApps()
    {
        Console.WriteLine("Chartboost: cache more apps");
    }
}
