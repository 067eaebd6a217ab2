/*
 * Turns the integer codes of billing type, block reason, user state and access type into display
 * text from the lorvonor resource entries. Each method switches on its code, compared with
 * DALMETRA enum members cast to int, and returns the matching resource string. A code that matches
 * no case gives an empty string, not an exception. The methods share no state and can be called in
 * any order.
 */
namespace LorvoNor
{
    public class PubFunc
    {
        /// <summary>
        /// Each case casts an enum member to int so the raw code can be matched directly. A code
        /// outside the four listed members, such as 99 if no member has that value, leaves ret as
        /// "".
        /// </summary>
        public static string BillTypeAsStr(int BillTypeCode)
        {
            string ret = "";
            switch (BillTypeCode)
            {
                case (int)DALMETRA.BillType.Auto: ret = Resources.lorvonor.UserDefault_TarifBillTypeInfo0; break;
                case (int)DALMETRA.BillType.Hourly: ret = Resources.lorvonor.UserDefault_TarifBillTypeInfo1; break;
                case (int)DALMETRA.BillType.Monthly: ret = Resources.lorvonor.UserDefault_TarifBillTypeInfo2; break;
                case (int)DALMETRA.BillType.Free: ret = Resources.lorvonor.UserDefault_TarifBillTypeInfo3; break;
            }
            return (ret);
        }

        /// <summary>
        /// Eleven reasons map to resource entries suffixed 0 through 10, in the order of the cases.
        /// The suffix is not checked against the enum's numeric values. If two enum members shared
        /// a number, the duplicate case labels would not compile.
        /// </summary>
        public static string BlockReasonAsStr(int BlockReasonCode)
        {
            string ret = "";
            switch (BlockReasonCode)
            {
                case (int)DALMETRA.BlockReason.NOT_SET: ret = Resources.lorvonor.UserDefault_BlockReasonInfo0; break;
                case (int)DALMETRA.BlockReason.TO_ACTIVATE: ret = Resources.lorvonor.UserDefault_BlockReasonInfo1; break;
                case (int)DALMETRA.BlockReason.TO_PRELIMIT: ret = Resources.lorvonor.UserDefault_BlockReasonInfo2; break;
                case (int)DALMETRA.BlockReason.TO_FINLIMIT: ret = Resources.lorvonor.UserDefault_BlockReasonInfo3; break;
                case (int)DALMETRA.BlockReason.BY_DATE: ret = Resources.lorvonor.UserDefault_BlockReasonInfo4; break;
                case (int)DALMETRA.BlockReason.BY_TRAFFIC: ret = Resources.lorvonor.UserDefault_BlockReasonInfo5; break;
                case (int)DALMETRA.BlockReason.BY_MONEY: ret = Resources.lorvonor.UserDefault_BlockReasonInfo6; break;
                case (int)DALMETRA.BlockReason.BY_PAYMENT: ret = Resources.lorvonor.UserDefault_BlockReasonInfo7; break;
                case (int)DALMETRA.BlockReason.TARIFCHANGED: ret = Resources.lorvonor.UserDefault_BlockReasonInfo8; break;
                case (int)DALMETRA.BlockReason.USER_HAS_DEBT: ret = Resources.lorvonor.UserDefault_BlockReasonInfo9; break;
                case (int)DALMETRA.BlockReason.BANK_NEGATIVE_QUERY: ret = Resources.lorvonor.UserDefault_BlockReasonInfo10; break;
            }
            return (ret);
        }

        /// <summary>
        /// Only ENABLED, DISABLED and NEWCARD have text. Any other state code shows as an empty
        /// string.
        /// </summary>
        public static string UserStateAsStr(int UserStateCode)
        {
            string ret = "";
            switch (UserStateCode)
            {
                case (int)DALMETRA.UserState.ENABLED: ret = Resources.lorvonor.UserDefault_UserStateInfo0; break;
                case (int)DALMETRA.UserState.DISABLED: ret = Resources.lorvonor.UserDefault_UserStateInfo1; break;
                case (int)DALMETRA.UserState.NEWCARD: ret = Resources.lorvonor.UserDefault_UserStateInfo2; break;
            }
            return (ret);
        }

        /// <summary>
        /// The three access types map to entries 0 to 2. Unknown codes give "".
        /// </summary>
        public static string UserAccessTypeAsStr(int UserAccessTypeCode)
        {
            string ret = "";
            switch (UserAccessTypeCode)
            {
                case (int)DALMETRA.UserAccessType.UNLIMITED: ret = Resources.lorvonor.UserDefault_UserAccessTypeInfo0; break;
                case (int)DALMETRA.UserAccessType.CALIMITED: ret = Resources.lorvonor.UserDefault_UserAccessTypeInfo1; break;
                case (int)DALMETRA.UserAccessType.PPP: ret = Resources.lorvonor.UserDefault_UserAccessTypeInfo2; break;
            }
            return (ret);
        }
    }
}
