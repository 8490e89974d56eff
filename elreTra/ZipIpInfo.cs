/*
 * Serializable record of an IP address and port, with an ID and an in-use flag.
 */
using System;

#region ZipInfo -压缩信息
[Serializable]
public class ZipIpInfo
{
    public int ID { get; set; }
    public string IP { get; set; }
    public int Port { get; set; }
    public bool IsUse { get; set; }
}
#endregion
