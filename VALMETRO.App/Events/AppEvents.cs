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

    /// <summary>
    /// Sent when the user has checked in their own badge.
    /// </summary>
    public class CheckedInSelfEvent
    {
    }

    /// <summary>
    /// Sent when the user has checked out their own badge.
    /// </summary>
    public class CheckedOutSelfEvent
    {
    }
}
