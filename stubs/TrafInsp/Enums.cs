// Stand-in for the Traffic Inspector server's types (see README): the enums that the site's pages use.

namespace DALMETRA
{
    public enum BillType { Auto, Hourly, Monthly, Free }

    public enum BlockReason
    {
        NOT_SET, TO_ACTIVATE, TO_PRELIMIT, TO_FINLIMIT, BY_DATE, BY_TRAFFIC, BY_MONEY,
        BY_PAYMENT, TARIFCHANGED, USER_HAS_DEBT, BANK_NEGATIVE_QUERY
    }

    public enum UserState { DISABLED = 0, ENABLED = 1, NEWCARD = 2 }

    public enum UserAccessType { UNLIMITED, CALIMITED, PPP }
}

namespace TrafInsp
{
    public enum TINetProtocols { TI_IPPROTO_UDP = 17 }

    public enum APIObjectType { APIObject_User, APIObject_UserGroup, APIObject_BillingRoot }

    public enum APIListType { APIList_UserGroup }

    public enum APILogType { ltProxy, ltBilling, ApiLog_UserLog, ApiLog_NetStatLog }
}
