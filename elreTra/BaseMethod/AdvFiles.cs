/*
 * Reads a local gzip-compressed, binary-serialized list of ZipImgInfo entries through
 * DownHelper.GetZipFileList and turns it into an image, raw bytes or an advertisement list. GetImg
 * and GetImgByte return the first entry whose file name without extension matches the given name
 * and whose buffer is non-empty. GetAdverImgList and GetAdverTextList map every entry into an
 * AdverImgItem. Every method here swallows all exceptions and returns a default pair or a freshly
 * constructed list instead, so callers must check the result rather than catch errors.
 */
namespace elreTra.BaseMethod
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal class AdvFiles
    {
        /// <summary>
        /// please call this method for dispose bitmap handle
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int DeleteObject(IntPtr hObject);
        /// <summary>
        /// The match uses string.Equals, which is ordinal and case-sensitive: "logo" matches
        /// "logo.png" but not "Logo.png". The default pair has a null image and a null URI. It
        /// comes back when the file is missing (GetZipFileList then returns an empty ArrayList),
        /// when nothing matches, or when anything throws. That includes an element that is not a
        /// ZipImgInfo and a buffer that ByteToSource cannot decode.
        /// </summary>
        internal KeyValuePair<ImageSource, string> GetImg(string filePath, string imgName)
        {
            try
            {
                var list = DownHelper.GetZipFileList(filePath);
                foreach (ZipImgInfo item in list)
                {
                    if (Path.GetFileNameWithoutExtension(item.FileName).Equals(imgName)
                        && item.FileBuffer.Length >= 1)
                    {
                        return new KeyValuePair<ImageSource, string>(ByteToSource(item.FileBuffer), item.FileUri);
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(KeyValuePair<ImageSource, string>);
        }
        /// <summary>
        /// Uses the same search as GetImg but returns the matching buffer without decoding it, so a
        /// buffer that is not a valid image is still returned here.
        /// </summary>
        internal KeyValuePair<byte[], string> GetImgByte(string filePath, string imgName)
        {
            try
            {
                var list = DownHelper.GetZipFileList(filePath);
                foreach (ZipImgInfo item in list)
                {
                    if (Path.GetFileNameWithoutExtension(item.FileName).Equals(imgName)
                        && item.FileBuffer.Length >= 1)
                    {
                        return new KeyValuePair<byte[], string>(item.FileBuffer, item.FileUri);
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(KeyValuePair<byte[], string>);
        }
        /// <summary>
        /// Decodes with GDI+ and copies the result into a WPF BitmapSource through a GDI bitmap
        /// handle. GetHbitmap allocates a new handle on each call that the garbage collector does
        /// not free, so DeleteObject is required to avoid leaking one GDI handle per image. The
        /// stream stays open until after the Bitmap is disposed, because GDI+ may read from the
        /// stream while the Bitmap exists.
        /// </summary>
        private ImageSource ByteToSource(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                var bmp = (Bitmap)Bitmap.FromStream(stream);
                var hBitmap = bmp.GetHbitmap();
                var source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);
                bmp.Dispose();
                return source;
            }
        }
        /// <summary>
        /// Performs the same HBITMAP conversion for an already loaded Bitmap. The caller keeps
        /// ownership of the bitmap and must dispose it.
        /// </summary>
        private static ImageSource BitmapToImageSource(Bitmap bitmap)
        {
            var hBitmap = bitmap.GetHbitmap();
            var source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            return source;
        }

        /// <summary>
        /// Stores each entry's raw buffer as ImgSource and replaces each entry's own URI with one
        /// fixed value. Set is called only after the whole loop finishes, so if any entry throws,
        /// the returned list receives none of the items built so far.
        /// </summary>
        internal AdverImgList GetAdverImgList(string filePath)
        {
            var list = new AdverImgList();
            try
            {
                var zipItems = DownHelper.GetZipFileList(filePath);
                var items = new List<AdverImgItem>();
                foreach (ZipImgInfo item in zipItems)
                {
                    items.Add(new AdverImgItem
                    {
                        Guid = item.Guid,
                        FileName = item.FileName,
                        FileUri = "http://www.adver.example",
                        ImgSource = item.FileBuffer,
                        CloseSpan = item.CloseSpan,
                        NextSpan = item.NextSpan
                    });
                }
                list.Set(items);
            }
            catch (Exception)
            {
            }
            return list;
        }
        /// <summary>
        /// Works like GetAdverImgList, except that each buffer is decoded as UTF-8 into TipText and
        /// ImgSource is left unset. A null buffer makes GetString throw, which discards the whole
        /// batch.
        /// </summary>
        internal AdverImgList GetAdverTextList(string filePath)
        {
            var list = new AdverImgList();
            try
            {
                var zipItems = DownHelper.GetZipFileList(filePath);
                var items = new List<AdverImgItem>();
                foreach (ZipImgInfo item in zipItems)
                {
                    items.Add(new AdverImgItem
                    {
                        Guid = item.Guid,
                        FileName = item.FileName,
                        FileUri = "http://www.adver.example",
                        TipText = Encoding.UTF8.GetString(item.FileBuffer),
                        CloseSpan = item.CloseSpan,
                        NextSpan = item.NextSpan
                    });
                }
                list.Set(items);
            }
            catch (Exception)
            {
            }
            return list;
        }
    }
}
