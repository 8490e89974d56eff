/*
 * Groups string constants into one nested class per source file; each constant's value equals its
 * own member name, so using one yields that name as text.
 */
namespace ixdaDex
{
    /// <summary>
    /// Hidden string table: each constant holds only its own member name as an opaque placeholder.
    /// </summary>
    public static class str
    {
        /// <summary>
        /// A renamed member keeps its old value unless the literal is changed too, because the
        /// value is a separate string.
        /// </summary>
        public static class _3_ColdHeat_xaml_cs_
        {
            public const string _49 = "_49";
            public const string _68_t_StackedBar100__ = "_68_t_StackedBar100__";
            public const string _85 = "_85";
            public const string _89 = "_89";
            public const string _93 = "_93";
            public const string _438 = "_438";
            public const string _461 = "_461";
            public const string _475 = "_475";
            public const string _487 = "_487";
        }

        public static class _5_LoginPanel_xaml_cs_
        {
            public const string _168 = "_168";
            public const string _190 = "_190";
            public const string _214 = "_214";
            public const string _236 = "_236";
            public const string _242 = "_242";
            public const string _248 = "_248";
            public const string _276 = "_276";
            public const string _296 = "_296";
            public const string _302 = "_302";
        }
    }
}
