namespace VALMETRO.App.Services
{
    /// <summary>
    /// Sends the scanner's position for a location at intervals, until stopped.
    /// </summary>
    public interface ILocationTrackingSchedulerService
    {
        void Start(string locationName);

        void Stop();
    }
}
