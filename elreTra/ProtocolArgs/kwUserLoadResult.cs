/*
 * Data contracts for the result of a user load, grouped under UserLoadResult: one UserInfo plus
 * lists of URIs, config tag/value pairs, window definitions, advert entries, game names, title
 * entries and lottery items. Every member is marked [DataMember] with no Name, so each property
 * name is also its JSON key when these objects go through the JSON serializer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace elreTra.ProtocolArgs
{
    /// <summary>
    /// Members missing from incoming JSON stay null because the data contract serializer does not
    /// run constructors or initializers, so callers should check each list before iterating.
    /// </summary>
    [DataContract]
    public class UserLoadResult
    {
        [DataMember]
        public UserInfo UserInfo { get; set; }

        [DataMember]
        public List<AppUri> AppUri { get; set; }

        [DataMember]
        public List<AppConfig> AppConfig { get; set; }

        [DataMember]
        public List<AppEject> AppEject { get; set; }

        [DataMember]
        public List<AppAdver> AppAdver { get; set; }

        [DataMember]
        public List<string> HotGame { get; set; }

        [DataMember]
        public List<AppEoticeTitle> AppEoticeTitle { get; set; }

        [DataMember]
        public List<LotteryItem> LotteryItems { get; set; }
    }

    /// <summary>
    /// Keys go on the wire exactly as spelled (PcID, UserID, GameType, LoadTime), so renaming a
    /// property breaks compatibility with existing data.
    /// </summary>
    [DataContract]
    public class UserInfo
    {
        [DataMember]
        public String PcID { get; set; }

        [DataMember]
        public String UserID { get; set; }

        [DataMember]
        public String GameType { get; set; }

        /// <summary>
        /// DataContractJsonSerializer writes DateTime in its "/Date(milliseconds)/" form, so the
        /// other end must read that format.
        /// </summary>
        [DataMember]
        public DateTime LoadTime { get; set; }
    }

    [DataContract]
    public class AppConfig
    {
        [DataMember]
        public String Tag { get; set; }

        [DataMember]
        public String Value { get; set; }
    }


    [DataContract]
    public class AppUri
    {
        [DataMember]
        public String UriName { get; set; }

        [DataMember]
        public String Uri { get; set; }
    }

    [DataContract]
    public class AppEject
    {
        [DataMember]
        public String WinTitle { get; set; }

        [DataMember]
        public Int32 WinType { get; set; }

        [DataMember]
        public Int32 WinWidth { get; set; }

        [DataMember]
        public Int32 WinHeight { get; set; }

        [DataMember]
        public String ContentUri { get; set; }

        [DataMember]
        public String ContentText { get; set; }
    }

    [DataContract]
    public class AppAdver
    {
        [DataMember]
        public Int32 AdvType { get; set; }

        [DataMember]
        public String FileMD5 { get; set; }

        [DataMember]
        public String DownUri { get; set; }

        [DataMember]
        public Boolean UseState { get; set; }
    }

    [DataContract]
    public class AppEoticeTitle
    {
        [DataMember]
        public String EoticeTitleStart { get; set; }

        [DataMember]
        public String EoticeTitle { get; set; }

        [DataMember]
        public Int32 EoticeType { get; set; }

        [DataMember]
        public String EoticeUri { get; set; }
    }
}
