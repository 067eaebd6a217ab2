<%@ Page Language="C#" %>
<%-- Probe page of the tests: no page of the site calls Lang --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            System.Xml.XmlElement page = LorvoNor.Lang.lang.GetPage(Request.QueryString["page"]);
            Response.Write(page.Name + " " + page.GetAttribute("Page"));
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
    }
</script>
