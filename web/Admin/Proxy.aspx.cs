using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Proxy : System.Web.UI.Page
{
    /// <summary>
    /// Obtained once per request. Page_Load treats a null value as no access.
    /// </summary>
    TrafInsp.ITrafInspAdmin Serv = TrafInsp.TIIdentity.Current.TIService();
    /// <summary>
    /// Recomputed on each request, from the session choice or the dropdown, before BindUserInfo and
    /// ShowRep read it.
    /// </summary>
    string UserID;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Master.Page.Title = TrafInsp.TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_AdminProxy + " - \"" + TrafInsp.TIIdentity.Current.LoginName + "\"";

        if (Serv != null && TrafInsp.TIIdentity.Current.AdminLevel != TrafInsp.TIIdentity.AdminLevels.None) // if administrator or admincash
        {
            lblNoInfo.Visible = false;

            //Values
            ClientTitle.Text = Resources.lorvonor.AdminAddCash_ClientTitle;
            DisplayNameTitle.Text = Resources.lorvonor.AdminAddCash_DisplayNameTitle;
            
            // Form
            ChAbonTitle.Text = Resources.lorvonor.Form_AbonChooseTitle;
            UserGroupTitle.Text = Resources.lorvonor.UserDefault_TarifGroupe;
            FChAbonTitle.Text = Resources.lorvonor.Form_ChAbonTitle;
            btnChoose.Text = Resources.lorvonor.Form_btnSelectTitle;
            valFChAbon.ErrorMessage = "<br/>" + Resources.lorvonor.Form_ChAbonError;
            
            // When present, this overrides the dropdown on both first load and postback.
            // btnChoose_Click sets it.
            string clGUID = (string)Session["ClientGUID"];
            
            if (!this.IsPostBack)
            {
                // Get userGroup list only if not filled before
                if (this.ddlUserGroup.Items.Capacity == 0)
                    FormUserGroupList();

                // if client GUID came from UserCard
                if (clGUID != null)
                {
                    // Set user group to that of chosen abonent
                    string gUGrGUID = (string)Serv.APIGetAttr(TrafInsp.APIObjectType.APIObject_User, clGUID, "User_Group");
                    // The all-zero GUID is mapped to "" to match the out-of-group entry appended
                    // by FormUserGroupList.
                    if (gUGrGUID == "{00000000-0000-0000-0000-000000000000}")
                        gUGrGUID = "";
                    ddlUserGroup.SelectedValue = gUGrGUID;

                    // Select chosen abonent in list (if it's there)
                    FormUserList(gUGrGUID);
                    // FormUserList must run first, because SelectedValue can only be set to a
                    // value already in the list.
                    this.ddlFChAbon.SelectedValue = clGUID;
                    
                    // Remember selected UserID
                    this.UserID = clGUID;
                }
                else
                {
                    // No abonent GUID given, just use one from list
                    FormUserList(this.ddlUserGroup.SelectedValue);
                    this.UserID = this.ddlFChAbon.SelectedValue;
                }

                // Look for Report URL params
                string sRepDate = Request.QueryString["RepDate"];
                DateTime dRep;
                // A RepDate that parses gives a one-day range, from that day to the next. One that
                // does not parse is ignored, and the defaults below apply.
                if (sRepDate != null && DateTime.TryParse(sRepDate, out dRep))
                {
                    // "d" is the current culture's short date. The later TryParse and Parse use
                    // the same culture, so the text round-trips.
                    this.txbFDateStart.Text = dRep.ToString("d");
                    DateTime dt1 = dRep.AddDays(1);
                    this.txbFDateEnd.Text = dt1.ToString("d");
                }

                // Only fill the dates with defaults when none have been set yet
                if (this.txbFDateStart.Text == "" && this.txbFDateEnd.Text == "")
                {
                    // ...default years settings
                    DateTime dt = DateTime.Now;
                    this.txbFDateStart.Text = dt.ToString("d");
                    // The default range runs from today to tomorrow.
                    DateTime dt1 = DateTime.Now.AddDays(1);
                    this.txbFDateEnd.Text = dt1.ToString("d");
                }
            }
            else // i.e. this.Page.IsPostBack = true
            {
                // When PostBack is connected with user choose
                if (clGUID != null)
                {
                    this.UserID = clGUID;
                }
                // When PostBack is connected with filter/page changes
                else
                {
                    this.UserID = this.ddlFChAbon.SelectedValue;
                }
            }

            // Display information only if UserID isn't empty
            if (this.UserID != "" && this.UserID != null)
            {
                // Fill UserInfo
                BindUserInfo();
                // Show HTTP report; dates that do not parse are left to the form's validators
                DateTime dStart, dEnd;
                if (DateTime.TryParse(this.txbFDateStart.Text, out dStart) && DateTime.TryParse(this.txbFDateEnd.Text, out dEnd))
                    ShowRep();
            }
            
            ProxyFormTitle.Text = Resources.lorvonor.Form_ProxyFormTitle;
            FormFromDate.Text = Resources.lorvonor.Form_FromDate;
            FormToDate.Text = Resources.lorvonor.Form_ToDate;
            btnProxyStatShow.Text = Resources.lorvonor.Form_btnShowTitle;
            valFromDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
            valFromDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
            valToDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
            valToDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
        }
        else // if no access to reports
        {
            if (!TrafInsp.TIIdentity.Current.IsAuthenticated) // if not authenticated
            {
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
            }
            else if (TrafInsp.TIIdentity.Current.IsTIUser()) // if authenticated but not administrator
            {
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIAdmin1 + " " + TrafInsp.TIIdentity.Current.LoginName + " " + Resources.lorvonor.NoInfo_NotTIAdmin2;
            }
            else // if authenticated and administrator but no info
            {
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;
            }
            // Showing the message
            lblNoInfo.Visible = true;
        }
    }

    #region Page functions

    /// <summary>
    /// Makes list of user groups to choose from
    /// </summary>
    private void FormUserGroupList()
    {
        this.ddlUserGroup.Items.Clear();

        string xml = (string)Serv.APIGetListXML(TrafInsp.APIListType.APIList_UserGroup, null, null, 0);
        XmlDocument lDoc = new XmlDocument();
        lDoc.LoadXml(xml);
        
        XmlNodeList xGroupNodes = lDoc.GetElementsByTagName("UserGroupItem");
        for (int i = 0; i < xGroupNodes.Count; i++)
        {
            string xGUID = xGroupNodes.Item(i).Attributes.GetNamedItem("GUID").Value;
            string xDisplayName = xGroupNodes.Item(i).Attributes.GetNamedItem("DisplayName").Value;
            this.ddlUserGroup.Items.Add(new ListItem(xDisplayName, xGUID));
        }
        this.ddlUserGroup.Items.Add(new ListItem(Resources.lorvonor.Admin_OutOfGroup, ""));
    }


    /// <summary>
    /// Makes list of users depending on group chosen
    /// </summary>
    /// <param name="GrGUID">User's group GUID</param>
    private void FormUserList(string GrGUID)
    {
        this.ddlFChAbon.Items.Clear();

        object[] users = (object[])Serv.APIGetBillProp(TrafInsp.APIObjectType.APIObject_User, GrGUID);
        if (users != null)
        {
            for (int i = 0; i < users.GetUpperBound(0) + 1; i++)
            {
                object[] usr = (object[])users[i];
                string uGUID = (string)usr[1];
                string uDisplayName = (string)usr[0];
                // Abonent outside groups
                if (GrGUID == "")
                {
                    // Check against abonents in groups
                    string uUGrGUID = (string)usr[2];
                    if (uUGrGUID == null)
                    {
                        this.ddlFChAbon.Items.Add(new ListItem(uDisplayName, uGUID));
                    }
                }
                else
                {
                    this.ddlFChAbon.Items.Add(new ListItem(uDisplayName, uGUID));
                }
            }
        }
    }


    /// <summary>
    /// Fills in all fields with user information
    /// </summary>
    private void BindUserInfo()
    {
        // Only [0], the display name, and [13], the tariff start, are read from the state row.
        object[] objUser = (object[])Serv.APIGetUserState(this.UserID);

        object[] objUserProps = (object[])Serv.APIGetAttr(TrafInsp.APIObjectType.APIObject_User, this.UserID, new string[] { "User_ServiceMask" });
        DisplayName.Text = (string)objUser[0];
        TarifStartTitle.Text = Resources.lorvonor.UserTraffic_TarifStartTitle;
        DateTime dTarifStart = (DateTime)objUser[13];
        TarifStart.Text = dTarifStart.ToString();
    }

    /// <summary>
    /// Shows HTTP report
    /// </summary>
    private void ShowRep()
    {
        // DateTime.Parse throws on bad text, so callers reach this only after validation or a
        // successful TryParse. ToOADate gives days as a double with the time of day as a fraction:
        // noon adds 0.5 to that day's midnight value.
        double fDateStart = DateTime.Parse(this.txbFDateStart.Text).ToOADate();
        double fDateEnd = DateTime.Parse(this.txbFDateEnd.Text).ToOADate();
        string sRepProxyXML = (string)Serv.APIReadLogXML2(TrafInsp.APILogType.ltProxy, fDateStart, fDateEnd, this.UserID, 0);
        dsRepProxy.Data = sRepProxyXML.Substring(38);
        dsRepProxy.DataBind();
        gvRepProxy.DataBind();
    }

    #endregion

    #region Page events

    /// <summary>
    /// For getting proper name for columns
    /// </summary>
    protected void gvRepProxy_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // If this is a header
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = Resources.lorvonor.Rep_TimeTitle;
            e.Row.Cells[1].Text = Resources.lorvonor.Rep_ProxyMethodTitle;
            e.Row.Cells[2].Text = Resources.lorvonor.Rep_ProxyRespStatTitle;
            e.Row.Cells[3].Text = Resources.lorvonor.Rep_RxTitle;
            e.Row.Cells[4].Text = Resources.lorvonor.Rep_TxTitle;
            e.Row.Cells[5].Text = Resources.lorvonor.Rep_CacheReadTitle;
            e.Row.Cells[6].Text = Resources.lorvonor.Rep_RequestTitle;
        }
        else if (e.Row.RowType == DataControlRowType.DataRow) // required for correct work of hyperlink to be build
        {
            // Building URL
            string hostName = (string)DataBinder.Eval(e.Row.DataItem, "ProxyLog_Host");
            string hostPort = (string)DataBinder.Eval(e.Row.DataItem, "ProxyLog_HostPort");
            string relURI = (string)DataBinder.Eval(e.Row.DataItem, "ProxyLog_RelURI");

            string datHyperLinkURL = "http://";
            datHyperLinkURL += hostName;
            // Port 80 is left out of the link; any other port, after trimming, is appended.
            if (hostPort.Trim() != "80")
            {
                datHyperLinkURL += ":" + hostPort;
            }
            string URL = datHyperLinkURL + relURI;
            // Shortening long requests for display
            string relURIfit = relURI;
            // A path of 40 or more characters is shown as its first 20 characters, "..", and its
            // last 8, so a 50-character path displays as 30 characters.
            if (relURI.Length >= 40)
            {
                relURIfit = relURI.Substring(0, 20) + ".." + relURI.Substring(relURI.Length - 8);
            }
            datHyperLinkURL += relURIfit;
            // Creating hyperlink
            HyperLink hlink = new HyperLink();
            // Only the visible text is shortened and HTML-encoded. The tooltip and NavigateUrl
            // carry the full URL.
            hlink.Text = HttpUtility.HtmlEncode(datHyperLinkURL);
            hlink.ToolTip = URL;
            hlink.NavigateUrl = URL;
            hlink.Target = "_blank";
            // Filling into data-control
            e.Row.Cells[6].Controls.Add(hlink);
        }
    }

    /// <summary>
    /// Button Show pressed
    /// </summary>
    protected void btnProxyStatShow_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            // Making report form visible
            this.pProxyRep1.Visible = true;

            // Go to first page because number of pages could have been change with filter change
            this.gvRepProxy.PageIndex = 0;

            // Show HTTP report
            ShowRep();
        }
        else
        {
            // Making report form invisible
            this.pProxyRep1.Visible = false;
        }
    }

    /// <summary>
    /// On report page index change validate that dates are set properly
    /// </summary>
    protected void gvRepProxy_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Page.IsValid cannot be read before validation has run, so Validate is called explicitly
        // on paging.
        Validate();
        if (this.Page.IsValid)
        {
            // Making report form visible
            this.pProxyRep1.Visible = true;
            ShowRep();
        }
        else
        {
            // Making report form invisible
            this.pProxyRep1.Visible = false;
        }
    }

    protected void ddlUserGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the user list changes here. The session choice and the report stay as they are
        // until Choose is pressed.
        FormUserList(this.ddlUserGroup.SelectedValue);
    }

    protected void btnChoose_Click(object sender, EventArgs e)
    {
        string userGUID = this.ddlFChAbon.SelectedValue;

        // Only if chosen user isn't empty
        if (this.Page.IsValid)
        {
            // Page_Load has already bound and reported the previous user by the time this handler
            // runs. The session keeps the new choice for later postbacks, and both steps are
            // redone here for it.
            Session["ClientGUID"] = userGUID;
            UserID = userGUID;
            BindUserInfo();
            ShowRep();
        }
    }

    #endregion
}
