/*
 * Lets an administrator pick a user by group, view that user's cash, balance and status, and add
 * an amount to the cash. Page_Load fills the group and user dropdowns on first load, takes the
 * current user from Session["ClientGUID"] or the user dropdown, and calls BindUserInfo to show
 * that user's state from the service. btnChoose_Click stores the picked user in the session.
 * btnAddCash_Click adds the typed amount to the cash it reads from the service, writes the sum
 * back, and redirects here with the amount and currency in the query string, which the next first
 * load shows as a result line.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using TrafInsp;
using System.Net.NetworkInformation;
using System.Xml;
using Resources;
using System.Net.Mail;
using System.Drawing;

public partial class Admin_Add_cash : System.Web.UI.Page
{
    /// <summary>
    /// A new page object serves each request, so this is set again on every request by Page_Load or
    /// btnChoose_Click before BindUserInfo reads it.
    /// </summary>
    private string UserID;

    /// <summary>
    /// Taken from the current identity when the page object is built. Page_Load checks it for null
    /// before showing the form, and the other methods call it without a check.
    /// </summary>
    private ITrafInspAdmin Serv = TIIdentity.Current.TIService();

    protected void Page_Load(object sender, EventArgs e)
    {
        Master.Page.Title = TIIdentity.Current.TIServerName + " - " + lorvonor.MasterMenu_AdminAddCash
                            + " - \"" + TIIdentity.Current.LoginName + "\"";
        {
            // The form is shown only when there is a service and an admin level other than None;
            // otherwise the else branch picks a message from the login state.
            if ((Serv != null) && (TIIdentity.Current.AdminLevel != TIIdentity.AdminLevels.None))
            {
                lblNoInfo.Visible = false;

                UserGroupTitle.Text = lorvonor.UserDefault_TarifGroupe;
                FChAbonTitle.Text = lorvonor.Form_ChAbonTitle;

                tblrowAddResult.Visible = false;

                ChAbonTitle.Text = lorvonor.Form_AbonChooseTitle;
                UserGroupTitle.Text = lorvonor.UserDefault_TarifGroupe;
                FChAbonTitle.Text = lorvonor.Form_ChAbonTitle;
                btnChoose.Text = lorvonor.Form_btnSelectTitle;
                valFChAbon.ErrorMessage = "<br/>" + lorvonor.Form_ChAbonError;

                // Once btnChoose_Click sets this, it outranks the dropdown selection on later
                // requests, including the redirect after adding cash.
                string ClientGUID = (string)Session["ClientGUID"];

                if (!this.Page.IsPostBack)
                {
                    if (ddlUserGroup.Items.Capacity == 0)
                        this.FormUserGroupList();
                    if (ClientGUID != null)
                    {
                        string UserGroupGUID = (string)Serv.APIGetAttr(APIObjectType.APIObject_User, ClientGUID, "User_Group");
                        // A group value equal to this constant becomes "", the value of the
                        // out-of-group item that FormUserGroupList adds last, so that item gets
                        // selected.
                        if (UserGroupGUID == "{00000000-0000-0000-0000-000000000000}")
                            UserGroupGUID = "";
                        ddlUserGroup.SelectedValue = UserGroupGUID;
                        // The user list has to be filled for this group first; otherwise the
                        // client GUID would not be among the items when it is selected.
                        this.FormUserList(UserGroupGUID);
                        ddlFChAbon.SelectedValue = ClientGUID;
                        UserID = ClientGUID;
                    }
                    else
                    {
                        // With no session user, the list follows the group dropdown's default
                        // selection, and UserID becomes the first listed user, or "" when the list
                        // is empty.
                        this.FormUserList(ddlUserGroup.SelectedValue);
                        UserID = ddlFChAbon.SelectedValue;
                    }
                    
                    string CashAdded = Request.QueryString["CashAdded"];
                    string CurrAdded = Request.QueryString["CurrAdded"];
                    // These values come from the redirect in btnAddCash_Click. Only CashAdded is
                    // checked, so a missing CurrAdded adds nothing to the text. Both values are
                    // HTML-encoded before they go into the label.
                    if (CashAdded != null)
                    {
                        AddResult.Text = lorvonor.Form_AddCashAddedInfo + " " + HttpUtility.HtmlEncode(CashAdded) + " " + HttpUtility.HtmlEncode(CurrAdded) + ".";
                        tblrowAddResult.Visible = true;
                    }

                }
                else
                {
                    // On postback the dropdowns keep their items through view state, so only
                    // UserID has to be restored.
                    if (ClientGUID != null)
                        UserID = ClientGUID;
                    else
                        UserID = ddlFChAbon.SelectedValue;
                }
                if (UserID != "" && UserID != null)
                    this.BindUserInfo();

                ClientTitle.Text = lorvonor.AdminAddCash_ClientTitle;
                DisplayNameTitle.Text = lorvonor.AdminAddCash_DisplayNameTitle;

                TarifGroup.Text = lorvonor.UserDefault_TarifGroupe;
                UserStatusTitle.Text = lorvonor.Admin_UserStatus;
                TarifCashTitle.Text = lorvonor.UserDefault_TarifCashTitle;
                TarifBalanceTitle.Text = lorvonor.UserDefault_TarifBalanceTitle;
                btnAddCash.Text = lorvonor.Form_btnAddCashTitle;
                InfoComText.Text = lorvonor.AdminAddCash_InfoComText;
                CharRem.Text = lorvonor.AdminAddCash_CharRem;
                NoteTitle.Text = lorvonor.Form_NoteTitle;
                AddCashPageCom.Text = lorvonor.AdminAddCash_PageComment;
                valCashToAdd1.ErrorMessage = lorvonor.Form_AddCashError;
                valCashToAdd2.ErrorMessage = lorvonor.Form_AddCashError;
                valCashToAdd3.ErrorMessage = lorvonor.Form_AddCashError;
            }
            else
            {
                if (!TIIdentity.Current.IsAuthenticated)
                {
                    lblNoInfo.Text = lorvonor.NoInfo_NeedAuth;
                }
                else
                {
                    if (TIIdentity.Current.IsTIUser())
                    {
                        lblNoInfo.Text = lorvonor.NoInfo_NotTIAdmin1 + " " + TIIdentity.Current.LoginName + " " + lorvonor.NoInfo_NotTIAdmin2;
                    }
                    else
                    {
                        lblNoInfo.Text = lorvonor.NoInfo_NoData;
                    }
                }
                lblNoInfo.Visible = true;
            }
        }
    }

    /// <summary>
    /// Each UserGroupItem element gives one item, with its DisplayName attribute as the text and
    /// its GUID attribute as the value. The item with value "" goes last and matches the empty
    /// group value that FormUserList treats as "no group".
    /// </summary>
    private void FormUserGroupList()
    {
        ddlUserGroup.Items.Clear();
        string UserGroupListXML = (string)Serv.APIGetListXML(APIListType.APIList_UserGroup,
                                                             null,
                                                             null,
                                                             0);
        XmlDocument doc = new XmlDocument();

        doc.LoadXml(UserGroupListXML);
        XmlNodeList itemList = doc.GetElementsByTagName("UserGroupItem");
        for (int i = 0; i < itemList.Count; i++)
        {
            string value = itemList.Item(i).Attributes.GetNamedItem("GUID").Value;
            string text = itemList.Item(i).Attributes.GetNamedItem("DisplayName").Value;
            ddlUserGroup.Items.Add(new ListItem(text, value));
        }
        ddlUserGroup.Items.Add(new ListItem(Resources.lorvonor.Admin_OutOfGroup, ""));
    }

    private void FormUserList(string GrGUID)
    {
        ddlFChAbon.Items.Clear();
        // Each entry is an object array of name, GUID and group. With an empty group GUID, only
        // entries whose group is null are kept; for any other group, every returned entry is
        // added. A null result leaves the list empty.
        object[] UserList = (object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, GrGUID);
        if (UserList != null)
        {
            for (int i = 0; i < UserList.GetUpperBound(0) + 1; i++)
            {
                object[] obj = (object[])UserList[i];
                string value = (string)obj[1];
                string text = (string)obj[0];
                if (GrGUID == "")
                {
                    string grGUID_local = (string)obj[2];
                    if (grGUID_local == null)
                        ddlFChAbon.Items.Add(new ListItem(text, value));
                }
                else
                {
                    ddlFChAbon.Items.Add(new ListItem(text, value));
                }
            }
        }
    }

    private void BindUserInfo()
    {
        // The state array is read by position: 28 gives the currency, 11 the block reason, 8 the
        // cash, 19 the balance and 4 the state passed on to the button logic below.
        object[] obj = (object[])Serv.APIGetUserState(UserID);
        object[] query = (object[])Serv.APIGetAttr(APIObjectType.APIObject_User, UserID, new string[] { "User_DisplayName", "User_GroupName" });
        string Currency = (string)obj[28];
        DisplayName.Text = (string)query[0];
        UserGroupName.Text = (string)query[1];

        UserStatus.Text = LorvoNor.PubFunc.BlockReasonAsStr((int)obj[11]);

        double Cash = (double)obj[8];
        TarifCash.Text = Cash.ToString(Resources.lorvonor.CurFormatString) + " " + Currency;
        double Balans = (double)obj[19];
        // A negative balance shows red, and zero or more shows green; for example, -5.0 is red and
        // 0.0 is green.
        if (Balans < 0) TarifBalance.ForeColor = Color.Red; else TarifBalance.ForeColor = Color.Green;
        TarifBalance.Text = Balans.ToString(Resources.lorvonor.CurFormatString) + " " + Currency;
        InfoBtnText.Text = lorvonor.AdminAddCash_InfoBtnText + ", " + Currency;

        int UserState = (int)obj[4];
        // The button's Enabled state and tooltip are set on every bind, so switching from a
        // state-0 user to another user turns the button back on.
        if (UserState == 0)
        {
            btnAddCash.Enabled = false;
            btnAddCash.ToolTip = Resources.lorvonor.Form_AddCashUserStateError;
        }
        else
        {
            btnAddCash.Enabled = true;
            btnAddCash.ToolTip = "";
        }
    }

    /// <summary>
    /// Runs only when the validators pass. It uses the dropdown's current user rather than UserID
    /// and re-reads the cash from the service. For example, cash 100 plus an input of 25.5 writes
    /// 125.5 with the unchanged state, the admin login and the note. The redirect then makes the
    /// next request a first load, which shows the added amount.
    /// </summary>
    protected void btnAddCash_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            double NewCash = Double.Parse(txbFCashToAdd.Text);
            string GUID = ddlFChAbon.SelectedValue;
            object[] obj = (object[])Serv.APIGetUserState(GUID);
            string Currency = (string)obj[28];
            double NewCashBalans = (double)obj[8] + NewCash;
            int UserState = (int)obj[4];
            string AdminLogin = TrafInsp.TIIdentity.Current.LoginName;
            string Note = AdmNote.Value;
            Serv.APISetUserState(GUID, NewCashBalans, UserState, AdminLogin, Note);
            Response.Redirect("Add_cash.aspx?CashAdded=" + NewCash.ToString() + "&CurrAdded=" + Currency);
        }

    }
    /// <summary>
    /// Only the user list is refilled, so its first user becomes the selection. The shown user info
    /// changes after btnChoose or on the next postback.
    /// </summary>
    protected void ddlUserGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.FormUserList(ddlUserGroup.SelectedValue);
    }

    protected void btnChoose_Click(object sender, EventArgs e)
    {
        string UserGUID = ddlFChAbon.SelectedValue;
        if (this.Page.IsValid)
        {
            // Kept in the session so that later requests, including the redirect after adding
            // cash, keep this user selected.
            Session["ClientGUID"] = UserGUID;
            UserID = UserGUID;
            BindUserInfo();
        }
    }
}
