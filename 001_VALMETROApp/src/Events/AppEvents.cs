namespace VALMETRO.App.Events
{
    /// <summary>
    /// Sent when the app goes to the background.
    /// </summary>
    public class AppSleepingEvent
    {
    }

    /// <summary>
    /// Sent when the app comes back to the foreground.
    /// </summary>
    public class AppResumedEvent
    {
    }
}
