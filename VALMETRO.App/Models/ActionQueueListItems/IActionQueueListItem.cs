using System.Threading.Tasks;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	/// <summary>
	/// A row of the queue page: its icon and text, and what a tap on it does.
	/// </summary>
	internal interface IActionQueueListItem
	{
		string Icon { get; }

		string Text { get; }

		Task ExecuteAsync();
	}
}
