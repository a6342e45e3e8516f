using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Extensions
{
	internal static class NavigationExtensions
	{
		public static async Task PushNewRootPageAsync(this INavigation navigation, Page page)
		{
			// See https://githubengineering.com/restoring-global-nav/
			// Push the new page just before the existing root because if the existing root is removed while
			// it is visible, the NavigationBar loses its color (at least on Android).
			navigation.InsertPageBefore(page, navigation.NavigationStack.FirstOrDefault());
			// The inserted page is now the root, so popping to root also removes the old root.
			await navigation.PopToRootAsync();
		}

		public static async Task PushAndRemoveCurrentAsync(this INavigation navigation, Page page)
		{
			var currentPage = navigation.NavigationStack.LastOrDefault();
			if (currentPage == null)
			{
				// With an empty stack the new page is not pushed at all.
				return;
			}

			// Push the new page and remove the current one
			await navigation.PushAsync(page);
			// Removed only after the push, so the current page is never removed while it is still
			// visible.
			RemovePage(navigation, currentPage);
		}

		public static async Task PushAfterRootAsync(this INavigation navigation, Page page)
		{
			// Using the reverse order makes sure that the NavigationBar does not lose its color.
			// See https://github.com/xamarin/Xamarin.Forms/issues/1070
			var pages = navigation.NavigationStack.Skip(1).ToArray();
			foreach (var p in pages.Reverse())
			{
				RemovePage(navigation, p);
			}

			await navigation.PushAsync(page);
		}

		private static void RemovePage(INavigation navigation, Page page)
		{
			// Lets the page clean up before it leaves the stack.
			if (page is INavigationNotification currentPageNotification)
			{
				currentPageNotification.OnPageRemove();
			}

			navigation.RemovePage(page);
		}
	}
}
