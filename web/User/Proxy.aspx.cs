/*
 * Shows the signed-in billing user's proxy log for a date range in a paged grid. Page_Load fills
 * titles from resources and the tariff start from the user's state; on the first request it picks
 * a range and calls ShowRep. ShowRep fetches the log as a string, puts it into the XmlDataSource
 * and rebinds the grid, whose RowDataBound handler sets header texts and adds a link cell. The
 * button and paging handlers validate the dates, then show or hide the report panel. Serv and
 * UserID are set once per page instance and used by every call to the service.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TrafInsp;


public partial class User_Proxy : System.Web.UI.Page
{
    ITrafInspAdmin Serv = TIIdentity.Current.TIService();
    /// <summary>
    /// The GUID is upper-cased and wrapped in braces, as in "{XXXXXXXX-...}", before it is passed
    /// to the service.
    /// </summary>
    string UserID = "{" + TIIdentity.Current.UserGUID.ToString().ToUpper() + "}";

    /// <summary>
    /// Обработчик события загрузки страницы
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_UserProxy + " - \"" + TIIdentity.Current.LoginName + "\"";

        if ((Serv != null) && TIIdentity.Current.IsTIUser())
        {
            //  получить текущее состояние пользователя
            Object[] UserState = (Object[])Serv.APIGetUserState(UserID);
            // статрибуты пользователя
            Object[] UserAttrs = (Object[])Serv.APIGetAttr(APIObjectType.APIObject_User,
                                                            UserID,
                                                            new string[] { "User_ServiceMask" });

            //-----------------------------------------------------------
            TarifStartTitle.Text = Resources.lorvonor.UserTraffic_TarifStartTitle;
            // The cast throws if item 13 of the state array is not a DateTime.
            DateTime TStart = (DateTime)UserState[13];
            TarifStart.Text = TStart.ToString();

            ProxyFormTitle.Text = Resources.lorvonor.Form_ProxyFormTitle;
            FormFromDate.Text = Resources.lorvonor.Form_FromDate;
            FormToDate.Text = Resources.lorvonor.Form_ToDate;
            btnProxyStatShow.Text = Resources.lorvonor.Form_btnShowTitle;
            
            // On postbacks the entered dates stay in the text boxes, and binding is left to the
            // button and paging handlers.
            if (!Page.IsPostBack)
            {
                String RepDate = Request.QueryString["RepDate"];
                if (RepDate != null)
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot read;
                    // the range becomes that day to the next, written as short dates.
                    DateTime rep = DateTime.Parse(RepDate);
                    txbFDateStart.Text = rep.ToString("d");
                    DateTime rep2 = rep.AddDays(1);
                    txbFDateEnd.Text = rep2.ToString("d");
                    ShowRep();
                }

                // Both boxes are still empty only when no RepDate was given, so the default range
                // is today to tomorrow and ShowRep runs just once.
                if ((txbFDateStart.Text == "") && (txbFDateEnd.Text == ""))
                {
                    DateTime rep = DateTime.Now;
                    txbFDateStart.Text = rep.ToString("d");
                    DateTime rep2 = DateTime.Now.AddDays(1);
                    txbFDateEnd.Text = rep2.ToString("d");
                    ShowRep();
                }
            }


            // ошибки в датах
            valFromDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
            valFromDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
            valToDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
            valToDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
        }
        else
        {
            // Checked in order: not signed in, then no admin rights, otherwise no service or not a
            // billing user.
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
            lblNoInfo.Visible = true;

            
        }


    }

    private void ShowRep()
    {
        // The dates are re-read from the text boxes and sent as OLE Automation dates.
        String Data1 = (String)Serv.APIReadLogXML2(APILogType.ltProxy, DateTime.Parse(txbFDateStart.Text).ToOADate(), DateTime.Parse(txbFDateEnd.Text).ToOADate(), UserID, 0);

        // The first 38 characters of the returned string are dropped; a shorter string makes
        // Substring throw.
        dsRepProxy.Data = Data1.Substring(38);
        // The source is bound before the grid so that the grid reads the Data just set.
        dsRepProxy.DataBind();
        gvRepProxy.DataBind();
    }
    protected void gvRepProxy_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Column(s) names bind:
        if (e.Row.RowType == DataControlRowType.Header)
        {
            // The header is assumed to have at least seven cells, indexed 0 to 6.
            e.Row.Cells[0].Text = Resources.lorvonor.Rep_TimeTitle;
            e.Row.Cells[1].Text = Resources.lorvonor.Rep_ProxyMethodTitle;
            e.Row.Cells[2].Text = Resources.lorvonor.Rep_ProxyRespStatTitle;
            e.Row.Cells[3].Text = Resources.lorvonor.Rep_RxTitle;
            e.Row.Cells[4].Text = Resources.lorvonor.Rep_TxTitle;
            e.Row.Cells[5].Text = Resources.lorvonor.Rep_CacheReadTitle;
            e.Row.Cells[6].Text = Resources.lorvonor.Rep_RequestTitle;
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {
            String ProxyHost = "http://";
            ProxyHost += (String)DataBinder.Eval(e.Row.DataItem, "ProxyLog_Host");

            String ProxyHostPort = (String)DataBinder.Eval(e.Row.DataItem, "ProxyLog_HostPort");
            if (ProxyHostPort.Trim() != "80")
            {
                ProxyHost = ProxyHost + ":" + ProxyHostPort;
            }

            String ProxyURI = (String)DataBinder.Eval(e.Row.DataItem, "ProxyLog_RelURI");
            String URL = ProxyHost + ProxyURI;

            String ProxyURIShot = ProxyURI;
            // URIs of 40 or more characters are shown as the first 20, "..", then the last 8: 30
            // characters in all.
            if (ProxyURI.Length >= 40)
            {
                ProxyURIShot = ProxyURI.Substring(0, 20) + ".." + ProxyURI.Substring(ProxyURI.Length - 8);
            }

            String LinkName = ProxyHost + ProxyURIShot;
            HyperLink link = new HyperLink();
            // Only the visible text is HTML-encoded; the tooltip and target keep the full URL.
            link.Text = HttpUtility.HtmlEncode(LinkName);
            link.ToolTip = URL;
            link.NavigateUrl = URL;
            link.Target = "_blank";

            e.Row.Cells[6].Controls.Add(link);
        }
    }
    protected void btnProxyStatShow_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            pProxyRep1.Visible = true;
            // A new range starts on the first page, since the old page index may not exist for it.
            gvRepProxy.PageIndex = 0;
            ShowRep();
        }
        else
        {
            pProxyRep1.Visible = false;
        }
    }
    protected void gvRepProxy_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Validate runs first because reading Page.IsValid throws when validation has not run in
        // this request.
        Validate();
        if (Page.IsValid)
        {
            pProxyRep1.Visible = true;
            ShowRep();
        }
        else
        {
            pProxyRep1.Visible = false;
        }
    }
}
