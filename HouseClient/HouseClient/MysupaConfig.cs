namespace HouseClient
{
    /// <summary>Pages of the Mysupa member system that PostMysupa and MysupaXiaoqu use.</summary>
    public static class MysupaConfig
    {
        public static string SupaLoginUrl = "http://u.mysupa.com/login.jsp";
        public static string SupaSellUrl = "http://admin.mysupa.com/propertyNew/loadPropJournal.do?salesType=S";
        public static string SupaRentUrl = "http://admin.mysupa.com/propertyNew/loadPropJournal.do?salesType=R";

        /// <summary>DWR call of ajaxComm.getAutoCompleteList (estate lookup).</summary>
        public static string GetXiaoquUrl = "http://admin.mysupa.com/dwr/call/plaincall/ajaxComm.getAutoCompleteList.dwr";
    }
}
