/*
 * Shows alerts with one button, or with two, returning which was chosen.
 */
using System.Threading.Tasks;

namespace VALMETRO.App.Services
{
    public interface IDialogService
    {
        Task DisplayAlert(string title, string message, string cancel);

        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
    }
}
