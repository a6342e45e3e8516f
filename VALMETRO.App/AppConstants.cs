using Xamarin.Forms;

namespace VALMETRO.App
{
    /// <summary>
    /// The colours that code sets directly; the same values stand in Colors.xaml.
    /// </summary>
    public static class AppConstants
    {
        public static readonly Color AppBackgroundColor = Color.White;

        public static readonly Color ValmetroGreen = Color.FromHex("#006C64");

        public static readonly Color ValmetroLightGreen = Color.FromHex("#CCE2E0");

        public static readonly Color ValmetroRed = Color.FromHex("#C96B6B");

        public static readonly Color ValmetroTextInput = Color.FromHex("#000000");

        public static readonly Color ValmetroTextInputReadonly = Color.FromHex("#A7A7A7");
    }
}
