/*
 * Fills the master page header and matches the request path against an XML page catalog, which is
 * loaded and schema-checked once and then kept in session. The menu is rebuilt from that page's
 * Menu entries. Each entry expands to all catalog menus with the same Group, or else to menus with
 * the same Name. A caption falls back to a resource string, and a link falls back to the named
 * page's path. Finally, user and admin items are disabled according to the authenticated
 * identity's role and admin level.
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
using System.Xml.Schema;
using TrafInsp;

public partial class MasterPage : System.Web.UI.MasterPage
{
  public String pageName;
  public XmlDocument xmlPages;
  public XmlElement xmlPage;
  
  protected void Page_Load(object sender, EventArgs e)
  {
    ServerName.Text = TIIdentity.Current.TIServerName;
    ServerTime.Text = Resources.lorvonor.Master_TimeLabel + DateTime.Now.GetDateTimeFormats('F')[0];
    CopyRight.Text = Resources.lorvonor.CopyRight;

    String VirtualPath = System.Web.Hosting.HostingEnvironment.ApplicationVirtualPath.ToLower().TrimEnd('/');
    pageName = Request.ServerVariables["PATH_INFO"];
    // Strips the application's virtual path so the name matches catalog entries of the form
    // "~/...". For example, app "/ti" with PATH_INFO "/ti/Default.aspx" gives "/Default.aspx", and
    // a root app trims to "" and removes nothing.
    if (pageName.ToLower().StartsWith(VirtualPath)) pageName = pageName.Remove(0, VirtualPath.Length);

    // Read Pages structure and validate against Pages.xsd schema
    String PhysPath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath;

    xmlPages = (XmlDocument)Session["xmlPages"];
    if (xmlPages == null)
    {
      XmlReaderSettings vSettings = new XmlReaderSettings();
      vSettings.Schemas.Add("http://tempuri.org/Pages.xsd", PhysPath + "App_Data\\Pages.xsd");
      vSettings.ValidationType = ValidationType.Schema;
      XmlReader vDoc = XmlReader.Create(PhysPath + "App_Data\\Pages.xml", vSettings);
      
      xmlPages = new XmlDocument();
      xmlPages.Load(vDoc);
      vDoc.Close();
      
      ValidationEventHandler veh = new ValidationEventHandler(ValidationEventHandler);
      // Failures go to ValidationEventHandler, which throws on both errors and warnings, so a bad
      // catalog stops the request before it is stored in session.
      xmlPages.Validate(veh);
      Session.Add("xmlPages", xmlPages);
    }
    
    XmlNamespaceManager xnm = new XmlNamespaceManager(xmlPages.NameTable);
    xnm.AddNamespace("pg", "http://tempuri.org/Pages.xsd");

    // Find Page Information
    xmlPage = (XmlElement)xmlPages.DocumentElement.SelectSingleNode(String.Format("pg:Pages/pg:Page[@Page='~{0}']", pageName), xnm);
    if (xmlPage == null) throw new Exception("Page not found");

    // Rebuild Menus
    MasterMenu.Items.Clear();

    XmlNodeList vGroupMenus = xmlPage.SelectNodes("pg:Menus/pg:Menu", xnm);
    foreach (XmlElement vGroupMenu in vGroupMenus)
    {
      // Add all Menu pages
      XmlNodeList vMenus = xmlPages.DocumentElement.SelectNodes(String.Format("pg:Menus/pg:Menu[@Group='{0}']", vGroupMenu.GetAttribute("Group")), xnm);
      // Lookup by Group comes first, and only when no menu shares that Group does it fall back to
      // menus with the same Name.
      if (vMenus.Count == 0)
      {
        // Find particular group
        vMenus = xmlPages.DocumentElement.SelectNodes(
          String.Format("pg:Menus/pg:Menu[@Name='{0}']", vGroupMenu.GetAttribute("Name")), xnm);
      }

      if (vMenus.Count != 0)
      {
        // Process all pages
        foreach (XmlElement vMenu in vMenus)
        {
          String vName = vMenu.GetAttribute("Name");
          String vCaption = vMenu.GetAttribute("Caption");
          // An empty caption takes the resource keyed by the menu control ID, an underscore and
          // the menu name.
          if (vCaption == "") vCaption = Resources.lorvonor.ResourceManager.GetString(MasterMenu.ID + "_" + vName);

          String vRef = vMenu.GetAttribute("Ref");
          // Without an explicit Ref, the link uses the Page path of the catalog page with the same
          // Name, or stays empty if there is none.
          if (vRef == "")
          {
            XmlElement vPage = (XmlElement)xmlPages.DocumentElement.SelectSingleNode(
                    String.Format("pg:Pages/pg:Page[@Name='{0}']", vMenu.GetAttribute("Name")), xnm);
            if (vPage != null) vRef = vPage.GetAttribute("Page");
          }
          MenuItem item = new MenuItem(vCaption, vName, "", vRef, vMenu.GetAttribute("Target"));
          item.Enabled = vMenu.GetAttribute("Disabled") != "1";
          // Highlights the item named by the current page's PageMenu attribute.
          item.Selected = vName == xmlPage.GetAttribute("PageMenu");
          item.ToolTip = vMenu.GetAttribute("ToolTip");
          MasterMenu.Items.Add(item);
        }
      }
    }
    

    // Only TIUsers can access users default page
    if (TIIdentity.Current.IsAuthenticated)
    {
      if (!TIIdentity.Current.IsTIUser())
      {
        foreach (MenuItem vMenu in MasterMenu.Items)
          if (vMenu.Value == "UserDefault")
            vMenu.Enabled = false;
      }

      if (TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.None)
      {
        foreach (MenuItem vMenu in MasterMenu.Items)
          if (vMenu.Value == "AdminDefault")
            vMenu.Enabled = false;
      }
    }    
  }

  private static void ValidationEventHandler(Object sender, ValidationEventArgs e)
  {
    switch (e.Severity)
    {
      case XmlSeverityType.Error:
        throw new Exception("Schema validation error - " + e.Message);
      case XmlSeverityType.Warning:
        throw new Exception("Schema validation warning - " + e.Message);
    }
  }
}
