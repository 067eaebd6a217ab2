<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="billing.aspx.cs" Inherits="User_billing" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblNoInfo" runat="server" Visible="false" ForeColor="Red" Font-Bold="true" />
<% if (!lblNoInfo.Visible) { %>
    <table class="info">
        <tr><td><asp:Label ID="TarifStartTitle" runat="server" /></td><td><asp:Label ID="TarifStart" runat="server" /></td></tr>
    </table>
    <asp:HiddenField ID="hfRepType" runat="server" />
    <table class="info">
        <tr><td colspan="4" class="lgtitle"><asp:Label ID="ProxyFormTitle" runat="server" /></td></tr>
        <tr>
            <td><asp:Label ID="FormFromDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateStart" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valFromDate1" runat="server" ControlToValidate="txbFDateStart" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valFromDate2" runat="server" ControlToValidate="txbFDateStart" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
            <td><asp:Label ID="FormToDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateEnd" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valToDate1" runat="server" ControlToValidate="txbFDateEnd" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valToDate2" runat="server" ControlToValidate="txbFDateEnd" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td colspan="4">
                <asp:Button ID="btnPayShow" runat="server" OnClick="btnPayShow_Click" />
                <asp:Button ID="btnWorkShow" runat="server" OnClick="btnWorkShow_Click" />
                <asp:Button ID="btnAllShow" runat="server" OnClick="btnAllShow_Click" />
            </td>
        </tr>
    </table>
    <asp:Panel ID="pBillingRep" runat="server">
        <asp:XmlDataSource ID="dsRepBilling" runat="server" TransformFile="~/App_Data/LogRows.xslt" XPath="/*/Row" EnableCaching="false" />
        <asp:GridView ID="gvRepBilling" runat="server" DataSourceID="dsRepBilling" AutoGenerateColumns="false" AllowPaging="true" PageSize="25"
            OnRowDataBound="gvRepBilling_RowDataBound" OnPageIndexChanging="gvRepBilling_PageIndexChanging" CellPadding="3">
            <HeaderStyle CssClass="lgtitle" />
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="UserLog_Traffic" ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField />
            </Columns>
        </asp:GridView>
    </asp:Panel>
<% } %>
</asp:Content>
