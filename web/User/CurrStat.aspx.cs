/*
 * Shows the signed-in user's current network statistics. ShowRep fetches one XML string from the
 * service object and copies the root's maximum receive and send byte counts into hidden fields. It
 * then binds that same XML to the grid. Page load (once the service and user checks pass), paging
 * and the refresh button all go through ShowRep. Because the hidden fields are set before the grid
 * binds, the row handler can read them. That handler rebuilds each data row as a receive bar, a
 * host link, protocol text, megabyte sizes, a percent cost and a time range.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Drawing;
using Resources;
using TrafInsp;

public class User_CurrStat : System.Web.UI.Page
{
    /// <summary>
    /// These fields carry the root maxima, as raw strings, from BindMaxValues to every RowDataBound
    /// call of the same bind.
    /// </summary>
    protected HiddenField hfMaxRx;
    protected HiddenField hfMaxTx;
    protected XmlDataSource dsRepNetStat;
    protected Button btnRefresh;
    protected GridView gvRepNetStat;
    protected Panel pCurrNetStat;

    /// <summary>
    /// Both fields are set when the page instance is created, before Page_Load runs. UserID is the
    /// user GUID in upper case and wrapped in braces.
    /// </summary>
    ITrafInspAdmin Serv = TIIdentity.Current.TIService();
    string UserID = "{" + TIIdentity.Current.UserGUID.ToString().ToUpper() + "}";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Serv != null && TIIdentity.Current.IsTIUser())
        {
            Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_UserCurrStat + " - \"" + TIIdentity.Current.LoginName + "\"";
            btnRefresh.Text = Resources.lorvonor.Form_btnRefreshText;
            gvRepNetStat.Caption = Resources.lorvonor.MasterMenu_UserCurrStat;
            // Wrapping the caption in a seven-column row makes the title render as a full-width
            // row styled with lbtitle.
            gvRepNetStat.Caption = "<tr><td colspan='7' class='lbtitle'>" + gvRepNetStat.Caption + "</td></tr>";
            ShowRep();
            gvRepNetStat.Visible = true;
        }
	}

	void ShowRep()
	{
        string TrafXmlData = Serv.APIGetNetStat(3, UserID);
        // This must run before gvRepNetStat.DataBind, because the row handler parses hfMaxRx and
        // hfMaxTx for each data row.
        BindMaxValues(TrafXmlData);
        dsRepNetStat.Data = TrafXmlData;
        dsRepNetStat.DataBind();
        gvRepNetStat.DataBind();
    }

    private void BindMaxValues(string TrafXmlData)
    {
        XmlDocument xdoc = new XmlDocument();
        xdoc.LoadXml(TrafXmlData);
        System.Xml.XmlNode root = xdoc.DocumentElement;
        if (root != null)
        {
            hfMaxRx.Value = root.Attributes.GetNamedItem("MaxRxBytes").Value;
            hfMaxTx.Value = root.Attributes.GetNamedItem("MaxTxBytes").Value;
        }
    }

    /// <summary>
    /// Paging fetches and binds fresh data through ShowRep, just as load and refresh do.
    /// </summary>
    protected void gvRepNetStat_PageIndexChanging(object sender, GridViewPageEventArgs e)
	{
		ShowRep();
	}

    protected void gvRepNetStat_RowDataBound(object sender, GridViewRowEventArgs e)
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
            string strRx = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_Rx");
            double dRx = double.Parse(strRx);
            string strTx = (string)DataBinder.Eval(e.Row.DataItem, "NetStatLog_Tx");
            double dTx = double.Parse(strTx);
            double d = 0;
            System.Web.UI.WebControls.Image theViewImg = new System.Web.UI.WebControls.Image();
            double maxrx = double.Parse(hfMaxRx.Value);
            double maxtx = double.Parse(hfMaxTx.Value);

            theViewImg.ImageUrl = "~/Images/rx.gif";
            // d scales the received bytes to a bar of at most 50 pixels against the maximum. For
            // example, dRx 250 with maxrx 1000 gives d 12.5, so rx.gif is 12 wide and the white
            // filler is 38, for 50 in total.
            d = dRx / maxrx * 50;
            if (d >= 1)
            {
                theViewImg.Height = 7;
                if (d <= 50)
                {
                    theViewImg.Width = (int)d;
                } else
                {
                    theViewImg.Width = 50;
                }
                theViewImg.BorderColor = Color.Black;
                theViewImg.BorderWidth = 1;
                e.Row.Cells[0].Controls.Add(theViewImg);
            }
            // When d is below 1, only the filler is drawn, at full width 50 and with its own left
            // border. When d is 50 or more, the bar is capped at 50 and no filler is added.
            if (d < 50)
            {
                theViewImg = new System.Web.UI.WebControls.Image();
                theViewImg.ImageUrl = "~/Images/white.gif";
                theViewImg.Height = 7;
                theViewImg.Width = (int)(50 - (int)d);
                theViewImg.BorderColor = Color.Black;
                theViewImg.Style.Add("border-top", "1px solid black");
                theViewImg.Style.Add("border-right", "1px solid black");
                theViewImg.Style.Add("border-bottom", "1px solid black");
                if (d < 1)
                {
                    theViewImg.Style.Add("border-left", "1px solid black");
                }
                e.Row.Cells[0].Controls.Add(theViewImg);
            }


            //теперь хост
            bool httpinuse = true;
            // The host falls back from HTTPHost to Host to PeerIP, where "" and "???" both count
            // as missing. httpinuse is cleared on the PeerIP fallback, so the IP is not appended a
            // second time.
            string strHost = (string)DataBinder.Eval(e.Row.DataItem, "HTTPHost");
            if (strHost == "" || strHost == "???")
            {
                strHost = (string)DataBinder.Eval(e.Row.DataItem, "Host");
            }
            if (strHost == "" || strHost == "???")
            {
                httpinuse = false;
                strHost = (string)DataBinder.Eval(e.Row.DataItem, "PeerIP");
            }
            string strHostPort = (string)DataBinder.Eval(e.Row.DataItem, "PeerPort");
            string strURL = strHost;
            if (strHost.Trim().Length > 0)
            {
                if (!strHost.StartsWith("http://"))
                {
                    strURL = "http://" + strHost;
                }
                if (strHostPort != "")
                {
                    strHost = strHost + ":" + strHostPort;
                    strURL = strURL + ":" + strHostPort;
                }
                if (httpinuse)
                {
                    strHost = strHost + " <" + (string)DataBinder.Eval(e.Row.DataItem, "PeerIP") + ">";
                }
            }

            //ссылка на хост
            HyperLink HttpLink = new HyperLink();
            // Encoding is needed because the text can hold the angle brackets around the peer IP.
            HttpLink.Text = HttpUtility.HtmlEncode(strHost);
            HttpLink.NavigateUrl = strURL;
            HttpLink.Target = "_blank";
            e.Row.Cells[1].Controls.Add(HttpLink);

            //обработка протокола
            int intProto = int.Parse(e.Row.Cells[2].Text);
            string strProto = Serv.APIIPProtoAsString(intProto);
            string strDirection = (string)DataBinder.Eval(e.Row.DataItem, "Direction");
            // Direction "2" becomes " > " and "1" becomes " < ". Any other non-blank value is kept
            // as given. Port 80 also adds "/HTTP", so protocol name P going out to 80 reads
            // "P/HTTP > 80".
            if (strDirection.Trim().Length > 0)
            {
                if (strDirection == "2")
                {
                    strDirection = " > ";
                }
                else if (strDirection == "1")
                {
                    strDirection = " < ";
                }
                if (strHostPort != "")
                {
                    if (strHostPort == "80")
                    {
                        strProto = strProto + "/HTTP" + strDirection + strHostPort;
                    }
                    else
                    {
                        strProto = strProto + strDirection + strHostPort;
                    }
                }
            }
            // UDP on ports 123, 137 or 138 gets " port - port" appended after any direction text.
            // Without direction text, a known port is shown as " > port".
            if (intProto == (int)TINetProtocols.TI_IPPROTO_UDP && (strHostPort == "123" || strHostPort == "137" || strHostPort == "138"))
            {
                strProto = strProto + " " + strHostPort + " - " + strHostPort;
            }
            else if (strDirection == "" && strHostPort != "")
            {
                strProto = strProto + " > " + strHostPort;
            }
            
            e.Row.Cells[2].Text = HttpUtility.HtmlEncode(strProto);

            //объем трафика
            if (dRx >= 1048576)
            {
                double mb = dRx / 1048576;
                e.Row.Cells[3].Text = mb.ToString(Resources.lorvonor.MbFormatString);
            }
            if (dTx >= 1048576)
            {
                double mb = dTx / 1048576;
                e.Row.Cells[4].Text = mb.ToString(Resources.lorvonor.MbFormatString);
            }

            //стоимость трафика
            if (e.Row.Cells[5].Text == "" || e.Row.Cells[5].Text == "&nbsp;")
            {
                string cst = (string)DataBinder.Eval(e.Row.DataItem, "TxCost");
                if (cst != "" && cst != "&nbsp;")
                {
                    e.Row.Cells[5].Text = HttpUtility.HtmlEncode(cst);
                }
                else
                {
                    e.Row.Cells[5].Text = "0";
                }
            }
            e.Row.Cells[5].Text += "%";

            //период наблюдения
            string strDateTime = (string)DataBinder.Eval(e.Row.DataItem, "LastWrite");
            string strDateTime2 = (string)DataBinder.Eval(e.Row.DataItem, "LastActive");
            DateTime dtFirstActive = DateTime.Parse(strDateTime);
            DateTime dtLastActive = DateTime.Parse(strDateTime2);
            // Only the time of day of LastWrite and LastActive is shown, and the dates are
            // dropped. Both are parsed with the current culture.
            e.Row.Cells[6].Text = dtFirstActive.TimeOfDay.ToString() + " - " + dtLastActive.TimeOfDay.ToString();
        }
    }

    /// <summary>
    /// Refresh goes back to the service for new data and binds it again through ShowRep.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        ShowRep();
    }
}
