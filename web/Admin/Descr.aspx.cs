/*
 * Shows the admin description page. Users with any admin level get the contents of a text file,
 * located through LangPage, rendered as HTML. Everyone else gets a label explaining why nothing is
 * shown, chosen by sign-in state and user type. The page title is set first, in both cases.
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
using Resources;
using System.Net.Mail;
using System.Web.Hosting;
using System.IO;


using System.Text;


using LorvoNor;
public partial class Admin_Descr : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        {
            Master.Page.Title = TIIdentity.Current.TIServerName + " - " + lorvonor.MasterMenu_AdminDescr;
            if (TIIdentity.Current.AdminLevel != TIIdentity.AdminLevels.None)
            {
                lblNoInfo.Visible = false;
                
                // The ru path is only the input to LangPage.GetLangPage; its result is the file
                // that is checked and read.
                string DescrPageFName = LangPage.GetLangPage(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + @"ru/DescrPage.txt");
                // If the file is absent, txtDescrPage keeps its markup content and the label stays
                // hidden.
                if (System.IO.File.Exists(DescrPageFName))
                {
                    System.IO.StreamReader sr = System.IO.File.OpenText(DescrPageFName);
                    StringBuilder sb = new StringBuilder("");                    

                    // Peek returns -1 at end of stream, so every line is read, each prefixed with
                    // a break: "a\nb" becomes "<br/>a<br/>b".
                    while (sr.Peek() >= 0)
                    {
                        sb.Append("<br/>" + sr.ReadLine());
                    }
                    sr.Close();
                    // Lines go into InnerHtml as they are, so markup in the file renders as HTML.
                    txtDescrPage.InnerHtml = sb.ToString();
                }
            }
            else
            {
                // Unauthenticated users are handled first. Signed-in TI users get a message naming
                // their login, and all others get the no-data text.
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
}
