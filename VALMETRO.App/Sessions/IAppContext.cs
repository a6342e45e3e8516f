using System.Threading.Tasks;
using VALMETRO.App.Models;
using VALMETRO.App.Services;

namespace VALMETRO.App.Sessions
{
    /// <summary>
    /// What the app's parts share: the server, the session and the queue of offline actions.
    /// </summary>
    public interface IAppContext
    {
        ApiService ApiService { get; }

        Session Session { get; }

        ServerEnvironment Server { get; }

        ActionQueue ActionQueue { get; }

        Task ShowError(string title, string message);

        void SaveActionQueue();
    }
}
