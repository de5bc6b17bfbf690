// Stands in for the Windows Phone platform: the Silverlight brushes and images that the game's
// code creates. Nothing is decoded or drawn.
namespace System.Windows.Media
{
    public class ImageSource : DependencyObject
    {
    }

    public class SolidColorBrush : DependencyObject
    {
    }

    public class ImageBrush : DependencyObject
    {
        public ImageSource ImageSource { get; set; }
    }

    public static class Colors
    {
    }
}

namespace System.Windows.Media.Imaging
{
    using System.IO;

    public class BitmapImage : ImageSource
    {
        /// <summary>
        /// Reads the image's bytes; there is no decoder here.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
            streamSource.CopyTo(Stream.Null);
        }
    }
}
