/*
 * Renders an administrator's view of one user's tariff, charges, balance, identity and access
 * settings, taken from the service object of the current identity. Page_Load checks that a service
 * and an admin level exist, fills the group and user drop-downs on first load, and picks the user
 * either from the session value "ClientGUID" or from the user drop-down. BindUserInfo then reads
 * three result arrays by position and sets labels, showing or hiding table rows by whether each
 * value is set. Changing the group rebuilds the user list, and the choose button saves the picked
 * user in the session so later requests show the same user.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TrafInsp;
using LorvoNor;
using System.Xml;

public partial class Admin_Users : System.Web.UI.Page
{
    /// <summary>
    /// Taken from the current identity when the page object is created; it may be null, which
    /// Page_Load checks before any list or user data is read.
    /// </summary>
    private ITrafInspAdmin Serv = TIIdentity.Current.TIService();
    /// <summary>
    /// Not kept between requests: Page_Load or btnChoose_Click sets it on every request before
    /// BindUserInfo reads it.
    /// </summary>
    private string UserID;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_AdminUsers
                                                        + " - \"" + TIIdentity.Current.LoginName + "\"";

        string clientGUID;
        // Data is shown only when a service exists and the identity has some admin level;
        // otherwise the else branch picks a message from the authentication and user state.
        if ((Serv != null) && (TIIdentity.Current.AdminLevel != TIIdentity.AdminLevels.None))
        {
            lblNoInfo.Visible = false;
            ChAbonTitle.Text = Resources.lorvonor.Form_AbonChooseTitle;
            UserGroupTitle.Text = Resources.lorvonor.UserDefault_TarifGroupe;
            FChAbonTitle.Text = Resources.lorvonor.Form_ChAbonTitle;
            btnChoose.Text = Resources.lorvonor.Form_btnSelectTitle;
            valFChAbon.ErrorMessage = "<br/>" + Resources.lorvonor.Form_ChAbonError;

            // A user chosen earlier through btnChoose_Click comes back from the session and takes
            // precedence over the drop-down selection on every request.
            clientGUID = (string)Session["ClientGUID"];
            if (!Page.IsPostBack)
            {
                // On the first request the group list is built before its selected value is read
                // or set.
                if (ddlUserGroup.Items.Capacity == 0) FormUserGroupList();

                string uGroupGUID;
                if (clientGUID != null)
                {
                    uGroupGUID = (string)Serv.APIGetAttr(APIObjectType.APIObject_User, clientGUID, "User_Group");
                    // The zero GUID is turned into the empty value, which is the value of the
                    // out-of-group item added in FormUserGroupList, so that the selection matches
                    // an item and FormUserList takes its out-of-group branch.
                    if (uGroupGUID == "{00000000-0000-0000-0000-000000000000}") uGroupGUID = "";
                    ddlUserGroup.SelectedValue = uGroupGUID;
                    // The user list must be built for the group before the user can be selected in
                    // it.
                    FormUserList(uGroupGUID);
                    ddlFChAbon.SelectedValue = clientGUID;
                    UserID = clientGUID;
                }
                else
                {
                    FormUserList(ddlUserGroup.SelectedValue);
                    UserID = ddlFChAbon.SelectedValue;
                }
            }
            else
            {
                // On postback the drop-downs keep their items from view state, so only the user is
                // resolved here; the session value wins over the drop-down.
                if (clientGUID != null) UserID = clientGUID;
                else UserID = ddlFChAbon.SelectedValue;
            }
            // With no user in the list and none in the session, the info panel is left unbound.
            if ((UserID != "") && (UserID != null)) BindUserInfo();
        }
        else
        {
            // Without data, the message explains why: not logged in, a plain user without admin
            // rights, or no data at all.
            if (!TIIdentity.Current.IsAuthenticated)
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
            else
                if (TIIdentity.Current.IsTIUser())
                    lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIAdmin1 + " " +
                                     TIIdentity.Current.LoginName + " " +
                                     Resources.lorvonor.NoInfo_NotTIAdmin2;
                else lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;
            lblNoInfo.Visible = true;
        } // End if Serv <> null
    }

    private void FormUserGroupList()
    {
        // Cleared first so that calling it again does not add the groups twice.
        ddlUserGroup.Items.Clear();
        // The service returns XML; each UserGroupItem element gives a display name and a GUID,
        // which become the text and value of a list item.
        string gList = (string)Serv.APIGetListXML(APIListType.APIList_UserGroup, null, null, 0);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(gList);
        XmlNodeList groups = doc.GetElementsByTagName("UserGroupItem");
        for (int i = 0; i < groups.Count; i++)
        {
            string gGUID = groups.Item(i).Attributes.GetNamedItem("GUID").Value;
            string gDispName = groups.Item(i).Attributes.GetNamedItem("DisplayName").Value;
            ddlUserGroup.Items.Add(new ListItem(gDispName, gGUID));
        }
        // Added last, with an empty value that FormUserList reads as a request for users without a
        // group.
        ddlUserGroup.Items.Add(new ListItem(Resources.lorvonor.Admin_OutOfGroup, ""));
    }

    private void FormUserList(string GrGUID)
    {
        // Rebuilt from scratch on each call, so the old group's users never remain in the list.
        ddlFChAbon.Items.Clear();
        // Each element of the result is itself an array: index 0 is the caption, index 1 the user
        // GUID, and index 2 the user's group GUID. A null result leaves the list empty.
        object[] objArr = (object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, GrGUID);
        if (objArr != null)
        {
            // GetUpperBound(0) + 1 equals the array length for this zero-based array, so every
            // element is visited.
            for (int i = 0; i < objArr.GetUpperBound(0) + 1; i++)
            {
                object[] itemArr = ((object[])objArr[i]);
                string itemGUID = (string)itemArr[1];
                string itemCaption = (string)itemArr[0];
                // For the empty group value, only users whose group GUID is null are listed; for a
                // real group GUID every returned user is listed.
                if (GrGUID == "")        // Out of group
                {
                    string itemGroupGUID = (string)itemArr[2];
                    if (itemGroupGUID == null)
                        ddlFChAbon.Items.Add(new ListItem(itemCaption, itemGUID));
                }
                else
                    ddlFChAbon.Items.Add(new ListItem(itemCaption, itemGUID));
            } // End For
        }
    }
    /// <summary>
    /// Reads three arrays by fixed index: user state, the named attributes in the order requested
    /// (so uAttr[0] is User_LogonName and uAttr[15] is User_DisplayName), and the billing
    /// properties. Each section sets its labels and hides its table row when the value counts as
    /// unset.
    /// </summary>
    private void BindUserInfo()
    {
        object[] tState = (object[])Serv.APIGetUserState(UserID);
        object[] uAttr = (object[])Serv.APIGetAttr(APIObjectType.APIObject_User, UserID, new string[] {"User_LogonName", "User_IPAddr", "User_IPAddr2", 
                                                                                      "User_MAC","User_EMail", "User_EMailArr", "User_Date2",
                                                                                      "User_AccessTime", "User_ServiceMask",
                                                                                      "User_InBandwidth", "User_OutBandwidth", "User_Admin", 
                                                                                      "User_MessPopup", "User_MessPopupSend", "User_GroupName",
                                                                                      "User_DisplayName"});
        object[] billProp = (object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, UserID);

        double trafIncLeft, cash, trafTotal, timeCost, trafCost, totalCost, balance;
        bool isDays;
        // The currency text from the state array is appended to every money value below.
        string uCurr = (string)tState[28];

        TarifTitle.Text = Resources.lorvonor.UserDefault_TarifTitle;

        string gr = (string)uAttr[14];
        // An empty group name hides the group row.
        if (gr != "")
        {
            TarifGroup.Text = Resources.lorvonor.UserDefault_TarifGroupe;
            UserGroupName.Text = HttpUtility.HtmlEncode(gr);
            tblrowGroupName.Visible = true;
        }
        else tblrowGroupName.Visible = false;

        
        double bcost = (double)billProp[5];

        // A cost of zero or less hides the bill type and traffic cost rows, and the
        // included-traffic rows stay in whatever visibility they had.
        if (bcost > 0)
        {
            TarifBillType.Text = Resources.lorvonor.UserDefault_TarifBillType;
            TarifTypeInfo.Text = LorvoNor.PubFunc.BillTypeAsStr((int)(billProp[4]));
            tblrowBillType.Visible = true;

            double inTraf = (double)(billProp[6]);
            // Included traffic is shown only when it is above zero.
            if (inTraf > 0)
            {
                double usTotTraf = (double)(tState[30]);
                // Dividing by 1048576 turns the value into megabytes, the unit of inTraf; for
                // example 5242880 becomes 5.
                usTotTraf = usTotTraf / 1048576;

                TarifIncTrafTitle.Text = Resources.lorvonor.UserDefault_TarExTitle;
                TrafIncTabl1.Text = Resources.lorvonor.UserDefault_TrafIncTab1;
                TrafIncTabl2.Text = Resources.lorvonor.UserDefault_TrafIncTab2;
                TrafIncTabl3.Text = Resources.lorvonor.UserDefault_TrafIncTab3;
                TrafIncTab1v.Text = inTraf.ToString(Resources.lorvonor.MbFormatString) +
                                    " " + Resources.lorvonor.Tarif_Mb;

                // Used traffic is capped at the included amount, so the remainder never goes below
                // zero. With 100 included and 40 used the rows show 40 and 60; with 130 used they
                // show 100 and 0.
                if (usTotTraf <= inTraf)
                {
                    TrafIncTab2v.Text = usTotTraf.ToString(Resources.lorvonor.MbFormatString) +
                                        " " + Resources.lorvonor.Tarif_Mb;
                    trafIncLeft = inTraf - usTotTraf;
                    TrafIncTab3v.Text = trafIncLeft.ToString(Resources.lorvonor.MbFormatString) +
                                        " " + Resources.lorvonor.Tarif_Mb;
                }
                else
                {
                    TrafIncTab2v.Text = inTraf.ToString(Resources.lorvonor.MbFormatString) +
                                        " " + Resources.lorvonor.Tarif_Mb;
                    trafIncLeft = 0;
                    TrafIncTab3v.Text = trafIncLeft.ToString(Resources.lorvonor.MbFormatString) +
                                        " " + Resources.lorvonor.Tarif_Mb;
                }
                tblrowTrafExcl.Visible = true;
                tblrowTrafExclv.Visible = true;
            } // End if inTraf > 0
            else
            {
                tblrowTrafExcl.Visible = false;
                tblrowTrafExclv.Visible = false;
            }

            TrafCostTitle.Text = Resources.lorvonor.UserDefault_TrafCostTitle;
            TrafCostTab1.Text = Resources.lorvonor.UserDefault_TrafCostTab1 + " " +
                                                        Resources.lorvonor.Tarif_Mb;
            TrafCostTab2.Text = Resources.lorvonor.UserDefault_TrafCostTab2;
            TrafCostTab3.Text = Resources.lorvonor.UserDefault_TrafCostTab3;
            TrafCostTab1v.Text = bcost.ToString(Resources.lorvonor.CurFormatString) + " " +
                                  uCurr;
            // Unlike tState[30], this value is shown without conversion.
            trafTotal = (double)tState[16];      // Uses MB
            TrafCostTab2v.Text = trafTotal.ToString(Resources.lorvonor.MbFormatString) +
                                 " " + Resources.lorvonor.Tarif_Mb;
            trafCost = (double)tState[17];
            TrafCostTab3v.Text = trafCost.ToString(Resources.lorvonor.CurFormatString) + " " +
                                 uCurr;
            tblrowTrafCost.Visible = true;
            tblrowTrafCostv.Visible = true;
        }
        else
        {
            tblrowBillType.Visible = false;
            tblrowTrafCost.Visible = false;
            tblrowTrafCostv.Visible = false;
        }
        // A time price of zero or less hides both time rows.
        double dcost = (double)billProp[7];
        if (dcost > 0)
        {
            PriceTimeTab2.Text = Resources.lorvonor.UserDefault_PriceTimeTab2;
            PriceTimeTab3.Text = Resources.lorvonor.UserDefault_PriceTimeTab3;

            double uTotTime = (double)tState[14];
            isDays = (bool)tState[15];
            // The flag from the state array picks hours or days, which changes the title note, the
            // unit text and the number format.
            if (!isDays)    // Hours
            {
                PriceTimeTitle.Text = Resources.lorvonor.UserDefault_PriceTimeTitle + 
                                      "<br/>(" + Resources.lorvonor.UserDefault_PriceTimeInfo0 + ")";
                PriceTimeTab1.Text = Resources.lorvonor.UserDefault_PriceTimeTab1 + ", " +
                                     Resources.lorvonor.UserDefault_PriceTimeTab1_0;
                // Hours keep two decimals, so 2.5 shows as 2.50.
                PriceTimeTab2v.Text = uTotTime.ToString("#0.00") + 
                                      " " + Resources.lorvonor.Tarif_Hours;
            }
            else            // Days
            {
                PriceTimeTitle.Text = Resources.lorvonor.UserDefault_PriceTimeTitle +
                                      "<br/>(" + Resources.lorvonor.UserDefault_PriceTimeInfo1 + ")";
                PriceTimeTab1.Text = Resources.lorvonor.UserDefault_PriceTimeTab1 + ", " +
                                     Resources.lorvonor.UserDefault_PriceTimeTab1_1;
                // Days have no decimals, so 2.4 shows as 2.
                PriceTimeTab2v.Text = uTotTime.ToString("#0") + 
                                      " " + Resources.lorvonor.Tarif_Days;
            }
            PriceTimeTab1v.Text = dcost.ToString(Resources.lorvonor.CurFormatString) +
                                  " " + uCurr;
            timeCost = (double)tState[18];
            PriceTimeTab3v.Text = timeCost.ToString(Resources.lorvonor.CurFormatString) +
                                  " " + uCurr;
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
        // Converted to megabytes in the same way as in the included-traffic section.
        double usTotTrafTT = (double)tState[30];
        usTotTrafTT = usTotTrafTT / 1048576;
        TarifTotalTab1v.Text = usTotTrafTT.ToString(Resources.lorvonor.MbFormatString) +
                               " " + Resources.lorvonor.Tarif_Mb;
        // The total adds the traffic cost and the time cost from the state array, even when their
        // own sections are hidden because the price is zero.
        totalCost = (double)tState[17] + (double)tState[18]; 
        TarifTotalTab2v.Text = totalCost.ToString(Resources.lorvonor.CurFormatString) + " " +
                               uCurr;

        TarifCashTitle.Text = Resources.lorvonor.UserDefault_TarifCashTitle;
        cash = (double)tState[8];
        TarifCash.Text = cash.ToString(Resources.lorvonor.CurFormatString) + " " + 
                         uCurr;

        double uCredLim = (double)billProp[8];
        if (uCredLim > 0)
        {
            tblrowCreditLimit.Visible = true;
            TarifCreditTitle.Text = Resources.lorvonor.UserDefault_TarifCreditTitle;
            TarifCredit.Text = uCredLim.ToString(Resources.lorvonor.CurFormatString) + " " +
                               uCurr;
        }
        else tblrowCreditLimit.Visible = false;

        TarifBalanceTitle.Text = Resources.lorvonor.UserDefault_TarifBalanceTitle;
        balance = (double)tState[19];
        // Only a negative balance is red; zero and positive balances are green.
        if (balance < 0) TarifBalance.ForeColor = System.Drawing.Color.Red;
        else TarifBalance.ForeColor = System.Drawing.Color.Green;
        TarifBalance.Text = balance.ToString(Resources.lorvonor.CurFormatString) + " " + 
                            uCurr;

        UserIdTitle.Text = Resources.lorvonor.UserDefault_UserIDTitle;
        UserIdDisplayName.Text = HttpUtility.HtmlEncode((string)uAttr[15]);
        string ul = (string)uAttr[0];
        if (ul != "")
        {
            UserIdLoginTitle.Text = Resources.lorvonor.UserDefault_UserNameTitle;
            UserIDLogonName.Text = HttpUtility.HtmlEncode(ul);
            tblrowLogonName.Visible = true;
        }
        else tblrowLogonName.Visible = false;
        string uIP = (string)uAttr[1];
        if (uIP != "0.0.0.0")
        {
            UserIDLogonIPTitle.Text = Resources.lorvonor.UserDefault_UserIDLogonIPTitle;
            string s = uIP;
            string uIP2 = (string)uAttr[2];
            if (uIP2 != "0.0.0.0")  s = s + " - " + uIP2;
            UserIDLogonIP.Text = HttpUtility.HtmlEncode(s);
            tblrowLogonIP.Visible = true;
        }
        else tblrowLogonIP.Visible = false;
        string uMAC = (string)uAttr[3];
        // A MAC of twelve zero digits counts as unset and hides the row.
        if (uMAC != "000000000000")
        {
            UserIDMACTitle.Text = Resources.lorvonor.UserDefault_UserIDMACTitle;
            UserIDMAC.Text = HttpUtility.HtmlEncode(uMAC);
            tblrowMAC.Visible = true;
        }
        else tblrowMAC.Visible = false;

        UserIDEMailTitle.Text = Resources.lorvonor.UserDefault_UserIDEMailTitle;
        UserIDEMail.Text = HttpUtility.HtmlEncode((string)uAttr[4]);
        // Each further address is HTML-encoded and put on its own line under the primary one; a
        // null array adds nothing.
        object[] emArr = (object[])uAttr[5];
        if (emArr != null)
        {
            foreach (object el in emArr)
            {
                UserIDEMail.Text = UserIDEMail.Text + "<br/>" + HttpUtility.HtmlEncode(el.ToString());
            }
        }

		UserIDStateTitle.Text = Resources.lorvonor.UserDefault_UserIDStateTitle;
        UserIDState.Text = LorvoNor.PubFunc.UserStateAsStr((int)tState[10]);
        int reason = (int)(tState[11]);
        // A positive block reason is appended to the state text; zero or less adds nothing.
        if (reason > 0) UserIDState.Text = UserIDState.Text + " - " +
                                           LorvoNor.PubFunc.BlockReasonAsStr(reason);

        UserAccessTitle.Text = Resources.lorvonor.UserDefault_UserAccessTitle;

        UserAccessTypeTitle.Text = Resources.lorvonor.UserDefault_UserAccessTypeTitle;
        UserAccessType.Text = LorvoNor.PubFunc.UserAccessTypeAsStr((int)tState[3]);

        UserAccessDateLimTitle.Text = Resources.lorvonor.UserDefault_UserAccessDateLimTitle;
        DateTime dt = (DateTime)uAttr[6];
        // The OLE Automation date of zero counts as no limit and hides the row.
        if (dt != DateTime.FromOADate(0.0))
        {
            UserAccessDateLim.Text = dt.ToString("d");
            tblrowDateLim.Visible = true;
        }
        else tblrowDateLim.Visible = false;

        UserAccessSrvTitle.Text = Resources.lorvonor.UserDefault_UserAccessSrvTitle;
        UserAccessSrv.Text = "";
        // Each set bit adds its text on a new line. The bit 8 text is checked only inside the bit
        // 4 branch, so it appears only when bit 4 is also set: a mask of 13 shows three lines, a
        // mask of 9 shows only the bit 1 text.
        int se = (int)uAttr[8];
        if ((se & 1) > 0) UserAccessSrv.Text = Resources.lorvonor.UserDefault_ServiseMskBit1;
        if ((se & 2) > 0)
        {
            if (UserAccessSrv.Text != "") UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";
            UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit2;
        }
        if ((se & 4) > 0)
        {
            if (UserAccessSrv.Text != "") UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";
            UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit4;
            if ((se & 8) > 0)
            {
                if (UserAccessSrv.Text != "") UserAccessSrv.Text = UserAccessSrv.Text + "<br/>";
                UserAccessSrv.Text = UserAccessSrv.Text + Resources.lorvonor.UserDefault_ServiseMskBit8;
            }
        }
        UserBandInTitle.Text = Resources.lorvonor.UserDefault_UserInBandwidth;
        int uInBand = (int)uAttr[9];
        // A bandwidth of zero or less hides its row; the same rule holds for outgoing bandwidth
        // below.
        if (uInBand > 0)
        {
            UserBandInVal.Text = uInBand.ToString() + " " + Resources.lorvonor.kbit_sec;
            tblrowBandIn.Visible = true;
        }
        else tblrowBandIn.Visible = false;
        UserBandOutTitle.Text = Resources.lorvonor.UserDefault_UserOutBandwidth;
        int uOutband = (int)uAttr[10];
        if (uOutband > 0)
        {
            UserBandOutVal.Text = uOutband.ToString() + " " + Resources.lorvonor.kbit_sec;
            tblrowBandOut.Visible = true;
        }
        else tblrowBandOut.Visible = false;
    }
    /// <summary>
    /// Only rebuilds the user list for the new group; the shown user info is not rebound here.
    /// </summary>
    protected void ddlUserGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        FormUserList(ddlUserGroup.SelectedValue);
    }
    /// <summary>
    /// Page_Load has already run and bound the user from the session or the old selection; this
    /// handler then binds again for the newly chosen user, and only when validation passes.
    /// </summary>
    protected void btnChoose_Click(object sender, EventArgs e)
    {
        string userGUID = ddlFChAbon.SelectedValue;
        if (Page.IsValid)
        {
            // Stored in the session so that later postbacks in Page_Load keep showing this user.
            Session["ClientGUID"] = userGUID;
            UserID = userGUID;
            BindUserInfo();
        }
    }
}
