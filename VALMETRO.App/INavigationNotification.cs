namespace VALMETRO.App
{
    /// <summary>
    /// A page that cleans up when it is taken off the navigation stack.
    /// </summary>
    public interface INavigationNotification
    {
        void OnPageRemove();
    }
}
