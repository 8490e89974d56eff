/*
 * Holds one advertisement entry, image bytes or tip text with two integer spans; Clone is shallow,
 * so a copy shares the same ImgSource byte array.
 */
using System;

namespace elreTra
{
    /// <summary>
    /// 广告项(图片或文字)
    /// </summary>
    public class AdverImgItem : ICloneable
    {
        public string Guid { get; set; }
        public string FileName { get; set; }
        public string FileUri { get; set; }
        public byte[] ImgSource { get; set; }
        public string TipText { get; set; }
        public int CloseSpan { get; set; }
        public int NextSpan { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
