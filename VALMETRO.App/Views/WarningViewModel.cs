namespace VALMETRO.App.Views
{
    /// <summary>
    /// What a warning popup says.
    /// </summary>
    public class WarningViewModel
    {
        public string Title { get; set; }

        public string Message { get; set; }
    }
}
