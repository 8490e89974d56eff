/*
 * Lists the protocol command codes, stored as 16-bit values; codes 0 to 8 form one block, and 101
 * to 106 form a second block whose names all begin with Put.
 */
namespace elreTra.ProtocolArgs
{
    /// <summary>
    /// 协议指令(CommandToken.Index);HeartConnect 为 0,即两字节心跳帧
    /// </summary>
    public enum ECommandName : short
    {
        HeartConnect = 0,
        UserLoading = 1,
        ReportFileInfo = 2,
        ReportAppInfo = 3,
        GetLotteryCache = 4,
        GetLotteryNewest = 5,
        GetLotteryIndex = 6,
        GetAppEoticeTitle = 7,
        GetAppEoticeDetailed = 8,
        PutNewestLottery = 101,
        PutAdverMainImg = 102,
        PutAdverTitleImg = 103,
        PutAdverTitleTip = 104,
        PutAdverLeftImg = 105,
        PutNoticeTitle = 106
    }
}
