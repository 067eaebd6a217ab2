/*
 * Builds the signed-in user's account summary page. On load it asks the service for three object
 * arrays for the current identity's GUID: the user's state, a fixed list of attributes and the
 * billing properties. It then fills labels for the popup message, tariff, traffic and time
 * charges, balance, identity and access details, and shows or hides each table row by whether its
 * value is set (non-empty, positive, or not an all-zero address, MAC or date). Every value is read
 * by array position and cast directly. When the service is missing or the identity is not a TI
 * user, only an explanatory message label is shown.
 */
using System;
using System.Web;
using System.Web.UI;

using TrafInsp;
using LorvoNor;

public partial class User_Default : System.Web.UI.Page
{
    /// <summary>
    /// Obtained once per page instance from the current identity and may be null; Page_Load checks
    /// it before any service call.
    /// </summary>
    private ITrafInspAdmin Serv = TIIdentity.Current.TIService();

    /// <summary>
    /// Обработчик события загрузки страницы
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The title is made of the server name, the menu caption and the quoted login name,
        // separated by " - ".
        this.Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_UserDefault + " - \"" + TIIdentity.Current.LoginName + "\"";

        string UserID = TIIdentity.Current.UserGUID.ToString();
        // The service calls below take the GUID string wrapped in curly braces, so the bare GUID
        // string is wrapped here.
        string UserGUID = "{" + UserID + "}";

        // Both a service connection and a TI user identity are required; otherwise the else branch
        // only picks an explanatory message.
        if ((Serv != null) && TIIdentity.Current.IsTIUser())
        {
            // Hidden here because the same label is used for the failure message in the else
            // branch.
            lblNoInfo.Visible = false;

            //  получить текущее состояние пользователя
            object[] UserState = (object[])Serv.APIGetUserState(UserGUID);
            // статрибуты пользователя
            object[] UserAttrs = (object[])Serv.APIGetAttr(APIObjectType.APIObject_User,
                UserGUID,
                new string[] {
                "User_LogonName",
                "User_IPAddr",
                "User_IPAddr2",
                "User_MAC",
                "User_EMail",
                "User_EMailArr",
                "User_Date2",
                "User_AccessTime",
                "User_ServiceMask",
                "User_InBandwidth",
                "User_OutBandwidth",
                "User_Admin",
                "User_MessPopup",
                "User_MessPopupSend",
                "User_GroupName" }
            );

            // получить состояние биллинга для пользователя
            object[] UserBill = (object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, UserGUID);

            // UserState[28] is appended as the unit after every money amount on the page.
            String CurName = (string)UserState[28];

            // блок с всплывающими сообщениями
            if ((string)UserAttrs[12] != "")
            {
                // This block runs only when UserAttrs[12], read as User_MessPopup text, is
                // non-empty; the sender value at [13] is shown through ToString rather than a
                // cast.
                PopupMesTitle.Text = Resources.lorvonor.UserDefault_PopupMesTitle;
                PopupMesSend.Text = Resources.lorvonor.UserDefault_PopupMesSend;
                MessPopupSend.Text = UserAttrs[13].ToString();
                PopupMesText.Text = (string)UserAttrs[12];
                PopupMesWarn.Text = Resources.lorvonor.UserDefault_PopupMesWarn;
                tblPopupMes.Visible = true;
            }
            else
            {
                tblPopupMes.Visible = false;
            }

            //-----------------------------------------------------------
            TarifTitle.Text = Resources.lorvonor.UserDefault_TarifTitle;
            // UserAttrs positions follow the order of the requested attribute names, so [14] is
            // User_GroupName and [0] is User_LogonName; changing that list shifts every index used
            // below.
            String uGroupName = (string)UserAttrs[14];
            if (uGroupName != "")
            {
                TarifGroup.Text = Resources.lorvonor.UserDefault_TarifGroupe;
                UserGroupName.Text = uGroupName;
                tblrowGroupName.Visible = true;
            }
            else
            {
                tblrowGroupName.Visible = false;
            }

            // UserBill[5] is the price per megabyte of traffic. A positive value turns on the
            // bill-type row and the traffic cost rows, and zero or less hides them.
            Double TariffCost = (double)UserBill[5];
            if (TariffCost > 0)
            {
                TarifBillType.Text = Resources.lorvonor.UserDefault_TarifBillType;
                TarifTypeInfo.Text = PubFunc.BillTypeAsStr((int)UserBill[4]);
                tblrowBillType.Visible = true;

                // The included-traffic rows appear only when the tariff has a positive amount of
                // included traffic, UserBill[6], in megabytes.
                Double TrafIncl = (double)UserBill[6];
                if (TrafIncl > 0)
                {
                    Double TrafUsed = (double)UserState[30];   // получить количество потраченного траффика
                    // Dividing by 1048576 (1024 × 1024) puts the used traffic in megabytes, the
                    // same unit as TrafIncl, so 5242880 becomes 5.
                    TrafUsed /= 1048576;
                    TarifIncTrafTitle.Text = Resources.lorvonor.UserDefault_TarExTitle;
                    TrafIncTabl1.Text = Resources.lorvonor.UserDefault_TrafIncTab1;
                    TrafIncTabl2.Text = Resources.lorvonor.UserDefault_TrafIncTab2;
                    TrafIncTabl3.Text = Resources.lorvonor.UserDefault_TrafIncTab3;
                    TrafIncTab1v.Text = TrafIncl.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;

                    // Usage is capped at the included amount. With 100 included and 40 used the
                    // rows show 40 used and 60 left; with 130 used they show 100 used and 0 left.
                    if (TrafUsed <= TrafIncl)
                    {
                        TrafIncTab2v.Text = TrafUsed.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
                        Double TrafIncLeft = TrafIncl - TrafUsed;
                        TrafIncTab3v.Text = TrafIncLeft.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
                    }
                    else
                    {
                        TrafIncTab2v.Text = TrafIncl.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
                        Double TrafIncLeft = 0;
                        TrafIncTab3v.Text = TrafIncLeft.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
                    }

                    tblrowTrafExcl.Visible = true;
                    tblrowTrafExclv.Visible = true;
                }
                else
                {
                    tblrowTrafExcl.Visible = false;
                    tblrowTrafExclv.Visible = false;
                }

                TrafCostTitle.Text = Resources.lorvonor.UserDefault_TrafCostTitle;
                TrafCostTab1.Text = Resources.lorvonor.UserDefault_TrafCostTab1 + " " + Resources.lorvonor.Tarif_Mb;
                TrafCostTab2.Text = Resources.lorvonor.UserDefault_TrafCostTab2;
                TrafCostTab3.Text = Resources.lorvonor.UserDefault_TrafCostTab3;
                TrafCostTab1v.Text = TariffCost.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

                // UserState[16] is formatted as megabytes as it stands, with no division, unlike
                // UserState[30] above.
                double TrafTotal = (double)UserState[16];
                TrafCostTab2v.Text = TrafTotal.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
                double TrafCost = (double)UserState[17];
                TrafCostTab3v.Text = TrafCost.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

                tblrowTrafCost.Visible = true;
                tblrowTrafCostv.Visible = true;
            }
            else
            {
                tblrowBillType.Visible = false;
                tblrowTrafCost.Visible = false;
                tblrowTrafCostv.Visible = false;
            }


            // UserBill[7] is the time-based price, and the time rows show only when it is
            // positive.
            Double TariffCostTime = (double)UserBill[7];
            if (TariffCostTime > 0)
            {
                PriceTimeTab2.Text = Resources.lorvonor.UserDefault_PriceTimeTab2;
                PriceTimeTab3.Text = Resources.lorvonor.UserDefault_PriceTimeTab3;
                Double TimeTotal = (double)UserState[14];
                // UserState[15] chooses the time unit: false shows TimeTotal as hours with two
                // decimals ("#0.00", so 3.456 becomes 3.46), and true shows it as whole days
                // ("#0", so 3.6 becomes 4).
                bool IsDates = (bool)UserState[15];

                if (!IsDates)
                {
                    PriceTimeTitle.Text = Resources.lorvonor.UserDefault_PriceTimeTitle + "<br/>(" + Resources.lorvonor.UserDefault_PriceTimeInfo0 + ")";
                    PriceTimeTab1.Text = Resources.lorvonor.UserDefault_PriceTimeTab1 + ", " + Resources.lorvonor.UserDefault_PriceTimeTab1_0;
                    PriceTimeTab2v.Text = TimeTotal.ToString("#0.00") + " " + Resources.lorvonor.Tarif_Hours;
                }
                else
                {
                    PriceTimeTitle.Text = Resources.lorvonor.UserDefault_PriceTimeTitle + "<br/>(" + Resources.lorvonor.UserDefault_PriceTimeInfo1 + ")";
                    PriceTimeTab1.Text = Resources.lorvonor.UserDefault_PriceTimeTab1 + ", " + Resources.lorvonor.UserDefault_PriceTimeTab1_1;
                    PriceTimeTab2v.Text = TimeTotal.ToString("#0") + " " + Resources.lorvonor.Tarif_Days;
                }

                PriceTimeTab1v.Text = TariffCostTime.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

                double TimeCost = (double)UserState[18];
                PriceTimeTab3v.Text = TimeCost.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

                tblrowPriceTime.Visible = true;
                tblrowPriceTimev.Visible = true;
            }
            else
            {
                tblrowPriceTime.Visible = false;
                tblrowPriceTimev.Visible = false;
            }

            TarifTotalTitle.Text = Resources.lorvonor.UserDefault_TarifTotalTitle;
            TarifTotalTab1.Text = Resources.lorvonor.UserDefault_TarifTotalTitleTab1;
            TarifTotalTab2.Text = Resources.lorvonor.UserDefault_TarifTotalTitleTab2;
            // This repeats the megabyte conversion from the traffic block, because that block runs
            // only when the tariff has included traffic.
            Double TrafUsed1 = (double)UserState[30];   // получить количество потраченного траффика
            TrafUsed1 /= 1048576;
            TarifTotalTab1v.Text = TrafUsed1.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
            // The total is traffic cost [17] plus time cost [18]. Both are added even when the
            // traffic or time section above is hidden.
            Double TCost = (double)UserState[17] + (double)UserState[18];
            TarifTotalTab2v.Text = TCost.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

            TarifCashTitle.Text = Resources.lorvonor.UserDefault_TarifCashTitle;
            Double Cash = (double)UserState[8];
            TarifCash.Text = Cash.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;
            

            // проверяем возможность отрицательного баланса для пользователей с предоплатой
            Double tarifCreditLimit = (double)UserBill[8];
            // A credit limit row appears only when UserBill[8] is positive.
            if (tarifCreditLimit > 0)
            {
                tblrowCreditLimit.Visible = true;
                TarifCreditTitle.Text = Resources.lorvonor.UserDefault_TarifCreditTitle;
                TarifCredit.Text = tarifCreditLimit.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;
            }
            else
            {
                tblrowCreditLimit.Visible = false;
            }

            TarifBalanceTitle.Text = Resources.lorvonor.UserDefault_TarifBalanceTitle;
            Double Balance = (double)UserState[19];
            // Only a negative balance turns red; zero and positive balances are green.
            if (Balance < 0)
                TarifBalance.ForeColor = System.Drawing.Color.Red;
            else
                TarifBalance.ForeColor = System.Drawing.Color.Green;
            TarifBalance.Text = Balance.ToString(Resources.lorvonor.CurFormatString) + " " + CurName;

            //-----------------------------------------------------------
            UserIdTitle.Text = Resources.lorvonor.UserDefault_UserIDTitle;
            // The display name comes from the identity, while the logon name row below uses the
            // service attribute and is hidden when that is empty.
            UserIdDisplayName.Text = TIIdentity.Current.LoginName;
            String logonName = (string)UserAttrs[0];
            if (logonName != "")
            {
                UserIdLoginTitle.Text = Resources.lorvonor.UserDefault_UserNameTitle;
                UserIDLogonName.Text = logonName;
                tblrowLogonName.Visible = true;
            }
            else
            {
                tblrowLogonName.Visible = false;
            }

            String uLoginIP = (string)UserAttrs[1];
            if (uLoginIP != "0.0.0.0")
            {
                UserIDLogonIPTitle.Text = Resources.lorvonor.UserDefault_UserIDLogonIPTitle;
                String uLoginIPs = uLoginIP;
                String uLoginIP2 = (string)UserAttrs[2];
                if (uLoginIP2 != "0.0.0.0")
                {
                    uLoginIPs = uLoginIPs + " - " + uLoginIP2;
                }
                UserIDLogonIP.Text = uLoginIPs;
                tblrowLogonIP.Visible = true;
            }
            else
            {
                tblrowLogonIP.Visible = false;
            }

            String uMAC = (string)UserAttrs[3];
            // An all-zero twelve-character MAC string hides the MAC row.
            if (uMAC != "000000000000")
            {
                UserIDMACTitle.Text = Resources.lorvonor.UserDefault_UserIDMACTitle;
                UserIDMAC.Text = uMAC;
                tblrowMAC.Visible = true;
            }
            else
            {
                tblrowMAC.Visible = false;
            }

            UserIDEMailTitle.Text = Resources.lorvonor.UserDefault_UserIDEMailTitle;
            UserIDEMail.Text = (string)UserAttrs[4];
            //проверяем дополнительные E-mail адреса
            Object[] UserEMails = (Object[])UserAttrs[5];
            // UserAttrs[5] may be null, and then only the primary e-mail is shown. Otherwise each
            // extra address is appended after a "<br/>" line break.
            if (UserEMails != null)
            {
                foreach (Object mail in UserEMails)
                {
                    UserIDEMail.Text = UserIDEMail.Text + "<br/>" + mail.ToString();
                }
            }


            UserIDStateTitle.Text = Resources.lorvonor.UserDefault_UserIDStateTitle;
            UserIDState.Text = PubFunc.UserStateAsStr((int)UserState[10]);
            // A positive value at UserState[11] appends the block reason text to the state, as in
            // "state - reason"; zero or less leaves the state alone.
            int UserBlRes = (int)UserState[11];
            if (UserBlRes > 0)
            {
                UserIDState.Text = UserIDState.Text + " - " + PubFunc.BlockReasonAsStr(UserBlRes);
            }
            //-----------------------------------------------------------
            UserAccessTitle.Text = Resources.lorvonor.UserDefault_UserAccessTitle;
            UserAccessTypeTitle.Text = Resources.lorvonor.UserDefault_UserAccessTypeTitle;
            UserAccessType.Text = PubFunc.UserAccessTypeAsStr((int)UserState[3]);
            UserAccessDateLimTitle.Text = Resources.lorvonor.UserDefault_UserAccessDateLimTitle;
            DateTime udDateLim = (DateTime)UserAttrs[6];
            // The OLE Automation zero date counts as "no date limit" and hides the row; any other
            // value is shown as a short date.
            if (udDateLim != DateTime.FromOADate(0))
            {
                UserAccessDateLim.Text = udDateLim.ToString("d");
                tblrowDateLim.Visible = true;
            }
            else
            {
                tblrowDateLim.Visible = false;
            }


            UserAccessSrvTitle.Text = Resources.lorvonor.UserDefault_UserAccessSrvTitle;
            // The label is reset first because each bit appends to it, and the empty check decides
            // whether a "<br/>" separator is needed.
            UserAccessSrv .Text = "";
            int uServMask = (int)UserAttrs[8];
            // Each set bit of UserAttrs[8] adds one service caption, and captions are separated by
            // "<br/>". Mask 5 gives the bit 1 and bit 4 captions; mask 6 gives the bit 2 and bit 4
            // captions.
            if ((uServMask & 1) > 0)
                UserAccessSrv.Text = Resources.lorvonor.UserDefault_ServiseMskBit1;
            if ((uServMask & 2) > 0)
            {
                if (UserAccessSrv.Text != "")
                    UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";

                UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit2;
            }
            if ((uServMask & 4) > 0)
            {
                if (UserAccessSrv.Text != "")
                    UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";

                UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit4;
                if ((uServMask & 8) > 0)
                {
                    if (UserAccessSrv.Text != "")
                    UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";

                    UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit8;
                }
            }

            UserBandInTitle.Text = Resources.lorvonor.UserDefault_UserInBandwidth;
            // Inbound bandwidth is shown in kbit/s only when it is positive, and zero or less
            // hides the row. Outbound below follows the same rule.
            int uBandInBW = (int)UserAttrs[9];
            if (uBandInBW > 0)
            {
                UserBandInVal.Text = uBandInBW.ToString() + " " + Resources.lorvonor.kbit_sec;
                tblrowBandIn.Visible = true;
            }
            else
            {
                tblrowBandIn.Visible = false;
            }

            UserBandOutTitle.Text = Resources.lorvonor.UserDefault_UserOutBandwidth;
            int uBandOutBW = (int)UserAttrs[10];
            if (uBandOutBW > 0)
            {
                UserBandOutVal.Text = uBandOutBW.ToString() + " " + Resources.lorvonor.kbit_sec;
                tblrowBandOut.Visible = true;
            }
            else
            {
                tblrowBandOut.Visible = false;
            }
        }
        else
        {
            // Messages are checked in order: not authenticated, then no admin level, then anything
            // else, such as a missing service or a non-TI user.
            if (!TIIdentity.Current.IsAuthenticated)
            {  //пользователь не авторизован
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
            }
            else if (TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.None)
            {  //пользователь не имеет прав на просмотр 
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;
            }
            else
            {  //нет связи с биллингом или пользователь не TI
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIUser1 + " " + TIIdentity.Current.LoginName + " " + Resources.lorvonor.NoInfo_NotTIUser2;
            }
            // The label is shown after its text is chosen, replacing the hidden account tables.
            lblNoInfo.Visible = true;
        }

    }
}
