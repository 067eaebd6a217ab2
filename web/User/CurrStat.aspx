<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Src="CurrStat.aspx.cs" Inherits="User_CurrStat" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="pCurrNetStat" runat="server">
        <asp:HiddenField ID="hfMaxRx" runat="server" />
        <asp:HiddenField ID="hfMaxTx" runat="server" />
        <asp:XmlDataSource ID="dsRepNetStat" runat="server" TransformFile="~/App_Data/LogRows.xslt" XPath="/*/Row" EnableCaching="false" />
        <asp:GridView ID="gvRepNetStat" runat="server" DataSourceID="dsRepNetStat" AutoGenerateColumns="false" AllowPaging="true" PageSize="25"
            Visible="false" OnRowDataBound="gvRepNetStat_RowDataBound" OnPageIndexChanging="gvRepNetStat_PageIndexChanging" CellPadding="3">
            <HeaderStyle CssClass="lbtitle" />
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:BoundField DataField="Protocol" />
                <asp:BoundField DataField="NetStatLog_Rx" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="NetStatLog_Tx" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="Cost" ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField />
            </Columns>
        </asp:GridView>
<% if (gvRepNetStat.Visible) { %>
        <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" />
<% } %>
    </asp:Panel>
</asp:Content>
