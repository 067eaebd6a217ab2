<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Proxy.aspx.cs" Inherits="Admin_Proxy" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblNoInfo" runat="server" Visible="false" ForeColor="Red" Font-Bold="true" />
<% if (!lblNoInfo.Visible) { %>
    <table class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="ChAbonTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserGroupTitle" runat="server" /></td>
            <td><asp:DropDownList ID="ddlUserGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserGroup_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="FChAbonTitle" runat="server" /></td>
            <td><asp:DropDownList ID="ddlFChAbon" runat="server" />
                <asp:Button ID="btnChoose" runat="server" OnClick="btnChoose_Click" />
                <asp:RequiredFieldValidator ID="valFChAbon" runat="server" ControlToValidate="ddlFChAbon" Display="Dynamic" /></td></tr>
    </table>
    <table class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="ClientTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="DisplayNameTitle" runat="server" /></td><td><asp:Label ID="DisplayName" runat="server" Font-Bold="true" /></td></tr>
        <tr><td><asp:Label ID="TarifStartTitle" runat="server" /></td><td><asp:Label ID="TarifStart" runat="server" /></td></tr>
    </table>
    <table class="info">
        <tr><td colspan="5" class="lbtitle"><asp:Label ID="ProxyFormTitle" runat="server" /></td></tr>
        <tr>
            <td><asp:Label ID="FormFromDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateStart" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valFromDate1" runat="server" ControlToValidate="txbFDateStart" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valFromDate2" runat="server" ControlToValidate="txbFDateStart" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
            <td><asp:Label ID="FormToDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateEnd" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valToDate1" runat="server" ControlToValidate="txbFDateEnd" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valToDate2" runat="server" ControlToValidate="txbFDateEnd" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
            <td><asp:Button ID="btnProxyStatShow" runat="server" OnClick="btnProxyStatShow_Click" /></td>
        </tr>
    </table>
    <asp:Panel ID="pProxyRep1" runat="server">
        <asp:XmlDataSource ID="dsRepProxy" runat="server" TransformFile="~/App_Data/LogRows.xslt" XPath="/*/Row" EnableCaching="false" />
        <asp:GridView ID="gvRepProxy" runat="server" DataSourceID="dsRepProxy" AutoGenerateColumns="false" AllowPaging="true" PageSize="25"
            OnRowDataBound="gvRepProxy_RowDataBound" OnPageIndexChanging="gvRepProxy_PageIndexChanging" CellPadding="3">
            <HeaderStyle CssClass="lbtitle" />
            <Columns>
                <asp:BoundField DataField="ProxyLog_Time" />
                <asp:BoundField DataField="ProxyLog_Method" />
                <asp:BoundField DataField="ProxyLog_RespStatus" />
                <asp:BoundField DataField="ProxyLog_Rx" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="ProxyLog_Tx" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="ProxyLog_CacheRead" ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField />
            </Columns>
        </asp:GridView>
    </asp:Panel>
<% } %>
</asp:Content>
