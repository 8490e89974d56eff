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
        static extern int DeleteObject(IntPtr o);
        internal KeyValuePair<ImageSource, string> GetImg(string filePath, string imgName)
        {
            try
            {
                var list = (ArrayList)DownHelper.GetZipFileList(filePath);
                foreach (var item in list)
                {
                    if (Path.GetFileNameWithoutExtension(((ZipImgInfo)item).FileName).Equals(imgName)
                        && ((ZipImgInfo)item).FileBuffer.Length >= 1)
                    {
                        return new KeyValuePair<ImageSource, string>(ByteToSource(((ZipImgInfo)item).FileBuffer), ((ZipImgInfo)item).FileUri);
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(KeyValuePair<ImageSource, string>);
        }
        internal KeyValuePair<byte[], string> GetImgByte(string filePath, string imgName)
        {
            try
            {
                var list = (ArrayList)DownHelper.GetZipFileList(filePath);
                foreach (var item in list)
                {
                    if (Path.GetFileNameWithoutExtension(((ZipImgInfo)item).FileName).Equals(imgName)
                        && ((ZipImgInfo)item).FileBuffer.Length >= 1)
                    {
                        return new KeyValuePair<byte[], string>(((ZipImgInfo)item).FileBuffer, ((ZipImgInfo)item).FileUri);
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(KeyValuePair<byte[], string>);
        }
        private ImageSource ByteToSource(byte[] bt)
        {
            using (var stream = new MemoryStream(bt))
            {
                var bmp = (Bitmap)Bitmap.FromStream(stream);
                var bitMap = bmp.GetHbitmap();
                var imgs = Imaging.CreateBitmapSourceFromHBitmap(bitMap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(bitMap);
                bmp.Dispose();
                return imgs;
            }
        }
        private static ImageSource BitmapToImageSource(Bitmap bmtmp)
        {
            var intptr = bmtmp.GetHbitmap();
            var imgsource = Imaging.CreateBitmapSourceFromHBitmap(intptr, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(intptr);
            return imgsource;
        }

        internal AdverImgList GetAdverImgList(string filePath)
        {
            var list = new AdverImgList();
            try
            {
                var bt = DownHelper.GetZipFileList(filePath);
                var glist = new List<AdverImgItem>();
                foreach (ZipImgInfo item in bt)
                {
                    glist.Add(new AdverImgItem
                    {
                        Guid = item.Guid,
                        FileName = item.FileName,
                        FileUri = "http://www.adver.example",
                        ImgSource = item.FileBuffer,
                        CloseSpan = item.CloseSpan,
                        NextSpan = item.NextSpan
                    });
                }
                list.Set(glist);
            }
            catch (Exception)
            {
            }
            return list;
        }
        internal AdverImgList GetAdverTextList(string filePath)
        {
            var list = new AdverImgList();
            try
            {
                var bt = DownHelper.GetZipFileList(filePath);
                var glist = new List<AdverImgItem>();
                foreach (ZipImgInfo item in bt)
                {
                    glist.Add(new AdverImgItem
                    {
                        Guid = item.Guid,
                        FileName = item.FileName,
                        FileUri = "http://www.adver.example",
                        TipText = Encoding.UTF8.GetString(item.FileBuffer),
                        CloseSpan = item.CloseSpan,
                        NextSpan = item.NextSpan
                    });
                }
                list.Set(glist);
            }
            catch (Exception)
            {
            }
            return list;
        }
    }
}
