/*
 * Declares protocol data contracts with default names, so each type serializes under its own class
 * name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace elreTra.ProtocolArgs
{
    [DataContract]
    public class LotteryItem
    {
        [DataMember]
        public string Expect { get; set; }

        [DataMember]
        public string OpenCode { get; set; }

        [DataMember]
        public string OpenTime { get; set; }
    }

    /// <summary>
    /// Has the same members as LotteryDataCache; LotteryDataInfo inherits them unchanged and
    /// differs only in its contract name.
    /// </summary>
    [DataContract]
    public class LotteryItems
    {
        [DataMember]
        public List<LotteryItem> DataList { get; set; }

        [DataMember]
        public string DataTag { get; set; }

        [DataMember]
        public int NextDelay { get; set; }
    }

    /// <summary>
    /// 最新开奖推送
    /// </summary>
    [DataContract]
    public class LotteryDataInfo : LotteryItems
    {
    }

    /// <summary>
    /// Carries a single EoticeUri string as its only member.
    /// </summary>
    [DataContract]
    public class AppEoticeResult
    {
        [DataMember]
        public string EoticeUri { get; set; }
    }
}
