using System;
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using VALMETRO.App.Pages;
using VALMETRO.App.Android.CustomRenderers;

// The TelerikBugFixStandardContentPageRenderer class just overrides the Dispose method of the PageRenderer and then wraps it inside a try/catch block. 
// This is very basic and will properly handle the unhandled exception and prevent the crash.

[assembly: ExportRenderer(typeof(StandardContentPage), typeof(TelerikBugFixStandardContentPageRenderer))]
namespace VALMETRO.App.Android.CustomRenderers
{
    public class TelerikBugFixStandardContentPageRenderer : PageRenderer
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This constructor is obsolete as of version 2.5. Please use TelerikBugFixPageRenderer(Context) instead.")]
        public TelerikBugFixStandardContentPageRenderer()
        {
        }

        public TelerikBugFixStandardContentPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// A NullReferenceException thrown during the base dispose is swallowed so closing the page
        /// does not crash the app; any other exception still propagates.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
            }
            catch (NullReferenceException)
            {
            }
        }
    }
}
