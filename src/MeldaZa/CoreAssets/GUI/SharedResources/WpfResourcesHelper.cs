using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaZa.CoreAssets.GUI.SharedResources
{
    /// <summary>
    /// Base of the image catalogues: an image file lies in the folder of its owner's namespace, in
    /// the assembly of the root type, and is reached through its pack URI.
    /// </summary>
    public abstract class WpfResourcesHelper
    {
        protected static Uri GetResourceUrl(Type owner, Type root, string fileName)
        {
            var folder = owner.Namespace.Replace('.', '/');
            return new Uri($"pack://application:,,,/{root.Assembly.GetName().Name};component/{folder}/{fileName}", UriKind.Absolute);
        }

        /// <summary>
        /// The image encoded in the bytes (PNG, JPEG, BMP...), or null for no bytes.
        /// </summary>
        public static BitmapImage LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }

            using (var stream = new System.IO.MemoryStream(data))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }

        /// <summary>
        /// Returns the image, or null when the file is not in the assembly.
        /// </summary>
        protected static ImageSource GetSource(Type owner, Type root, string fileName)
        {
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = GetResourceUrl(owner, root, fileName);
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }

        protected static Image GetImage(Type owner, Type root, string fileName) =>
            new Image { Source = GetSource(owner, root, fileName) };
    }
}
