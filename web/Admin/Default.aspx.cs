/*
 * An admin start page: if the service connection exists and the signed-in identity has an admin
 * level, it shows the admin's name, level and role and a grid of tariff groups; otherwise it shows
 * one explanatory message. Each group's billing settings are fetched from the service, formatted
 * into attributes on an XML list, and a final row for users outside any group is built from the
 * billing-root defaults. Selecting a group builds a second XML list of that group's users with
 * state and attributes, and feeds it to the clients grid. Row-bound handlers set header texts,
 * merge and colour cells. Picking a user or its AddCash command stores the GUID in
 * Session["ClientGUID"] and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Drawing;
using LorvoNor;
using TrafInsp;

public partial class Admin_Default : System.Web.UI.Page
{
	/// <summary>
	/// Obtained when the page object is created, before Page_Load runs; Page_Load only builds the
	/// lists when this is non-null.
	/// </summary>
	ITrafInspAdmin Serv = TIIdentity.Current.TIService();


	protected void Page_Load(object sender, EventArgs e)
	{
		Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_AdminDefault + " - \"" + TIIdentity.Current.LoginName + "\"";

		// Both a service connection and a non-None admin level are required; failing either falls
		// through to the message selection below.
		if(Serv!=null && TIIdentity.Current.AdminLevel != TIIdentity.AdminLevels.None)
		{
			lblNoInfo.Visible = false;
			AdmTitle.Text         = Resources.lorvonor.AdminDefault_Title;
			AdmNameTitle.Text     = Resources.lorvonor.AdminDefault_AdminNameTitle;
			AdmName.Text          = TIIdentity.Current.LoginName;
			AdmLevelTitle.Text    = Resources.lorvonor.AdminDefault_AdminLevelTitle;
			// An admin level not matched by these three branches leaves AdmLevel.Text as it was.
			if( TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.Admin )
				AdmLevel.Text = Resources.lorvonor.AdminDefault_AdminLevel_Admin;
			else if( TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.SimpleAdmin )
				AdmLevel.Text = Resources.lorvonor.AdminDefault_AdminLevel_Cashier;
			else if( TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.ManagerAdmin )
				AdmLevel.Text = Resources.lorvonor.AdminDefault_AdminLevel_Manager;
			AdmRoleTitle.Text     = Resources.lorvonor.AdminDefault_AdminRoleTitle;
			AdmRole.Text          = TIIdentity.Current.Role;
										
			FormGroupList();
			// Returning here keeps lblNoInfo hidden and skips the message selection below.
			return;
		}

		// Checked in order: not signed in, then a signed-in TI user who is not an admin, and
		// otherwise the no-data text, which also covers an admin whose service connection is null.
		if( !TIIdentity.Current.IsAuthenticated )
			lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
		else if(TIIdentity.Current.IsTIUser())
			lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIAdmin1 + " " + TIIdentity.Current.LoginName + " " + Resources.lorvonor.NoInfo_NotTIAdmin2;
		else
			lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;

		lblNoInfo.Visible = true;
	}


	private void FormGroupList()
	{
		XmlDocument doc = new XmlDocument();
		// The XML returned as a string is parsed, and every UserGroupItem element gets the display
		// attributes added below; these become the columns bound to gvTarGroups.
		doc.LoadXml((string)Serv.APIGetListXML(APIListType.APIList_UserGroup, null, null, 0));
		XmlNodeList g = doc.GetElementsByTagName("UserGroupItem");

		for(int i=0; i<g.Count; i++)
		{
			string GUID = g.Item(i).Attributes.GetNamedItem("GUID").Value;
			// The position of each name fixes the index read from gprops below: 0 bill type, 1
			// price, 2 time price, 3 traffic exclusion, 4 credit, 5 cache cost, 6 mail cost, 7
			// initial cash, 8 note, 9 currency, 10 daily-time flag.
			object[] gprops = (object[])Serv.APIGetAttr(APIObjectType.APIObject_UserGroup, GUID, new string[] {
				"Group_BillType", 
				"Group_Price", 
				"Group_PriceTime", 
				"Group_TrafExclude", 
				"Group_Credit", 
				"Group_ProxyCacheCost", 
				"Group_MailCost", 
				"Group_Cash0", 
				"Group_Note",
				"Group_Currency",
				"Group_TimeDaily"
			});
			string curr = (string)gprops[9];
			XmlAttribute at;
			at = doc.CreateAttribute("BillType");
			at.Value = PubFunc.BillTypeAsStr((int)gprops[0]);
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("Price");
			double price = (double)gprops[1];
			// The amount goes through CurFormatString and is followed by a space and the group's
			// currency, e.g. 2.5 with currency "EUR" gives the formatted 2.5, a space, then EUR.
			at.Value = price.ToString(Resources.lorvonor.CurFormatString) + " " + curr;
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("PriceTime");
			double pt = (double)gprops[2];
			// Zero is shown as the Tarif_No text; gvTarGroups_RowDataBound compares against that
			// same text to decide whether to add the TimeDays note.
			if(pt == 0.0)
				at.Value = Resources.lorvonor.Tarif_No;
			else
				at.Value = pt.ToString(Resources.lorvonor.CurFormatString) + " " + curr;
			g.Item(i).Attributes.Append(at);
			// Not given a column of its own; gvTarGroups_RowDataBound merges it into the PriceTime
			// cell.
			at = doc.CreateAttribute("TimeDays");
			bool td = (bool)gprops[10];
			if(!td)
				at.Value = Resources.lorvonor.UserDefault_PriceTimeInfo0;
			else
				at.Value = Resources.lorvonor.UserDefault_PriceTimeInfo1;
			g.Item(i).Attributes.Append(at);

			at = doc.CreateAttribute("TrafExclude");
			double te = (double)gprops[3];
			if(te == 0.0)
				at.Value = Resources.lorvonor.Tarif_No;
			else
				at.Value = te.ToString(Resources.lorvonor.CurFormatString) + " " + Resources.lorvonor.Tarif_Mb;
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("Credit");
			double cr = (double)gprops[4];
			if(cr == 0.0)
				at.Value = Resources.lorvonor.Tarif_No;
			else
				at.Value = cr.ToString(Resources.lorvonor.CurFormatString) + " " + curr;
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("ProxyCacheCost");
			int cc = (int)gprops[5];
			// Stored as a whole-number percentage, e.g. 50 becomes "50%".
			at.Value = cc.ToString() + "%";
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("MailCost");
			int mc = (int)gprops[6];
			at.Value = mc.ToString() + "%";
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("Cash0");
			double c0 = (double)gprops[7];
			at.Value = c0.ToString(Resources.lorvonor.CurFormatString) + " " + curr;
			g.Item(i).Attributes.Append(at);
			at = doc.CreateAttribute("Note");
			at.Value = (string)gprops[8];
			g.Item(i).Attributes.Append(at);
		}

		// Relies on the root element of the returned list being UserGroupList; the extra row is
		// appended to it.
		XmlNode L    = doc.SelectSingleNode("UserGroupList");
		// The extra row has an empty GUID, which FormUserList reads as "users with no group", and
		// the Admin_OutOfGroup name, which gvTarGroups_SelectedIndexChanged uses to pick its
		// caption.
		XmlElement e = doc.CreateElement("UserGroupItem");
		XmlAttribute a;
		a = doc.CreateAttribute("GUID");
		a.Value = "";
		e.Attributes.Append(a);
		a = doc.CreateAttribute("DisplayName");
		a.Value = Resources.lorvonor.Admin_OutOfGroup;
		e.Attributes.Append(a);

		// Same index layout as the group query for indexes 0–7, 9 and 10, so the formatting below
		// mirrors the loop above.
		object[] props = (object[])Serv.APIGetAttr(APIObjectType.APIObject_BillingRoot, "", new string[] {
			"BillCommon_BillType", 
			"BillCommon_Price", 
			"BillCommon_PriceTime", 
			"BillCommon_TrafExclude", 
			"BillCommon_Credit", 
			"BillCommon_ProxyCacheCost", 
			"BillCommon_MailCost", 
			"BillCommon_Cash0", 
			"BillCommon_TxTraffCorr", 
			"BillCommon_Currency",
			"BillCommon_TimeDaily"
		});
		string props_curr = (string)props[9];
		a = doc.CreateAttribute("BillType");
		a.Value = PubFunc.BillTypeAsStr((int)props[0]);
		e.Attributes.Append(a);
		a = doc.CreateAttribute("Price");
		double ge_price = (double)props[1];
		a.Value = ge_price.ToString(Resources.lorvonor.CurFormatString) + " " + props_curr;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("PriceTime");
		double ge_pt = (double)props[2];
		if(ge_pt == 0.0)
			a.Value = Resources.lorvonor.Tarif_No;
		else
			a.Value = ge_pt.ToString(Resources.lorvonor.CurFormatString) + " " + props_curr;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("TimeDays");
		bool ge_td = (bool)props[10];
		if(!ge_td)
			a.Value = Resources.lorvonor.UserDefault_PriceTimeInfo0;
		else
			a.Value = Resources.lorvonor.UserDefault_PriceTimeInfo1;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("TrafExclude");
		double ge_te = (double)props[3];
		if(ge_te == 0.0)
			a.Value = Resources.lorvonor.Tarif_No;
		else
			a.Value = ge_te.ToString(Resources.lorvonor.CurFormatString) + " " + Resources.lorvonor.Tarif_Mb;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("Credit");
		double ge_cr = (double)props[4];
		if(ge_cr == 0.0)
			a.Value = Resources.lorvonor.Tarif_No;
		else
			a.Value = ge_cr.ToString(Resources.lorvonor.CurFormatString) + " " + props_curr;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("ProxyCacheCost");
		int ge_cc = (int)props[5];
		a.Value = ge_cc.ToString() + "%";
		e.Attributes.Append(a);
		a = doc.CreateAttribute("MailCost");
		int ge_mc = (int)props[6];
		a.Value = ge_mc.ToString() + "%";
		e.Attributes.Append(a);
		a = doc.CreateAttribute("Cash0");
		double ge_c0 = (double)props[7];
		a.Value = ge_c0.ToString(Resources.lorvonor.CurFormatString) + " " + props_curr;
		e.Attributes.Append(a);
		a = doc.CreateAttribute("Note");
		// The defaults row has no note of its own, so Note is empty.
		a.Value = "";
		e.Attributes.Append(a);
		// Appended after all groups, so this row is always last in the grid.
		L.AppendChild(e);

		// The whole document is serialized into the data source; the source is bound before the
		// grid that reads from it.
		dsTarGroups.Data = doc.InnerXml;
		dsTarGroups.DataBind();
		gvTarGroups.DataBind();
	}


	/// <summary>
	/// Builds the users of one group; an empty GroupGUID selects the users that have no group.
	/// </summary>
	private void FormUserList(string GroupGUID)
	{
		XmlDocument doc = new XmlDocument();
		// Starting from an empty UserList root lets both branches below bind valid XML, so an
		// empty list clears whatever the grid showed before.
		doc.LoadXml("<UserList/>");

		// Each element is a per-user array: 0 display name, 1 user GUID, 2 group GUID (null when
		// the user has no group), 3 default-settings flag.
		object[] g = (object[])Serv.APIGetBillProp(APIObjectType.APIObject_User, GroupGUID);
		if(g != null)
		{
			for(int i=0; i <= g.GetUpperBound(0); i++)
			{
				object[] gprops = (object[])g[i];
				string UserGUID = (string)gprops[1];
				string UGGUID = (string)gprops[2];
				// With a group GUID every returned entry is kept; with "" only entries whose group
				// GUID is null pass, e.g. for GroupGUID "" an entry with UGGUID "abc" is skipped.
				if(GroupGUID != "" || (GroupGUID == "" && UGGUID == null))
				{
					// Each user kept costs two more service calls, one for state and one for
					// attributes.
					object[] State = (object[])Serv.APIGetUserState(UserGUID);
					object[] aProps = (object[])Serv.APIGetAttr(APIObjectType.APIObject_User, UserGUID, new string[] {
						"User_LogonName",
						"User_EMail", 
						"User_Note", 
						"User_Currency",
						"User_LastLogonTime",
						"User_IPAddr",
						"User_ClientIP"
					});

					XmlNode root = doc.DocumentElement;
					XmlElement e = doc.CreateElement("UserItem");
					XmlAttribute a;

					a = doc.CreateAttribute("GUID");
					a.Value = UserGUID;
					e.Attributes.Append(a);

					a = doc.CreateAttribute("DisplayName");
					a.Value = (string)gprops[0];
					e.Attributes.Append(a);

					a = doc.CreateAttribute("LogonName");
					string logon = (string)aProps[0];
					// An empty logon name falls back to User_IPAddr (aProps[5]).
					if(logon != "")
						a.Value = logon;
					else
						a.Value = (string)aProps[5];
					e.Attributes.Append(a);

					a = doc.CreateAttribute("BillState");
					// State indexes read here: 10 bill state, 9 blocked, 11 block reason, 19
					// balance, 8 cash, 3 access type.
					int BillState = (int)State[10];
					a.Value = PubFunc.UserStateAsStr(BillState);
					e.Attributes.Append(a);

					// The raw codes are kept beside the display text because
					// gvClients_RowDataBound compares codes, not text.
					a = doc.CreateAttribute("BillStateCode");
					a.Value = BillState.ToString();
					e.Attributes.Append(a);					

					a = doc.CreateAttribute("Blocked");
					bool blk = (bool)State[9];
					a.Value = blk.ToString();
					e.Attributes.Append(a);	

					a = doc.CreateAttribute("BlockReason");
					int BlockReason = (int)State[11];
					a.Value = PubFunc.BlockReasonAsStr(BlockReason);
					e.Attributes.Append(a);

					a = doc.CreateAttribute("BlockReasonCode");
					a.Value = BlockReason.ToString();
					e.Attributes.Append(a);

					a = doc.CreateAttribute("Balance");
					double cr = (double)State[19];
					// Written with the current culture's ToString and parsed back with
					// double.Parse in gvClients_RowDataBound, where the currency formatting is
					// applied.
					a.Value = cr.ToString();
					e.Attributes.Append(a);
					a = doc.CreateAttribute("Cash");
					double csh = (double)State[8];
					a.Value = csh.ToString();
					e.Attributes.Append(a);
					a = doc.CreateAttribute("Currency");
					a.Value = (string)aProps[3];
					e.Attributes.Append(a);

					a = doc.CreateAttribute("AccessType");
					a.Value = PubFunc.UserAccessTypeAsStr((int)State[3]);

					e.Attributes.Append(a);

					a = doc.CreateAttribute("DefaultSettings");
					bool prop = (bool)gprops[3];
					if(prop)
						a.Value = Resources.lorvonor.Admin_TarifDef;
					else
						a.Value = Resources.lorvonor.Admin_TarifNoDef;
					
					e.Attributes.Append(a);

					a = doc.CreateAttribute("LastLogonTime");
					// Any value that is not a boxed DateTime, null included, makes the cast throw,
					// and the Admin_NoData text is shown instead.
					try
					{
						DateTime t = (DateTime)aProps[4];
						a.Value = t.ToString();
					}
					catch
					{
						a.Value = Resources.lorvonor.Admin_NoData;
					}
					e.Attributes.Append(a);

					a = doc.CreateAttribute("LastIP");
					a.Value = (string)aProps[6];
					e.Attributes.Append(a);

					a = doc.CreateAttribute("Note");
					a.Value = (string)aProps[2];
					e.Attributes.Append(a);					

					root.AppendChild(e);
				}
			}
			dsClients.Data = doc.InnerXml;
		}
		else
		{
			dsClients.Data = doc.InnerXml;
		}

		// Data source first, then grid, as in FormGroupList.
		dsClients.DataBind();
		gvClients.DataBind();
	}


	protected void gvTarGroups_RowDataBound(Object sender, GridViewRowEventArgs e)
	{
		// Header texts for the ten columns, indexes 0–9.
		if(e.Row.RowType == DataControlRowType.Header)
		{
			e.Row.Cells[0].Text = Resources.lorvonor.UserDefault_TarifGroupe;
			e.Row.Cells[1].Text = Resources.lorvonor.UserDefault_TarifBillType;
			e.Row.Cells[2].Text = Resources.lorvonor.UserDefault_TrafCostTab1 + " " + Resources.lorvonor.Tarif_Mb;
			e.Row.Cells[3].Text = Resources.lorvonor.UserDefault_PriceTimeTitle;
			e.Row.Cells[4].Text = Resources.lorvonor.UserDefault_TarExTitle;
			e.Row.Cells[5].Text = Resources.lorvonor.UserDefault_TarifCreditTitle;
			e.Row.Cells[6].Text = Resources.lorvonor.Admin_GrCashePrice;
			e.Row.Cells[7].Text = Resources.lorvonor.Admin_GrSMTPPrice;
			e.Row.Cells[8].Text = Resources.lorvonor.Admin_GrCash0;
			e.Row.Cells[9].Text = Resources.lorvonor.Admin_GrNote;
			return;
		}

		if(e.Row.RowType == DataControlRowType.DataRow)
		{
			string pt = (string)DataBinder.Eval(e.Row.DataItem, "PriceTime");
			// Only a real time price, not the Tarif_No text, gets the daily-time note added below
			// it in smaller type; the cell text is raw HTML.
			if(pt != Resources.lorvonor.Tarif_No)
			{
				string td = (string)DataBinder.Eval(e.Row.DataItem, "TimeDays");
				e.Row.Cells[3].Text = pt + "<font size='-2'><br/>" + td + "</font>";
			}
		}
	}
	
	protected void gvTarGroups_SelectedIndexChanged(object sender, EventArgs e)
	{
		string GroupGUID = (string)gvTarGroups.SelectedDataKey.Value;
		string GroupName = (string)((System.Collections.IDictionary)gvTarGroups.SelectedDataKey.Values)["DisplayName"];
		// The defaults row is recognised by its localized display name, so any group with exactly
		// that name is captioned the same way.
		if(GroupName != Resources.lorvonor.Admin_OutOfGroup)
			gvClients.Caption = "<tr><td colspan='11' class='lbtitle'>" + Resources.lorvonor.Admin_TarGr + " " + GroupName + "</td></tr>";
		else
			gvClients.Caption = "<tr><td colspan='11' class='lbtitle'>" + GroupName + "</td></tr>";

		pClients.Visible = true;

		// The GUID is "" for the defaults row, which FormUserList turns into the no-group filter.
		FormUserList(GroupGUID);
	}
	
	protected void gvClients_RowDataBound(Object sender, GridViewRowEventArgs e)
	{
		if(e.Row.RowType == DataControlRowType.Header)
		{
			e.Row.Cells[0].Text = Resources.lorvonor.UserDefault_UserNameTitle;
			e.Row.Cells[1].Text = Resources.lorvonor.Admin_UserLogin;
			e.Row.Cells[2].Text = Resources.lorvonor.Admin_UserStatus;

			// Header cells 3 and 4 are merged over balance, so every later header cell moves down
			// one index: header cell 4 sits above data cell 5, and header cell 9 sits above data
			// cell 10.
			e.Row.Cells[3].ColumnSpan = 2;
			e.Row.Cells.RemoveAt(4);
			e.Row.Cells[3].Text = Resources.lorvonor.UserDefault_TarifBalanceTitle;

			e.Row.Cells[4].Text = Resources.lorvonor.Admin_UserCashSum;
			e.Row.Cells[5].Text = Resources.lorvonor.UserDefault_UserAccessTypeTitle;
			e.Row.Cells[6].Text = Resources.lorvonor.Admin_UserLastLogonTime;
			e.Row.Cells[7].Text = Resources.lorvonor.Admin_UserLastIP;
			e.Row.Cells[8].Text = Resources.lorvonor.Admin_UserTariffication;
			e.Row.Cells[9].Text = Resources.lorvonor.Admin_GrNote;
			return;
		}


		if(e.Row.RowType == DataControlRowType.DataRow)
		{
			string BillState     = (string)DataBinder.Eval(e.Row.DataItem, "BillStateCode");
			string BillBlkReason = (string)DataBinder.Eval(e.Row.DataItem, "BlockReasonCode");
			// && binds tighter than ||: red for state 2, or for state 0 unless the block reason is
			// 5; green for state 1. State "0" with reason "5", or any other state, keeps the
			// default style.
			if(BillState == "0" && BillBlkReason != "5" || BillState == "2")
			{
				e.Row.Cells[0].CssClass = "lred3";
				e.Row.Cells[1].CssClass = "lred3";
				e.Row.Cells[2].CssClass = "lred3";
				e.Row.Cells[2].ForeColor = System.Drawing.Color.Red;
			}
			else if(BillState == "1")
			{
				e.Row.Cells[0].CssClass = "lgreen3";
				e.Row.Cells[1].CssClass = "lgreen3";
				e.Row.Cells[2].CssClass = "lgreen3";
				e.Row.Cells[2].ForeColor = System.Drawing.Color.Green;
			}

			string Curr         = (string)DataBinder.Eval(e.Row.DataItem, "Currency");
			double Balance      = double.Parse((string)DataBinder.Eval(e.Row.DataItem, "Balance"));
			e.Row.Cells[3].Text = Balance.ToString(Resources.lorvonor.CurFormatString) + " " + Curr;
			// A zero balance keeps the default colour.
			if(Balance < 0.0)
				e.Row.Cells[3].ForeColor = System.Drawing.Color.Red;
			else if(Balance > 0.0)
				e.Row.Cells[3].ForeColor = System.Drawing.Color.Green;
			
			double Cash         = double.Parse((string)DataBinder.Eval(e.Row.DataItem, "Cash"));
			// Cash goes in data cell 5, which sits under the header cell labelled
			// Admin_UserCashSum after the merge above.
			e.Row.Cells[5].Text = Cash.ToString(Resources.lorvonor.CurFormatString) + " " + Curr;
		}
	}
	protected void gvClients_SelectedIndexChanged(object sender, EventArgs e)
	{
		string UserGUID = (string)gvClients.SelectedDataKey.Value;
		// Users.aspx receives the chosen user through this session key; Redirect(url) ends the
		// current response.
		Session["ClientGUID"] = UserGUID;
		Response.Redirect("Users.aspx");
	}
	protected void gvClients_RowCommand(object sender, GridViewCommandEventArgs e)
	{
		if(e.CommandName == "AddCash")
		{
			// The command argument is taken as the client GUID and handed to Add_cash.aspx through
			// the same session key.
			Session["ClientGUID"] = e.CommandArgument.ToString();
			Response.Redirect("Add_cash.aspx");
		}
	}
}
