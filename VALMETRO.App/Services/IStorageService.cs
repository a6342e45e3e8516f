namespace VALMETRO.App.Services
{
    /// <summary>
    /// Text files in the app's private data folder.
    /// </summary>
    public interface IStorageService
    {
        string GetFilePath(string name);

        /// <summary>
        /// Null when the file does not exist.
        /// </summary>
        string ReadFile(string name);

        void WriteFile(string name, string contents);
    }
}
