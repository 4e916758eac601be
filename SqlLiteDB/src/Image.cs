/*
 * Adds WPF image views over the entity's stored bytes. Reading BitmapImage decodes Bitmap, and
 * writing it re-encodes any BitmapSource as interlaced PNG into Bitmap; GetImage decodes a
 * height-limited copy. Both give frozen images, or null when Bitmap is null.
 */
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace SqlLiteDB
{
    public partial class Image
    {
        public BitmapSource BitmapImage
        {
            get
            {
                BitmapImage imageSource = null;
                byte[] data = this.Bitmap;
                if(data != null)
                {
                    imageSource = new BitmapImage();
                    // The stream is left open because, without OnLoad caching, the decoder may
                    // still read it after EndInit.
                    MemoryStream ms = new MemoryStream(data);
                    imageSource.BeginInit();
                    imageSource.StreamSource = ms;
                    imageSource.EndInit();
                    // Freezing makes the image read-only, so other threads can use it.
                    imageSource.Freeze();
                }
                return imageSource;
            }
            set
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Interlace = PngInterlaceOption.On;
                encoder.Frames.Add(BitmapFrame.Create(value));
                using (MemoryStream ms = new MemoryStream())
                {
                    encoder.Save(ms);
                    this.Bitmap = ms.ToArray();
                }
                OnPropertyChanged("BitmapImage");
            }
        }
        public BitmapImage GetImage(int pixelHeight )
        {
            BitmapImage bitmapImage = null;
            byte[] bytes = this.Bitmap;
            if (bytes != null)
            {
                bitmapImage = new BitmapImage();
               
                    using (MemoryStream ms = new MemoryStream(bytes))
                    {
                    bitmapImage.BeginInit();
                    // With only the height set, the width scales to keep the aspect ratio, so an
                    // 800x600 picture at 150 decodes to 200x150.
                    bitmapImage.DecodePixelHeight = pixelHeight;
                    bitmapImage.StreamSource = ms;
                    // OnLoad reads all the data during EndInit, so the stream can be disposed when
                    // the using block ends.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                    }
                    bitmapImage.Freeze(); 
            }
            return bitmapImage;
        }
    }
}
