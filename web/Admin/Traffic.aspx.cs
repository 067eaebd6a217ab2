/*
 * Shows an administrator one user's traffic. The page picks the user through a group dropdown and
 * a user dropdown, then shows that user's billing and traffic summary and fills a grid with either
 * a dated traffic log or a one-day per-host log. Page_Load resolves UserID from the session key
 * ClientGUID or from the user dropdown. It then calls BindUserInfo, which fills the summary and
 * sets IsProxyOn and IsSMTPOn, and then ShowRep, which reads those flags to choose report columns.
 * ShowRep stores maximum and total values from the service XML in hidden fields, and the
 * RowDataBound handlers read them to size bar images and fill footers. The hidden field hfRepType
 * decides which report ShowRep builds, and the button and grid-command handlers set it before
 * rebuilding.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Xml;
using LorvoNor;
using TrafInsp;

public partial class Admin_Traffic : System.Web.UI.Page, IRequiresSessionState
{
	/// <summary>
	/// Obtained from the current identity when the page instance is created. Page_Load shows only
	/// the no-info label when it is null; the helper methods call it without their own null check.
	/// </summary>
	private ITrafInspAdmin Serv = TIIdentity.Current.TIService();
	/// <summary>
	/// Set anew on each request by Page_Load or btnChoose_Click. BindUserInfo, ShowRep and the
	/// proxy redirect all read it.
	/// </summary>
	private string UserID;
	/// <summary>
	/// Both flags are written only by BindUserInfo and read by ShowRep, so BindUserInfo must run
	/// first within a request. If it does not, both stay false and the traffic report hides columns
	/// 6 and 7.
	/// </summary>
	private bool IsProxyOn;
	private bool IsSMTPOn;
	
    protected void Page_Load(object sender, EventArgs e)
    {
		this.Master.Page.Title = TIIdentity.Current.TIServerName + " - "
                            + Resources.lorvonor.MasterMenu_AdminTraffic + " - \""
							+ TIIdentity.Current.LoginName + "\"";
							
        // The page is unlocked only by a non-null service and an admin level other than None;
        // otherwise only the explanatory label is shown.
        if (Serv != null  && TIIdentity.Current.AdminLevel != TIIdentity.AdminLevels.None)
        {
            lblNoInfo.Visible = false;

            ChAbonTitle.Text = Resources.lorvonor.Form_AbonChooseTitle;
            UserGroupTitle.Text = Resources.lorvonor.UserDefault_TarifGroupe;
            FChAbonTitle.Text = Resources.lorvonor.Form_ChAbonTitle;
            btnChoose.Text = Resources.lorvonor.Form_btnSelectTitle;
            valFChAbon.ErrorMessage = "<br/>" + Resources.lorvonor.Form_ChAbonError;

			// A user stored here by btnChoose_Click takes precedence over the user dropdown on
			// every request.
			string ClientGUID = (string)Session["ClientGUID"];

			if (!Page.IsPostBack)
			{
				// Postbacks skip this whole block, so the lists and defaults built here must come
				// back from view state on later requests.
				if (ddlUserGroup.Items.Capacity == 0)
					FormUserGroupList();
					
				if (ClientGUID != null)
				{
					// Selects the stored user's group in the group list and rebuilds the user list
					// for that group, so that the stored user can then be selected in it.
					string s = (string)Serv.APIGetAttr(APIObjectType.APIObject_User, ClientGUID, "User_Group");
					if (s == "{00000000-0000-0000-0000-000000000000}") s = ""; 
					// Setting SelectedValue to a value that no item carries throws, so the group
					// value read here must match one of the items loaded by FormUserGroupList.
					ddlUserGroup.SelectedValue = s;
					FormUserList(s);
					ddlFChAbon.SelectedValue = ClientGUID;
					UserID = ClientGUID;
				}
				else
				{
					// With no stored user, the list is built for the group selected by default,
					// and its first user becomes the current one.
					FormUserList(ddlUserGroup.SelectedValue);
					UserID = ddlFChAbon.SelectedValue;
				}
				               
				// The values 1 and 2 are sent to the log call by ShowRep and checked by
				// gvRepTraf_RowDataBound for the hourly layout. Index 0 is days and index 1 is
				// hours, and the date buttons select by those indices.
				if (ddlFGroupInt.Items.Count == 0)
				{
					ddlFGroupInt.Items.Add(new ListItem(Resources.lorvonor.Form_GroupIntDays, "1"));
					ddlFGroupInt.Items.Add(new ListItem(Resources.lorvonor.Form_GroupIntHours, "2"));
				}
				
				// Defaults to today through tomorrow with the traffic report, and only when both
				// boxes are empty. The short "d" format follows the current culture, and the same
				// culture is used when TryParse reads the boxes back.
				if (txbFDateStart.Text == "" && txbFDateEnd.Text == "")
				{
					txbFDateStart.Text = DateTime.Now.ToString("d");
					txbFDateEnd.Text = DateTime.Now.AddDays(1).ToString("d");
					hfRepType.Value = "Traf";
				}
			}
			else
			{
				// On postback the user dropdown holds the posted selection, so UserID follows it
				// unless the session holds a chosen user.
				if (ClientGUID != null)
					UserID = ClientGUID;
				else
					UserID = ddlFChAbon.SelectedValue;
			}

			// BindUserInfo must run before ShowRep because it sets the proxy and SMTP flags and
			// may move the start date forward; ShowRep then builds whichever report hfRepType
			// names.
			if (UserID != "" && UserID != null)
			{
				BindUserInfo();
				// Даты, которые не разбираются, остаются валидаторам формы
				DateTime dStart, dEnd;
				if (DateTime.TryParse(txbFDateStart.Text, out dStart) && DateTime.TryParse(txbFDateEnd.Text, out dEnd))
					ShowRep();
			}
        }
        else
        {
            // Chooses the explanation: not logged in, logged in as a plain traffic user, or any
            // other case.
            if (!TIIdentity.Current.IsAuthenticated)
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
            else if (TIIdentity.Current.IsTIUser())  // Клиент попал в Администрирование
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIAdmin1 + " "
                                + TIIdentity.Current.LoginName + " "
                                + Resources.lorvonor.NoInfo_NotTIAdmin2;
            else
                lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;
                
            lblNoInfo.Visible = true;
        }
    }
    
   	/// <summary>
   	/// Rebuilds the group dropdown from the service's XML list. It adds one item per UserGroupItem
   	/// element, using DisplayName as text and GUID as value, and ends with an out-of-group item. An
   	/// element without either attribute makes GetNamedItem return null, and the Value access then
   	/// throws.
   	/// </summary>
   	private void FormUserGroupList()
	{
		ddlUserGroup.Items.Clear();

        string xml = (string)Serv.APIGetListXML(APIListType.APIList_UserGroup, null, null, 0);
        XmlDocument doc = new XmlDocument();
        // With no resolver, the parser fetches no external DTD or entity while loading the service
        // XML.
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNodeList nodeList=doc.GetElementsByTagName("UserGroupItem");

        for (int i=0; i < nodeList.Count; i++)
        {
            string GUID = nodeList.Item(i).Attributes.GetNamedItem("GUID").Value;
            string DN = nodeList.Item(i).Attributes.GetNamedItem("DisplayName").Value;
        	ddlUserGroup.Items.Add(new ListItem(DN, GUID));
        }
        
        ddlUserGroup.Items.Add(new ListItem(Resources.lorvonor.Admin_OutOfGroup, ""));
	}
	
	/// <summary>
	/// Rebuilds the user dropdown from APIGetBillProp for the given group. Each entry is an object
	/// array with the display name at 0, the user GUID at 1 and the group GUID at 2. A null result
	/// leaves the list empty, so SelectedValue is empty and Page_Load skips the summary and report.
	/// </summary>
	private void FormUserList(string GrGUID)
	{
		ddlFChAbon.Items.Clear();
		
		Object[] bp = (Object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, GrGUID);
		if (bp != null)
		{
       		// GetUpperBound(0) + 1 is the length of the one-dimensional array, so the loop visits
       		// every entry.
       		for (int i = 0; i < bp.GetUpperBound(0) + 1; i++)
            {
                Object[] bpi = (Object[])bp[i];
                string UserGUID = (string)bpi[1];
                string UserDispName = (string)bpi[0];
				// For the out-of-group item's value, only entries whose group GUID at index 2 is
				// null are listed. For any other group value, every returned entry is listed.
				if (GrGUID == "")
				{
					string UserGroupGUID = (string)bpi[2];
					if (UserGroupGUID == null)
						ddlFChAbon.Items.Add(new ListItem(UserDispName, UserGUID));
				}
				else
				{
					ddlFChAbon.Items.Add(new ListItem(UserDispName, UserGUID));
				}
			}
        }
    }
    
    /// <summary>
    /// Fills the summary panel for UserID from three service reads: a state array, five named user
    /// attributes and the billing properties, all read by position. It sets IsProxyOn and IsSMTPOn,
    /// which control the summary rows here and the report columns in ShowRep, and it may move the
    /// report start date forward. A position holding a different type, or an array that is too
    /// short, throws and stops the page.
    /// </summary>
    private void BindUserInfo()
    {
        Object[] UserState = (Object[])Serv.APIGetUserState(UserID);
        
        // The result is read by position in the order of these names, so attrList[0] is used as
        // the service mask and attrList[4] as the display name. Reordering the names shifts every
        // index below.
        Object[] attrList = (Object[])Serv.APIGetAttr(APIObjectType.APIObject_User, UserID, 
                    new string[] {"User_ServiceMask", "User_ProxyCacheCost", 
                                 "User_MailCost", "User_GroupName", "User_DisplayName"});
        
        Object[] billProp = (Object[])Serv.APIGetBillProp(APIObjectType.APIObject_User,UserID);  
		string Currency = (string)UserState[28];
		
        UserIDTitle.Text = Resources.lorvonor.UserDefault_UserIDTitle;
        UserIdDisplayName.Text = (string)attrList[4];
        TarifGroup.Text = Resources.lorvonor.UserDefault_TarifGroupe;
        UserGroupName.Text = (string)attrList[3];
        
        TarifStartTitle.Text = Resources.lorvonor.UserTraffic_TarifStartTitle;
        DateTime tarifStart = (DateTime)UserState[13];
        TarifStart.Text = tarifStart.ToString();
        
        StartSessTitle.Text = Resources.lorvonor.UserTraffic_StartSessTitle;
        DateTime sessStart = (DateTime)UserState[12];
        StartSess.Text = sessStart.ToString();
        
        TarifBillType.Text = Resources.lorvonor.UserDefault_TarifBillType;
        TarifTypeInfo.Text = PubFunc.BillTypeAsStr((int)billProp[4]);
        
        TrafCostTitle.Text = Resources.lorvonor.UserTraffic_TrafCostTitle;
        // A positive billProp[6] shows the five included-traffic rows; zero or a negative value
        // hides them.
        double extraMb = (double)billProp[6];
        if (extraMb > 0)
        {
			TrafCostTitle.Text +=  " (" + Resources.lorvonor.UserTraffic_TrafCostAddTitle + ")";
			double TrafUsedMb = (double)UserState[30];
	    	// Converts bytes to megabytes, then caps the shown value at the included amount. With
	    	// 500 MB included and 734003200 bytes used, 700 MB is computed and 500 MB is shown.
	    	TrafUsedMb = (TrafUsedMb / (1024 * 1024));
            TarifIncTrafTitle.Text = Resources.lorvonor.UserDefault_TarExTitle;
            TrafIncTabl1.Text = Resources.lorvonor.UserDefault_TrafIncTab1;
            TrafIncTabl2.Text = Resources.lorvonor.UserDefault_TrafIncTab2;
            TrafIncTab1v.Text = extraMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
            if (TrafUsedMb <= extraMb)
                TrafIncTab2v.Text = TrafUsedMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
            else
				TrafIncTab2v.Text = extraMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
			tblrowTrafExcl.Visible = true;
			tblrowTrafExcl1.Visible = true;
			tblrowTrafExcl2.Visible = true;
			tblrowTrafExclv1.Visible = true;
			tblrowTrafExclv2.Visible = true;
        }
        else
        {
			tblrowTrafExcl.Visible = false;
			tblrowTrafExcl1.Visible = false;
			tblrowTrafExcl2.Visible = false;
			tblrowTrafExclv1.Visible = false;
			tblrowTrafExclv2.Visible = false;
        }
        
        TrafCostTab1.Text = Resources.lorvonor.UserDefault_TrafCostTab1 + " " + Resources.lorvonor.Tarif_Mb;
        TrafCostTab2.Text = Resources.lorvonor.UserDefault_TrafCostTab2;
        TrafCostTab3.Text = Resources.lorvonor.UserDefault_TrafCostTab3;
        double ExtraCostPerMb = (double)billProp[5];
        TrafCostTab1v.Text = ExtraCostPerMb.ToString(Resources.lorvonor.CurFormatString) + " " + Currency;
        
        double TrafAccMb = (double)UserState[16];
        TrafCostTab2v.Text = TrafAccMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
        
        double ExtraCost = (double)UserState[17];
        
        TrafCostTab3v.Text = ExtraCost.ToString(Resources.lorvonor.CurFormatString) + " " + Currency;
        
        TarifBalanceTitle.Text = Resources.lorvonor.UserDefault_TarifBalanceTitle;
       
        double Balance = (double)UserState[19];
        
        // A negative balance is shown in red; zero or positive is shown in green.
        if (Balance < 0)
            TarifBalance.ForeColor = System.Drawing.Color.Red;
        else
            TarifBalance.ForeColor = System.Drawing.Color.Green;
            
        TarifBalance.Text = Balance.ToString(Resources.lorvonor.CurFormatString) + " " + Currency;
       
        IsProxyOn = false;
        int UserService = (int)attrList[0];
        // Proxy counts as on when bit 0x0002 of the service mask is set; other bits are ignored
        // here.
        if ((UserService & 0x0002) > 0)
            IsProxyOn = true;

        IsSMTPOn = false;
        XmlDocument sc = new XmlDocument();
        sc.XmlResolver = null;
        // SMTP counts as on when the SMTPServerPort attribute is anything but the string "0". A
        // missing ServerConfig node or attribute leads to a NullReferenceException.
        sc.LoadXml((string)Serv.APIGetServerConfig(3, null, null));
        XmlNode scr = sc.DocumentElement.SelectSingleNode("//ServerConfig");
        if (scr.Attributes.GetNamedItem("SMTPServerPort").Value != "0")
            IsSMTPOn = true;
            
        if (IsProxyOn || IsSMTPOn)
            InReceiveTitle.Text = Resources.lorvonor.UserTraffic_InReceiveTitle;

        if (IsProxyOn)
        {
            InReceiveProxyTitle.Text = Resources.lorvonor.UserTraffic_InReceiveProxyTitle;
            InReceiveProxyTotalTitle.Text = Resources.lorvonor.UserTraffic_InReceiveProxyTotalTitle;
            double TrafProxyIntFreeBytes = (double)UserState[29];
            double BillingProxyBytes = (double)UserState[22];
            // Total proxy traffic adds billed bytes and free bytes; the billed part alone is shown
            // below as the cached line.
            double TrafProxyInt = BillingProxyBytes + TrafProxyIntFreeBytes;
            double TrafProxyIntMb = TrafProxyInt / (1024 * 1024);
            InReceiveProxyTotal.Text = TrafProxyIntMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;

            InReceiveInCache.Text = Resources.lorvonor.UserTraffic_InReceiveInCache;
            InReceivePTab1.Text = Resources.lorvonor.UserTraffic_InReceivePTab1;
            double ProxyCachedMb = BillingProxyBytes / (1024 * 1024);
            InReceivePTab1v.Text = ProxyCachedMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
            InReceivePTab2.Text = Resources.lorvonor.UserTraffic_InReceivePTab2;
            int ProxyCost = (int)attrList[1];
            // Scales the per-MB price by the user's proxy cost percent. A price of 2.00 with 30
            // gives 0.60, shown followed by "/ 30 %".
            double ProxyCachedCost = (double)billProp[5];
            ProxyCachedCost *= ProxyCost;
            ProxyCachedCost /= 100;
            InReceivePTab2v.Text = ProxyCachedCost.ToString(Resources.lorvonor.CurFormatString) + " " + Currency +
                                             " / " + ProxyCost.ToString() + " %";
            InReceivePTab3.Text = Resources.lorvonor.UserTraffic_InReceivePTab3;
            // Guards the share against a zero denominator. With 300 MB billed and 100 MB free, the
            // share is 100 * 300 / 400 = 75.0 %.
            if (TrafProxyInt > 0)
            {
                double CachePercentOfTotal = 100 * BillingProxyBytes / (BillingProxyBytes + TrafProxyIntFreeBytes);
                InReceivePTab3v.Text = CachePercentOfTotal.ToString("#0.0") + " %";
            }
            else
            {
				InReceivePTab3v.Text = "0";
			}

			tblrowInReceiveProxyTitle.Visible = true;
			tblrowInReceiveProxyTitle1.Visible = true;
			tblrowInReceiveProxyTitle2.Visible = true;
			tblrowInReceiveProxyTitle3.Visible = true;
        }

        if (IsSMTPOn)
        {
        	InReceiveSMTPTitle.Text = Resources.lorvonor.UserTraffic_InReceiveSMTPTitle;
        	
            InReceiveSTab1.Text = Resources.lorvonor.UserTraffic_InReceivePTab1;
            double BillingSMTPBytes = (double)UserState[23];
            double SMTPcachedMb = BillingSMTPBytes / (1024 * 1024);
            InReceiveSTab1v.Text = SMTPcachedMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;

            InReceiveSTab2.Text = Resources.lorvonor.UserTraffic_InReceivePTab2;
            int SMTPCacheCost = (int)attrList[2];
            // Uses the same percent scaling as the proxy line, with the mail cost attribute at
            // attrList[2] applied to the same per-MB price.
            double SMTPCost = (double)billProp[5] * SMTPCacheCost / 100;
            InReceiveSTab2v.Text = SMTPCost.ToString(Resources.lorvonor.CurFormatString) + " " + Currency +
                                             " / " + SMTPCacheCost.ToString() + " %";
			tblrowInReceiveSMTPT.Visible = true;
			tblrowInReceiveSMTPv.Visible = true;
        }
        
        // Visibility is set in both directions on every call. A switch from a user with proxy to
        // one without therefore hides these rows again.
        if (!IsProxyOn)
        {
			tblrowInReceiveProxyTitle.Visible = false;
			tblrowInReceiveProxyTitle1.Visible = false;
			tblrowInReceiveProxyTitle2.Visible = false;
			tblrowInReceiveProxyTitle3.Visible = false;
        }

		if (!IsSMTPOn)
        {
			tblrowInReceiveSMTPT.Visible = false;
			tblrowInReceiveSMTPv.Visible = false;
        }

        RxTotalTitle.Text = Resources.lorvonor.UserTraffic_RxTotalTitle;
        RxInBytesTitle.Text = Resources.lorvonor.Tarif_InBytes;
        // The received total adds UserState[20] to the two values used above as billed proxy and
        // billed SMTP bytes.
        double BillingTrafRxBytes = (double)UserState[20] + (double)UserState[22] + (double)UserState[23];
        RxBytesTotal.Text = BillingTrafRxBytes.ToString("#,###");
        RxInMbTitle.Text = Resources.lorvonor.UserTraffic_RxInMbTitle;
        double BillingTrafRxMb = BillingTrafRxBytes / (1024 * 1024);
        RxInMb.Text = BillingTrafRxMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
        
        TxTitle.Text = Resources.lorvonor.UserTraffic_TxTitle;
        TxTotalTitle.Text = Resources.lorvonor.UserTraffic_TxTotalTitle;
        TxInBytesTitle.Text = Resources.lorvonor.Tarif_InBytes;
        double TxTotal = (double)UserState[21];
        TxBytesTotal.Text = TxTotal.ToString("#,###");
        TxInMbTitle.Text = Resources.lorvonor.UserTraffic_TxInMbTitle;
        double TxTotalMb = TxTotal / (1024 * 1024);
        TxInMb.Text = TxTotalMb.ToString(Resources.lorvonor.MbFormatString) + " " + Resources.lorvonor.Tarif_Mb;
        
       	TrafFormTitle.Text = Resources.lorvonor.Form_TrafficFormTitle;
        FormFromDate.Text = Resources.lorvonor.Form_FromDate;
        FormToDate.Text = Resources.lorvonor.Form_ToDate;
        FormGroup.Text = Resources.lorvonor.Form_Group;
        btnTrafStatShow.Text = Resources.lorvonor.Form_btnShowTitle;
        
        valFromDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
        valFromDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
        valToDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
        valToDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
        
        btnDateNow.Text = Resources.lorvonor.Form_btnDateNowTitle;
        btnDateYest.Text = Resources.lorvonor.Form_btnDateYestTitle;
        btnThisMonth.Text = Resources.lorvonor.Form_btnThisMonthTitle;
        btnLastMonth.Text = Resources.lorvonor.Form_btnLastMonthTitle;

        // When this billing-root attribute is false, the report range is clamped so it starts no
        // earlier than the tariff start. Ranges that already start later, or boxes that do not
        // parse, are left alone.
        bool viewAllSess = (bool)Serv.APIGetAttr(APIObjectType.APIObject_BillingRoot, "", "BillCommon_ViewAllUserSess");
        if (viewAllSess == false)
        {
            DateTime dts, dte;
            
            if (DateTime.TryParse(txbFDateStart.Text, out dts) && DateTime.TryParse(txbFDateEnd.Text, out dte) && dts < tarifStart)
            {
                // For example, a tariff start on the 10th and a range of the 1st to the 5th become
                // the 10th to the 11th, because the end is pushed one day past the new start when
                // it no longer follows it. Only the date part is written back, because of the "d"
                // format.
                dts = tarifStart;
                if (dts >= dte)
                    dte = dts.AddDays(1);
                    
                txbFDateStart.Text = dts.ToString("d");
                txbFDateEnd.Text = dte.ToString("d");
            }
        }
    }

    /// <summary>
    /// Runs after Page_Load has bound the summary and flags. It switches to the traffic grid and
    /// restarts it at page 0, or hides the report panel when a validator fails.
    /// </summary>
    protected void btnTrafStatShow_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
        	hfRepType.Value = "Traf";
            pTrafRep.Visible = true;
            gvRepTraf.Visible = true;
            gvRepNetStat.Visible = false;
            gvRepTraf.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
    }
    
    /// <summary>
    /// Copies MaxRx and MaxTx from the first MaxValues element into hidden fields, and for the
    /// traffic report also the four period sums. The RowDataBound handlers divide by the maxima to
    /// size bars, and the traffic footer prints the sums. With no MaxValues element the fields keep
    /// their earlier values, and a missing attribute throws.
    /// </summary>
    private void BindMaxValues(string TrafXmlData)
	{
		XmlDocument userdata = new XmlDocument();
        userdata.XmlResolver = null;
        userdata.LoadXml(TrafXmlData);
        XmlNode urmax = userdata.DocumentElement.SelectSingleNode("//MaxValues");
        
        if (urmax != null)
        {
            hfMaxRx.Value = urmax.Attributes.GetNamedItem("MaxRx").Value;
            hfMaxTx.Value = urmax.Attributes.GetNamedItem("MaxTx").Value;
			
			if (hfRepType.Value == "Traf")
			{
				hfSummRx.Value = urmax.Attributes.GetNamedItem("SummRx").Value;
				hfSummCache.Value = urmax.Attributes.GetNamedItem("SummCache").Value;
				hfSummMail.Value = urmax.Attributes.GetNamedItem("SummMail").Value;
				hfSummTx.Value = urmax.Attributes.GetNamedItem("SummTx").Value;
			}
        }
	}
	
	/// <summary>
	/// Builds the report named by hfRepType and does nothing for any other value. For the traffic
	/// report it sets the caption, shows or hides proxy column 6 and mail column 7 from the flags,
	/// reads the log between the two date boxes and binds the grid. For the per-host report it
	/// reads one day starting at hfNetStatDate. The caption becomes a full table row whose colspan
	/// is 11, 10 or 9, one less for each hidden column.
	/// </summary>
	private void ShowRep()
	{
		if (hfRepType.Value == "Traf")
		{
			gvRepTraf.Caption = Resources.lorvonor.Rep_TrafRepTitle + " " 
								+ txbFDateStart.Text + " - " + txbFDateEnd.Text;
            if (IsProxyOn && IsSMTPOn)
            {
	            int[] colms = { 6, 7 };
            	foreach(int cl in colms)
            	{
					gvRepTraf.Columns[cl].Visible = true;
				}
				gvRepTraf.Caption = "<tr><td colspan='11' class='lgrtit'>" + gvRepTraf.Caption + "</td></tr>";
            }
            
            if (IsProxyOn && (IsSMTPOn == false))
            {
				gvRepTraf.Columns[6].Visible = true;
            	gvRepTraf.Columns[7].Visible = false;
            	gvRepTraf.Caption = "<tr><td colspan='10' class='lgrtit'>" + gvRepTraf.Caption + "</td></tr>";
            }
            
            if ((IsProxyOn == false) && IsSMTPOn)
            {
				gvRepTraf.Columns[7].Visible = true;
            	gvRepTraf.Columns[6].Visible = false;
            	gvRepTraf.Caption = "<tr><td colspan='10' class='lgrtit'>" + gvRepTraf.Caption + "</td></tr>";
            }

            if (IsProxyOn == false && IsSMTPOn == false)
            {
            	int[] colms = { 6, 7 };
            	foreach(int cl in colms)
            	{
            		gvRepTraf.Columns[cl].Visible = false;
            	}
				gvRepTraf.Caption = "<tr><td colspan='9' class='lgrtit'>" + gvRepTraf.Caption + "</td></tr>";
            }
            	           
            // int.Parse throws on a non-number; any number other than 1 or 2 falls back to 1.
            int grInt = int.Parse(ddlFGroupInt.SelectedValue);
            if (grInt != 1 && grInt != 2) grInt = 1;
            
            // The dates are passed as OLE Automation values. DateTime.Parse throws if a box does
            // not parse; Page_Load checks both boxes before its own call.
            string trafLog = (string)Serv.APIReadLogXML2(APILogType.ApiLog_UserLog,
                        DateTime.Parse(txbFDateStart.Text).ToOADate(), 
                        DateTime.Parse(txbFDateEnd.Text).ToOADate(), 
                        UserID, grInt);

            // BindMaxValues parses the full string, while the data source receives it without its
            // first 38 characters.
            BindMaxValues(trafLog);
		    dsRepTraf.Data = trafLog.Substring(38);
            dsRepTraf.DataBind();
            gvRepTraf.DataBind();
		}
		else if (hfRepType.Value == "NetStatRx" || hfRepType.Value == "NetStatTx")
		{
			DateTime dtBegin = DateTime.Parse(hfNetStatDate.Value);
			DateTime dtEnd = dtBegin.AddDays(1);
            gvRepNetStat.Caption = Resources.lorvonor.Rep_NetStatTitle + " " 
				+ dtBegin.ToString("d") + " - " + dtEnd.ToString("d");
			gvRepNetStat.Caption = "<tr><td colspan='7' class='lbtitle'>" + gvRepNetStat.Caption + "</td></tr>";
			
			// The last argument is 0 for the received view and 1 for the sent view.
			int sorting = 1;
			if (hfRepType.Value == "NetStatRx") 
				sorting = 0;
				
			string NetStatXmlData = (string)Serv.APIReadLogXML2(APILogType.ApiLog_NetStatLog,
                        dtBegin.ToOADate(), dtEnd.ToOADate(), UserID, sorting);
            BindMaxValues(NetStatXmlData);
            dsRepNetStat.Data = NetStatXmlData.Substring(38);
            dsRepNetStat.DataBind();
            gvRepNetStat.DataBind();
		}
	}

    /// <summary>
    /// Sets today through tomorrow with hourly grouping (index 1, value 2), then rebuilds the
    /// traffic report from page 0, or hides the panel when validation fails.
    /// </summary>
    protected void btnDateNow_Click(object sender, EventArgs e)
    {
    	ddlFGroupInt.SelectedIndex = 1;
        txbFDateStart.Text = DateTime.Now.ToString("d");
        txbFDateEnd.Text = DateTime.Now.AddDays(1).ToString("d");
        
        if (Page.IsValid)
        {
        	hfRepType.Value = "Traf";
            pTrafRep.Visible = true;
            gvRepTraf.Visible = true;
            gvRepNetStat.Visible = false;
            gvRepTraf.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
    }

    /// <summary>
    /// Works like btnDateNow_Click but one day earlier: yesterday through today, grouped by hours.
    /// </summary>
    protected void btnDateYest_Click(object sender, EventArgs e)
    {
    	ddlFGroupInt.SelectedIndex = 1;
        txbFDateStart.Text = DateTime.Now.AddDays(-1).ToString("d");
        txbFDateEnd.Text = DateTime.Now.ToString("d");
        
        if (Page.IsValid)
        {
        	hfRepType.Value = "Traf";
            pTrafRep.Visible = true;
            gvRepTraf.Visible = true;
            gvRepNetStat.Visible = false;
            gvRepTraf.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
    }

	/// <summary>
	/// AddDays(1 - Day) steps back to the first of the month; on the 17th it adds -16. The range
	/// runs from there to tomorrow, grouped by days (index 0).
	/// </summary>
	protected void btnThisMonth_Click(object sender, EventArgs e)
	{
		ddlFGroupInt.SelectedIndex = 0;
		DateTime dMonthStart = DateTime.Now.AddDays(1 - DateTime.Now.Day);
		txbFDateStart.Text = dMonthStart.ToString("d");
		txbFDateEnd.Text = DateTime.Now.AddDays(1).ToString("d");

        if (Page.IsValid)
        {
        	hfRepType.Value = "Traf";
            pTrafRep.Visible = true;
            gvRepTraf.Visible = true;
            gvRepNetStat.Visible = false;
            gvRepTraf.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
	}
	
	/// <summary>
	/// AddMonths(-1) on the first of this month gives the first of the previous month. The range
	/// therefore covers the whole previous month up to this month's first day, grouped by days.
	/// </summary>
	protected void btnLastMonth_Click(object sender, EventArgs e)
	{
		ddlFGroupInt.SelectedIndex = 0;
		DateTime dMonthStart = DateTime.Now.AddDays(1 - DateTime.Now.Day);
		DateTime dLastM = dMonthStart.AddMonths(-1);
		txbFDateStart.Text = dLastM.ToString("d");
		txbFDateEnd.Text = dMonthStart.ToString("d");
		
        if (Page.IsValid)
        {
        	hfRepType.Value = "Traf";
            pTrafRep.Visible = true;
            gvRepTraf.Visible = true;
            gvRepNetStat.Visible = false;
            gvRepTraf.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
	}
	
	/// <summary>
	/// Handles the traffic grid's row buttons. In each case the command argument is treated as the
	/// row's date: it is parsed, stored for the per-host report, or passed on to the proxy page.
	/// </summary>
	protected void gvRepTraf_RowCommand(Object sender, GridViewCommandEventArgs e)
	{
		if (e.CommandName == "SelectedDayHours")
		{
			DateTime SelDate = DateTime.Parse(e.CommandArgument.ToString());
			txbFDateStart.Text = SelDate.ToString("d");
			txbFDateEnd.Text = SelDate.AddDays(1).ToString("d");
			ddlFGroupInt.SelectedIndex = 1;
			// Validate is called explicitly so that IsValid reflects the date boxes just
			// rewritten.
			Validate();
			if (Page.IsValid)
			{
				hfRepType.Value = "Traf";
				pTrafRep.Visible = true;
				gvRepTraf.PageIndex = 0;
				ShowRep();
			}
			else
			{
				pTrafRep.Visible = false;
			}
		}
		else if (e.CommandName == "Proxy")
		{
			// Leaves this page for Proxy.aspx, passing the row's command argument and the current
			// user GUID in the query string.
			Response.Redirect("Proxy.aspx?RepDate=" + e.CommandArgument.ToString() + "&GUID=" + UserID);
		}
		else if (e.CommandName == "NetStatRx" || e.CommandName == "NetStatTx")
		{
			// Stores the command name as the report type and the row's date, so that ShowRep and
			// later paging rebuild the per-host report for that one day.
			hfRepType.Value = e.CommandName;
			gvRepTraf.Visible = false;
			gvRepNetStat.Visible = true;
			gvRepNetStat.PageIndex = 0;
			hfNetStatDate.Value = e.CommandArgument.ToString();
			
			ShowRep();
		}
	}
	
	/// <summary>
	/// Reshapes the traffic grid's 11 columns: the header and footer merge cells into five groups,
	/// and each data row gets bar images and megabyte labels. Data cells read the bound fields as
	/// strings and parse them with double.Parse, so a missing or non-numeric field throws.
	/// </summary>
	protected void gvRepTraf_RowDataBound(Object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowType == DataControlRowType.Header) 
		{
            // Cells are removed from the highest index down so lower indices stay in place.
            // Traced: cells 0 and 1 merge into Time (span 2), old 2 to 5 into Received (span 4),
            // old 6 and 7 stay as cache and mail, and old 8 to 10 become Sent (span 3). The spans
            // add up to the original 11.
            e.Row.Cells[0].ColumnSpan = 2;
			e.Row.Cells.RemoveAt(1);
			e.Row.Cells[0].Text = Resources.lorvonor.Rep_TimeTitle;
            e.Row.Cells[1].ColumnSpan = 4;
			e.Row.Cells.RemoveAt(4);
			e.Row.Cells.RemoveAt(3);
			e.Row.Cells.RemoveAt(2);
            e.Row.Cells[1].Text = Resources.lorvonor.Rep_RxTitle;
            e.Row.Cells[2].Text = Resources.lorvonor.Rep_CacheReadTitle;
            e.Row.Cells[3].Text = Resources.lorvonor.Rep_SMTPTitle;
            e.Row.Cells[4].ColumnSpan = 3;
			e.Row.Cells.RemoveAt(6);
			e.Row.Cells.RemoveAt(5);
            e.Row.Cells[4].Text = Resources.lorvonor.Rep_TxTitle;
		}
		else if (e.Row.RowType == DataControlRowType.DataRow)
		{
			string timeString = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_Time");
            // The first 8 characters go to cell 0. In hourly mode (value 2), the text from index 9
            // fills cell 1; otherwise cell 1 only gets a tooltip.
            e.Row.Cells[0].Text = timeString.Substring(0, 8);
            
            int gri = int.Parse(ddlFGroupInt.SelectedValue);
            if (gri == 2)
                e.Row.Cells[1].Text = timeString.Substring(9);
            else
				e.Row.Cells[1].ToolTip = Resources.lorvonor.Rep_BtnClockToolTip;
			
            string rxTotal = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_RxIntBytes");
            double TotalRx = double.Parse(rxTotal);
			double hMaxRx = double.Parse(hfMaxRx.Value);
			// A bar is 50 pixels wide at the period maximum. With 20 MB received and an 80 MB
			// maximum the value is 12.5, which gives a 12-pixel coloured image and a 38-pixel
			// white remainder.
			double Rxpercent = 50 * TotalRx / hMaxRx;
            
            // Below 1 pixel no coloured image is drawn. The white image then gets a left border so
            // the bar outline stays closed.
            if (Rxpercent >= 1)
            {
				Image image = new Image();
	            image.ImageUrl = "~/Images/rx.gif";
				image.Height = 7;
				image.Width = (int)Rxpercent;
				image.BorderColor = System.Drawing.Color.Black;
				image.BorderWidth = 1;
				e.Row.Cells[2].Controls.Add(image);
            }
            
            if (Rxpercent < 50)
            {
				Image image0 = new Image();
	            image0.ImageUrl = "~/Images/white.gif";
				image0.Height = 7;
				image0.Width = 50 - (int)Rxpercent;
				image0.BorderColor = System.Drawing.Color.Black;
				image0.Style.Add("border-top", "1px solid black");
				image0.Style.Add("border-right", "1px solid black");
				image0.Style.Add("border-bottom", "1px solid black");
				if (Rxpercent < 1)
					image0.Style.Add("border-left", "1px solid black");
				e.Row.Cells[2].Controls.Add(image0);
            }
            
            Label labRx = new Label();
            double TotalRxMb = TotalRx/(1024*1024);
            labRx.Text = TotalRxMb.ToString(Resources.lorvonor.MbFormatString);
            e.Row.Cells[3].Controls.Add(labRx);
			e.Row.Cells[4].ToolTip = Resources.lorvonor.Rep_BtnNetStatToolTip;
			e.Row.Cells[5].ToolTip = Resources.lorvonor.Rep_BtnProxyToolTip;
			
			Label labCache = new Label();
			string rxInCache = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_RxIntCache");
			double TotalRxInCache = double.Parse(rxInCache);
			double TotalRxInCacheMb = TotalRxInCache/(1024*1024);
            labCache.Text = TotalRxInCacheMb.ToString(Resources.lorvonor.MbFormatString);
            e.Row.Cells[6].Controls.Add(labCache);
            
            Label labMail = new Label();
			string mailLog = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_RxIntMailBytes");
			double IntMailBy = double.Parse(mailLog);
			double IntMailByMb = IntMailBy/(1024*1024);
            labMail.Text = IntMailByMb.ToString(Resources.lorvonor.MbFormatString);
            e.Row.Cells[7].Controls.Add(labMail);
            
            string txTotal = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_TxIntBytes");
            double TotalTx = double.Parse(txTotal);
			// The sent side uses the same 50-pixel scale against MaxTx and fills cells 8 and 9.
			double hMaxTx = double.Parse(hfMaxTx.Value);
			double Txpercent = 50 * TotalTx / hMaxTx;
            
            if (Txpercent >= 1)
            {
				Image image1 = new Image();
	            image1.ImageUrl = "~/Images/tx.gif";
				image1.Height = 7;
				image1.Width = (int)Txpercent;
				image1.BorderColor = System.Drawing.Color.Black;
				image1.BorderWidth = 1;
				e.Row.Cells[8].Controls.Add(image1);
            }
            
            if (Txpercent < 50)
            {
				Image image11 = new Image();
	            image11.ImageUrl = "~/Images/white.gif";
				image11.Height = 7;
				image11.Width = 50 - (int)Txpercent;
				image11.BorderColor = System.Drawing.Color.Black;
				image11.Style.Add("border-top", "1px solid black");
				image11.Style.Add("border-right", "1px solid black");
				image11.Style.Add("border-bottom", "1px solid black");
				if (Txpercent < 1)
					image11.Style.Add("border-left", "1px solid black");
				e.Row.Cells[8].Controls.Add(image11);
            }
            
            Label labTx = new Label();
            double TotalTxMb = TotalTx / (1024 * 1024);
            labTx.Text = TotalTxMb.ToString(Resources.lorvonor.MbFormatString);
            e.Row.Cells[9].Controls.Add(labTx);
			e.Row.Cells[10].ToolTip = Resources.lorvonor.Rep_BtnNetStatToolTip;
        }
		else if (e.Row.RowType == DataControlRowType.Footer)
		{
			// Merges footer cells exactly like the header, then fills them with the period sums
			// from the hidden fields. BindMaxValues writes these sums only for the traffic report.
			e.Row.Cells[0].ColumnSpan = 2;
			e.Row.Cells.RemoveAt(1);
			e.Row.Cells[0].Text = Resources.lorvonor.Rep_Total;
            e.Row.Cells[1].ColumnSpan = 4;
			e.Row.Cells.RemoveAt(4);
			e.Row.Cells.RemoveAt(3);
			e.Row.Cells.RemoveAt(2);
			double allRxByteInPeriod = double.Parse(hfSummRx.Value);
			double allRxMbInPeriod = allRxByteInPeriod / (1024 * 1024);
			e.Row.Cells[1].Text = allRxMbInPeriod.ToString(Resources.lorvonor.MbFormatString);
			double allCachedInPeriod = double.Parse(hfSummCache.Value);
			double allCachedMbInPeriod = allCachedInPeriod / (1024 * 1024);
			e.Row.Cells[2].Text = allCachedMbInPeriod.ToString(Resources.lorvonor.MbFormatString);
			double allSMTPInPeriod = double.Parse(hfSummMail.Value);
			double allSMTPMbInPeriod = allSMTPInPeriod / (1024 * 1024);
			e.Row.Cells[3].Text = allSMTPMbInPeriod.ToString(Resources.lorvonor.MbFormatString);
            e.Row.Cells[4].ColumnSpan = 3;
			e.Row.Cells.RemoveAt(6);
			e.Row.Cells.RemoveAt(5);
			double allTxByteInPeriod = double.Parse(hfSummTx.Value);
			double allTxMbInPeriod = allTxByteInPeriod / (1024 * 1024);
			e.Row.Cells[4].Text = allTxMbInPeriod.ToString(Resources.lorvonor.MbFormatString);
		}
	}
	
	/// <summary>
	/// Re-validates the date boxes and rebuilds the current report, or hides the panel when they
	/// fail.
	/// </summary>
	protected void gvRepTraf_PageIndexChanging(Object sender, GridViewPageEventArgs e)
	{
		Validate();
        if (Page.IsValid)
        {
        	pTrafRep.Visible = true;
        	ShowRep();
        }
        else
        {
            pTrafRep.Visible = false;
        }
	}
	
	/// <summary>
	/// Renders the per-host grid. The header gets texts in six cells. Each data row gets a 50-pixel
	/// bar in cell 0 against MaxRx or MaxTx depending on hfRepType, a link in cell 1, megabyte text
	/// in cells 3 and 4, a cost percentage in cell 5 and an activity span in cell 6.
	/// </summary>
	protected void gvRepNetStat_RowDataBound(Object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowType == DataControlRowType.Header) 
		{
			e.Row.Cells[1].Text = Resources.lorvonor.Rep_Host;
			e.Row.Cells[2].Text = Resources.lorvonor.Rep_Protocol;
			e.Row.Cells[3].Text = Resources.lorvonor.Rep_RxTitle;
			e.Row.Cells[4].Text = Resources.lorvonor.Rep_TxTitle;
			e.Row.Cells[5].Text = Resources.lorvonor.Rep_CostAttr;
			e.Row.Cells[6].Text = Resources.lorvonor.Rep_Period;
		}
		else if (e.Row.RowType == DataControlRowType.DataRow)
		{
			string sRx = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_Rx");
            double byteRx = double.Parse(sRx);
            string sTx = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_Tx");
            double byteTx = double.Parse(sTx);
            
            // If hfRepType is neither value, the share stays 0 and only the white outline is
            // drawn.
            double RxTxpercent = 0;
            Image image0 = new Image();
            if (hfRepType.Value == "NetStatRx") 
            {
            	double hMaxRx = double.Parse(hfMaxRx.Value);
				RxTxpercent = 50 * byteRx / hMaxRx;
				image0.ImageUrl = "~/Images/rx.gif";
			}
			else if (hfRepType.Value == "NetStatTx") 
			{
				double hMaxTx = double.Parse(hfMaxTx.Value);
				RxTxpercent = 50 * byteTx / hMaxTx;
				image0.ImageUrl = "~/Images/tx.gif";
			}
            	
            if (RxTxpercent >= 1)
            {
				image0.Height = 7;
				image0.Width = (int)RxTxpercent;
				image0.BorderColor = System.Drawing.Color.Black;
				image0.BorderWidth = 1;
				e.Row.Cells[0].Controls.Add(image0);
            }
            
            if (RxTxpercent < 50)
            {
				Image image01 = new Image();
	            image01.ImageUrl = "~/Images/white.gif";
				image01.Height = 7;
				image01.Width = 50 - (int)RxTxpercent;
				image01.BorderColor = System.Drawing.Color.Black;
				image01.Style.Add("border-top", "1px solid black");
				image01.Style.Add("border-right", "1px solid black");
				image01.Style.Add("border-bottom", "1px solid black");
				if (RxTxpercent < 1)
					image01.Style.Add("border-left", "1px solid black");
				e.Row.Cells[0].Controls.Add(image01);
            }
            
            string host = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_Host");
			string port = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_PeerPort");
			if (port != "")
        	{
        		if (host.Trim().Length > 0)
        		{
					if (host.StartsWith("http://") == false)
						host = "http://" + host + ":" + port;
        		}
        		else
        		{
					string ip = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_PeerIP");
					host = "http://" + ip + ":" + port;
        		}
			}

            string shortUrl = (string)DataBinder.Eval(e.Row.DataItem, "HostInfo");
            
            HyperLink hl = new HyperLink();
            // The visible text is HTML-encoded, while NavigateUrl receives the host value built
            // above.
            hl.Text = HttpUtility.HtmlEncode(shortUrl);
            hl.NavigateUrl = host;
            hl.Target = "_blank";
            e.Row.Cells[1].Controls.Add(hl);
            
            double byteRxMb;
            // Only values of at least 1 MiB are rewritten as megabytes; smaller values keep the
            // text the bound column already put in the cell.
            if (byteRx >= 1024*1024)
            {
	            byteRxMb = byteRx / (1024 * 1024);
            	e.Row.Cells[3].Text = byteRxMb.ToString(Resources.lorvonor.MbFormatString);
            }

            double byteTxMb;
            if (byteTx >= 1024*1024)
            {
	            byteTxMb = byteTx / (1024 * 1024);
            	e.Row.Cells[4].Text = byteTxMb.ToString(Resources.lorvonor.MbFormatString);
            }
            
            string cost;
            int nCost = int.Parse(DataBinder.Eval(e.Row.DataItem, "NetStatLog_Cost").ToString());
            int nCostTx = int.Parse(DataBinder.Eval(e.Row.DataItem, "NetStatLog_CostTx").ToString());
            // Merges the receive and send cost percents. 50 and 100 give "50%/100%", 0 and 30 give
            // "30%", and equal values such as 20 and 20 give "20%".
            if (nCost != nCostTx)
            {
            	if (nCost != 0 && nCostTx != 0)
            		cost = nCost.ToString() + "%/" + nCostTx.ToString() + "%";
            	else if (nCost != 0)
            		cost = nCost.ToString() + "%";
            	else
            		cost = nCostTx.ToString() + "%";
            }
            else
            {
            	cost = nCost.ToString() + "%";
            }
            
            e.Row.Cells[5].Text = cost;
            
            string firstAct = (string)DataBinder.Eval(e.Row.DataItem, "LastWrite");
            string lastAct = (string)DataBinder.Eval(e.Row.DataItem, "LastActive");
            e.Row.Cells[6].Text = firstAct + " - " + lastAct;
		}
	}

	/// <summary>
	/// Rebuilds the current report from hfRepType and hfNetStatDate.
	/// </summary>
	protected void gvRepNetStat_PageIndexChanging(Object sender, GridViewPageEventArgs e)
	{
		ShowRep();
	}
	
	/// <summary>
	/// Refills the user list for the newly chosen group. Page_Load in this request has already used
	/// the previous user selection.
	/// </summary>
	protected void ddlUserGroup_SelectedIndexChanged(object sender, EventArgs e)
	{
		FormUserList(ddlUserGroup.SelectedValue);
	}
	
	/// <summary>
	/// Saves the selected user in the session, so later requests use it over the dropdown. The
	/// summary is rebound before the report so that the flags match the new user.
	/// </summary>
	protected void btnChoose_Click(Object sender, EventArgs e)
	{
		string s = ddlFChAbon.SelectedValue;
		if (Page.IsValid)
		{
			Session["ClientGUID"] = s;
			UserID = s;
			BindUserInfo();
			ShowRep();
		}
	}
}
