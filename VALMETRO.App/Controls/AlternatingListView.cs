using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    /// <summary>
    /// A list whose rows alternate between the page's background and a light grey.
    /// </summary>
    public class AlternatingListView : ListView
    {
        /// <summary>
        /// LightGrey of Colors.xaml.
        /// </summary>
        private static readonly Color AlternateRowColor = Color.FromHex("#EEEEEE");

        protected override void SetupContent(Cell content, int index)
        {
            base.SetupContent(content, index);

            if (content is ViewCell cell && cell.View != null)
            {
                cell.View.BackgroundColor = index % 2 == 0 ? AppConstants.AppBackgroundColor : AlternateRowColor;
            }
        }
    }
}
