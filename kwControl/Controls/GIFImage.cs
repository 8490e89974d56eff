using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace kwControl.Controls
{
    /// <summary>
    /// 动态图片: an Image that shows image bytes or a resource Uri and plays an animated GIF.
    /// </summary>
    public class GIFImage : Image
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private List<BitmapSource> _frames = new List<BitmapSource>();
        private List<TimeSpan> _delays = new List<TimeSpan>();
        private int _index;

        public GIFImage()
        {
            _timer.Tick += (s, e) => ShowFrame((_index + 1) % _frames.Count);
        }

        public void SetSource(byte[] imageBytes)
        {
            Load(BitmapDecoder.Create(new MemoryStream(imageBytes), BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
        }

        /// <summary>
        /// A relative uri such as "/kwIcon;component/Resources/viewlist.png" is a resource of the application.
        /// </summary>
        public void SetSource(Uri uri)
        {
            if (!uri.IsAbsoluteUri)
            {
                uri = new Uri("pack://application:,,," + uri.OriginalString);
            }
            Load(BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
        }

        /// <summary>
        /// Stops the animation; the frame on show stays.
        /// </summary>
        public void CloseGIF()
        {
            _timer.Stop();
            _frames = new List<BitmapSource>();
            _delays = new List<TimeSpan>();
        }

        private void Load(BitmapDecoder decoder)
        {
            CloseGIF();
            if (!(decoder is GifBitmapDecoder) || decoder.Frames.Count < 2)
            {
                Source = decoder.Frames[0];
                return;
            }
            // GIF frames may cover only part of the picture: each is drawn over the frames before it.
            int width = decoder.Frames[0].PixelWidth, height = decoder.Frames[0].PixelHeight;
            BitmapSource back = null;
            foreach (BitmapFrame frame in decoder.Frames)
            {
                var visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    if (back != null)
                    {
                        dc.DrawImage(back, new Rect(0, 0, width, height));
                    }
                    dc.DrawImage(frame, new Rect(Meta(frame, "/imgdesc/Left"), Meta(frame, "/imgdesc/Top"), frame.PixelWidth, frame.PixelHeight));
                }
                var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                bitmap.Freeze();
                _frames.Add(bitmap);
                // The delay is in hundredths of a second; 0 or 1 is shown as 0.1 s, as browsers do.
                double delay = Meta(frame, "/grctlext/Delay");
                _delays.Add(TimeSpan.FromMilliseconds(delay <= 1 ? 100 : delay * 10));
                // Disposal 2 clears the picture after the frame, 3 restores what was before it.
                int disposal = (int)Meta(frame, "/grctlext/Disposal");
                back = disposal == 2 ? null : disposal == 3 ? back : bitmap;
            }
            ShowFrame(0);
            _timer.Start();
        }

        private void ShowFrame(int index)
        {
            if (_frames.Count == 0)
            {
                return;
            }
            _index = index;
            Source = _frames[index];
            _timer.Interval = _delays[index];
        }

        private static double Meta(BitmapFrame frame, string query)
        {
            var metadata = frame.Metadata as BitmapMetadata;
            object value = metadata != null && metadata.ContainsQuery(query) ? metadata.GetQuery(query) : null;
            return value == null ? 0 : Convert.ToDouble(value);
        }
    }
}
