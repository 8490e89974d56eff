/*
 * Constant web service paths and query parameter names, so that request-building code shares a
 * single spelling of each.
 */
namespace kwBasety.Static
{
    /// <summary>
    /// Web 接口路径与参数名
    /// </summary>
    public static class GlobalMemory
    {
        public const string _WebAppUri_AppAdverState = "AppPub.asmx/AdverState";
        public const string _WebAppUriParaName_PCID = "PCID";
        public const string _WebAppUriParaName_GameType = "GAMETYPE";
        public const string _WebAppUriParaName_AppVer = "VERSION";
    }
}
