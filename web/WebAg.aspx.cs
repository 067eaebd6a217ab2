/*
 * Registers a startup script that opens the agent request in a fixed-size popup window. It shows a
 * localized alert when the browser blocks the popup, and then navigates the current window away.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Schema;

public partial class WebAg : System.Web.UI.Page
{
  protected void Page_Load(object sender, EventArgs e)
  {
    {         
      // The final step drops the last ten characters of the current URL and appends Default.aspx,
      // so a URL ending in "WebAg.aspx" becomes the Default.aspx beside it.
      System.Text.StringBuilder vJavaScript = new System.Text.StringBuilder("");
      // If user request a page in T&I Agent start the program 
      // return back to the page that start or display the error
      vJavaScript.Append("win = window.open" +
                          "('/user/tiagent.xml?Request=0&RespAll=1&RespHint=1', '_blank'," +
                          " 'resizable=yes,scrollbars=yes,status=no,toolbar=no,directories=no,"  +
                          "menubar=no,width=450,height=250,left=100,top=100');" + 
                          "   if (!win) alert('" + Resources.lorvonor.Form_PopupBlockedMes + "');" +
                          "   loc_len = location.href.length;" +
                          "   location.href = location.href.substring(0, loc_len - 10) + 'Default.aspx'; ");

      Page.ClientScript.RegisterStartupScript(this.GetType(), "LoadWinFunc", vJavaScript.ToString(), true);
    }
  }
}
