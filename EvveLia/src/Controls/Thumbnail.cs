/*
 * Shows a picture from raw image bytes, decoded off the UI thread to a set pixel height. Setting
 * either BitmapData or ThumbnailHeight runs the same change handler. The handler queues the decode
 * on the thread pool and freezes the result. It then hands the result back to the dispatcher,
 * which makes it the Source of the inner Image only if both properties still hold the values the
 * decode started from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace EvveLia.Controls
{
    class Thumbnail : ContentControl
    {

        public Thumbnail()
        {
            _image = new Image();

            // The inner Image mirrors this control's Tag through a binding, so anything reading
            // the Image's Tag sees the same object.
            var binding = new Binding("Tag");
            binding.Source = this;
            _image.SetBinding(Image.TagProperty, binding);

            Content = _image;
        }

        [System.ComponentModel.Description("Pixel heght of image")]
        [System.ComponentModel.DefaultValue(100)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Other")]
        public int ThumbnailHeight
        {
            get { return (int)GetValue(ThumbnailHeightProperty); }
            set { SetValue(ThumbnailHeightProperty, value); }
        }

        
        public IList<byte> BitmapData
        {
            get { return (IList<byte>)GetValue(BitmapDataProperty); }
            set { SetValue(BitmapDataProperty, value); }
        }

        private Image _image;

        /// <summary>
        /// Changing the height also re-runs the decode, so the picture is rebuilt at the new size
        /// from the same bytes.
        /// </summary>
        public static readonly DependencyProperty ThumbnailHeightProperty = DependencyProperty.Register("ThumbnailHeight", typeof(int),
            typeof(Thumbnail), new PropertyMetadata(100, new PropertyChangedCallback(OnBitmapDataChanged)));
        public static readonly DependencyProperty BitmapDataProperty = DependencyProperty.Register("BitmapData", typeof(IList<byte>),
            typeof(Thumbnail), new PropertyMetadata(new PropertyChangedCallback(OnBitmapDataChanged)));

        private static void OnBitmapDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var thisControl = (Thumbnail)sender;
            var height = thisControl.GetValue(ThumbnailHeightProperty);
            var data = thisControl.GetValue(BitmapDataProperty);
            if (height != null && data != null && thisControl._image != null)
            {
                // Only a byte array is decoded; any other IList<byte> returns here and leaves the
                // current picture as it is.
                var bitmapData = data as byte[];
                if (bitmapData == null) return;
                ThreadPool.QueueUserWorkItem(o =>
                    {
                        var bmp = new BitmapImage();
                        try
                        {
                            using (var ms = new MemoryStream(bitmapData))
                            {
                                bmp.BeginInit();
                                // Only the height is set, so the decoder scales the width to keep
                                // the aspect ratio: a 400x200 image decoded at height 100 comes
                                // out 200x100.
                                bmp.DecodePixelHeight = (int)height;
                                // OnLoad reads the whole stream during EndInit, which is why the
                                // MemoryStream can be disposed straight after.
                                bmp.CacheOption = BitmapCacheOption.OnLoad;
                                bmp.StreamSource = ms;
                                bmp.EndInit();
                            }
                            // Freezing lets the bitmap be used from the UI thread that later
                            // assigns it.
                            bmp.Freeze();
                        }
                        catch (Exception)
                        {
                            // Bytes that do not decode leave the thumbnail empty.
                            bmp = null;
                        }
                        bitmapData = null;
                        // Invoke blocks the worker until the Source is assigned. A decode that a
                        // later change of BitmapData or ThumbnailHeight has outdated is dropped.
                        thisControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            // data is compared by reference, so setting a new array with the same
                            // bytes still counts as a change.
                            if (thisControl.GetValue(BitmapDataProperty) == data && height.Equals(thisControl.GetValue(ThumbnailHeightProperty)))
                            {
                                thisControl._image.Source = bmp;
                            }
                            bmp = null;
                        }));
                    }
                );
            }
        }
    }
}
