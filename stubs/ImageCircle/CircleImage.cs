// Stand-in for ImageCircle (not served here): an image that a renderer would draw as a circle.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    /// <summary>
    /// An <see cref="Image"/> shown in a circle.
    /// </summary>
    public class CircleImage : Image
    {
    }
}
