/*
 * Shows the main window's advertisement images on registered GIFImage controls and opens an
 * image's link when it is clicked. FirstReadMainImg registers each control under an image name in
 * _advMainImgList and fills it from the cached advertisement file. SetPutAdverMainImg later
 * refreshes that file through ImgTestDown and repaints every registered control, falling back to a
 * packaged preview image. A control counts as clickable only when its Cursor is Cursors.Hand,
 * which the click handler checks before opening the link kept in Tag.
 */
using static kwBasemo.App;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Controls;
using kwBasety.Classs;
using kwControl.Controls;
using System.Linq;
using elreTra;
using kwCpapi;
using kwCon;
using kwCore;

namespace ixdaDex
{
    public class MainHelper
    {
        /// <summary>
        /// 主界面本地缓存图片
        /// </summary>
        private static Dictionary<string, GIFImage> _advMainImgList;
        static MainHelper()
        {
            _advMainImgList = new Dictionary<string, GIFImage>();
        }

        /// <summary>
        /// 设置广告图片
        /// </summary>
        /// <param name="ctImage"></param>
        /// <param name="readImgName"></param>
        internal static void FirstReadMainImg(GIFImage ctImage, string readImgName)
        {
            try
            {
                // Dictionary.Add throws on a name that is already registered, and the catch
                // swallows the exception. Because Add runs first, that second control gets neither
                // the click handler nor an image.
                _advMainImgList.Add(readImgName, ctImage);
                ctImage.MouseDown += ctImage_MouseDown;
                if (AppCoreProject.AppAdverMain != null
                    && AppCoreProject.AppAdverMain.UseState)
                {
                    var imgByte = new Base().GetImgByte(HelpwinPathProject._AdvMainFilePath, readImgName);
                    // The returned pair carries the image bytes in Key and the link in Value. With
                    // no bytes the control keeps whatever it already showed, and an empty link
                    // leaves it unclickable.
                    if (imgByte.Key != null)
                    {
                        ctImage.SetSource(imgByte.Key);
                        ctImage.Tag = imgByte.Value;
                        ctImage.Cursor = string.IsNullOrEmpty(imgByte.Value) ? null : Cursors.Hand;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        private static void ctImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image source = (Image)sender;
            // Tag holds a link only when the image came from an advertisement. Default images have
            // a null cursor and an empty Tag, so clicks on them do nothing.
            if (source.Cursor == Cursors.Hand)
            {
                ExtendedFun.OpenUri(source.Tag != null ? source.Tag.ToString() : string.Empty);
            }
        }

        /// <summary>
        /// 缓存广告主界面图片
        /// </summary>
        /// <param name="imgInfo"></param>
        internal static void SetPutAdverMainImg(AppAdver imgInfo)
        {
            try
            {
                // The download runs on the calling thread before the UI work, so the repaint below
                // reads the freshly fetched file.
                ImgTestDown(AppCoreProject.AppAdverMain, HelpwinPathProject._AdvMainFilePath);//同步下次提示图片
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    var previewData = Application.GetResourceStream(new Uri("pack://application:,,,/Content/Img/PreviewImg.jpg", UriKind.RelativeOrAbsolute));
                    using (var ms = new MemoryStream())
                    {
                        // The preview image is copied into memory once, and each ms.ToArray call
                        // gives a control its own byte array.
                        previewData.Stream.CopyTo(ms);

                        if (AppCoreProject.AppAdverMain != null
                            && AppCoreProject.AppAdverMain.UseState)
                        {
                            var adverImgList = new Base().GetAdverImgList(HelpwinPathProject._AdvMainFilePath);
                            foreach (var item in _advMainImgList)
                            {
                                var imgItem = adverImgList.Get(item.Key);
                                if (imgItem != null && imgItem.ImgSource != null)
                                {
                                    item.Value.SetSource(imgItem.ImgSource);
                                    item.Value.Tag = imgItem.FileUri;
                                    item.Value.Cursor = string.IsNullOrEmpty(imgItem.FileUri) ? null : Cursors.Hand;
                                }
                                else
                                {
                                    // Falls back to the preview image when a registered name has
                                    // no matching entry in the advertisement file, or when the
                                    // entry has no image data.
                                    SetDefaultImg(item.Value, ms.ToArray());
                                }
                            }
                        }
                        else
                        {
                            foreach (var item in _advMainImgList)
                            {
                                SetDefaultImg(item.Value, ms.ToArray());
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 设置默认图片
        /// </summary>
        /// <param name="ctImage"></param>
        /// <param name="defaultSource"></param>
        private static void SetDefaultImg(GIFImage ctImage, byte[] defaultSource)
        {
            try
            {
                ctImage.SetSource(defaultSource);
                ctImage.Tag = string.Empty;
                ctImage.Cursor = null;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 図片下载
        /// </summary>
        /// <param name="imgInfo"></param>
        /// <param name="testFilePath"></param>
        public static void ImgTestDown(AppAdver imgInfo, string testFilePath)
        {
            // Downloads only when four conditions hold: the advertisement is enabled, it has a
            // checksum, it has a download address, and the local file's MD5 differs from that
            // checksum. An up-to-date file is therefore not fetched again.
            if (imgInfo != null
                && imgInfo.UseState
                && !string.IsNullOrEmpty(imgInfo.FileMD5)
                && !string.IsNullOrEmpty(imgInfo.DownUri)
                && !string.Equals(new CpApi().GetFileMD5(testFilePath), imgInfo.FileMD5))
            {
                new Base().HttpDownFile(imgInfo.DownUri, testFilePath);
            }
        }
    }
}
