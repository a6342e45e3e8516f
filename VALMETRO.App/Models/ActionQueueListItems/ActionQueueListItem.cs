/*
 * Base for queue list items: wraps one required action, exposes a selectable state that raises
 * change notice through SetProperty, and lets the item remove its action from the app context's
 * queue.
 */
using System;
using System.Threading.Tasks;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Sessions;

namespace VALMETRO.App.Models.ActionQueueListItems
{
	internal abstract class ActionQueueListItem<TAction> : Bindable, IActionQueueListItem
		where TAction : Models.Actions.Action
	{
		private bool isSelected;

		protected ActionQueueListItem(TAction action)
		{
			this.Action = action ?? throw new ArgumentNullException(nameof(action));
		}

		public bool IsSelected
		{
			get => this.isSelected;
			set => SetProperty(ref this.isSelected, value);
		}

		protected TAction Action { get; }

		/// <summary>
		/// Default does nothing and completes at once.
		/// </summary>
		public virtual Task ExecuteAsync() => Task.FromResult(true);

		public abstract string Icon { get; }

		public abstract string Text { get; }

		public void Remove(IAppContext context) => context.ActionQueue.Remove(this.Action);
	}
}
