// Stand-in for the program's server (see README.md): its data file and the FreeUserSer data contracts
// (namespace of the client's contracts; members alphabetical, as DataContractSerializer orders them).
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace StandIn
{
    class Data
    {
        public List<Family> Families;
        public int History, IndexTest;
        public string App, Up, Tip;
        public Dictionary<string, string> AppConfig, AppUri, UpdateFiles;
        public List<string> HotGame;
        public List<Notice> Notices;
        public List<Slot> Adverts;
    }

    /// <summary>
    /// Draw family of the games whose key contains Match: Count numbers of Min..Max (Distinct: no repeats), one draw each Interval seconds
    /// </summary>
    class Family
    {
        public string Match;
        public int Count, Min, Max, Interval;
        public bool Distinct;
    }

    class Notice
    {
        public string Start, Title, Page;
        public int Type;
    }

    class Slot
    {
        public int W, H;
        public List<Advert> Items;
    }

    class Advert
    {
        public string Name, Text;
        public int Close, Next;
    }

    static class Ns
    {
        public const string Connects = "http://schemas.datacontract.org/2004/07/Quavitor.FreeUserSer.Connects";
    }

    /// <summary>
    /// A draw; also the JSON LotteryItem {Expect, OpenCode, OpenTime}
    /// </summary>
    [DataContract(Namespace = Ns.Connects)]
    class LotteryData
    {
        [DataMember] public string Expect { get; set; }
        [DataMember] public string OpenCode { get; set; }
        [DataMember] public string OpenTime { get; set; }
    }

    /// <summary>
    /// Also the JSON LotteryItems / LotteryDataInfo
    /// </summary>
    [DataContract(Namespace = Ns.Connects)]
    class LotteryDataCache
    {
        [DataMember] public List<LotteryData> DataList { get; set; }
        [DataMember] public string DataTag { get; set; }
        [DataMember] public int NextDelay { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SUserLoadPackBack
    {
        [DataMember] public List<SAppEject> AppEject { get; set; }
        [DataMember] public List<SAppUri> AppUri { get; set; }
        [DataMember] public List<LotteryData> LotteryDatas { get; set; }
        [DataMember] public SUserInfo UserInfo { get; set; }
        [DataMember] public SUserLoadState UserLoadState { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SUserInfo
    {
        [DataMember] public string AppType { get; set; }
        [DataMember] public string ExAttribute { get; set; }
        [DataMember] public string UserID { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SUserLoadState
    {
        [DataMember] public string LoadMessage { get; set; }
        [DataMember] public bool LoadState { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SAppEject
    {
        [DataMember] public string ContentText { get; set; }
        [DataMember] public string ContentUri { get; set; }
        [DataMember] public int WinHeight { get; set; }
        [DataMember] public string WinTitle { get; set; }
        [DataMember] public int WinType { get; set; }
        [DataMember] public int WinWidth { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SAppUri
    {
        [DataMember] public string Uri { get; set; }
        [DataMember] public string UriName { get; set; }
    }

    [DataContract(Namespace = Ns.Connects)]
    class SUserState
    {
        [DataMember] public string StateMessage { get; set; }
        [DataMember] public bool UserState { get; set; }
    }
}
