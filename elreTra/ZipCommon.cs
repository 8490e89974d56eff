using System;

#region ZipInfo -压缩信息

/// <summary>
/// Serializable, so the whole record, file bytes included, can be serialized.
/// </summary>
[Serializable]
class ZipFileInfo
{
    /// <summary>
    /// 文件名称
    /// </summary>
    public string FileName { get; set; }
    /// <summary>
    /// 文件byte
    /// </summary>
    public byte[] FileBuffer { get; set; }

    public string FileMd5 { get; set; }

    public string FileVersion { get; set; }
}

/// <summary>
/// Serializable like ZipFileInfo; the image bytes travel inside the record.
/// </summary>
[Serializable]
class ZipImgInfo
{
    /// <summary>
    /// 广告ID
    /// </summary>
    public string Guid { get; set; }
    /// <summary>
    /// 广告文件名(50.png,5501.png)
    /// </summary>
    public string FileName { get; set; }
    /// <summary>
    /// 跳转路径,目前是返奖百分比
    /// </summary>
    public string FileUri { get; set; }
    /// <summary>
    /// 图片流
    /// </summary>
    public byte[] FileBuffer { get; set; }

    public int CloseSpan { get; set; }

    public int NextSpan { get; set; }
}

#endregion
