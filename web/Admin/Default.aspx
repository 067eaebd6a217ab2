<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Admin_Default" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblNoInfo" runat="server" Visible="false" ForeColor="Red" Font-Bold="true" />
<% if (!lblNoInfo.Visible) { %>
    <table class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="AdmTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="AdmNameTitle" runat="server" /></td><td><asp:Label ID="AdmName" runat="server" Font-Bold="true" /></td></tr>
        <tr><td><asp:Label ID="AdmLevelTitle" runat="server" /></td><td><asp:Label ID="AdmLevel" runat="server" /></td></tr>
        <tr><td><asp:Label ID="AdmRoleTitle" runat="server" /></td><td><asp:Label ID="AdmRole" runat="server" /></td></tr>
    </table>
    <br />
    <asp:XmlDataSource ID="dsTarGroups" runat="server" XPath="/UserGroupList/UserGroupItem" EnableCaching="false" />
    <asp:GridView ID="gvTarGroups" runat="server" DataSourceID="dsTarGroups" DataKeyNames="GUID,DisplayName" AutoGenerateColumns="false"
        OnRowDataBound="gvTarGroups_RowDataBound" OnSelectedIndexChanged="gvTarGroups_SelectedIndexChanged" CellPadding="3"
        EmptyDataText='<%# Resources.lorvonor.Admin_EmptyTarGroupData %>'>
        <HeaderStyle CssClass="lbtitle" />
        <SelectedRowStyle Font-Bold="true" />
        <Columns>
            <asp:ButtonField CommandName="Select" DataTextField="DisplayName" />
            <asp:BoundField DataField="BillType" />
            <asp:BoundField DataField="Price" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="PriceTime" HtmlEncode="false" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="TrafExclude" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="Credit" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="ProxyCacheCost" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="MailCost" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="Cash0" ItemStyle-HorizontalAlign="Right" />
            <asp:BoundField DataField="Note" />
        </Columns>
    </asp:GridView>
    <br />
    <asp:Panel ID="pClients" runat="server" Visible="false">
        <asp:XmlDataSource ID="dsClients" runat="server" XPath="/UserList/UserItem" EnableCaching="false" />
        <asp:GridView ID="gvClients" runat="server" DataSourceID="dsClients" DataKeyNames="GUID" AutoGenerateColumns="false"
            OnRowDataBound="gvClients_RowDataBound" OnSelectedIndexChanged="gvClients_SelectedIndexChanged" OnRowCommand="gvClients_RowCommand"
            CellPadding="3" EmptyDataText='<%# Resources.lorvonor.Admin_EmptyClientsData %>'>
            <HeaderStyle CssClass="lbtitle" />
            <Columns>
                <asp:ButtonField CommandName="Select" DataTextField="DisplayName" />
                <asp:BoundField DataField="LogonName" />
                <asp:BoundField DataField="BillState" />
                <asp:BoundField DataField="Balance" ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="btnAddCash" runat="server" ImageUrl="~/Images/b_cash.gif" CommandName="AddCash"
                            CommandArgument='<%# Eval("GUID") %>' ToolTip='<%# Resources.lorvonor.MasterMenu_AdminAddCash %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Cash" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="AccessType" />
                <asp:BoundField DataField="LastLogonTime" />
                <asp:BoundField DataField="LastIP" />
                <asp:BoundField DataField="DefaultSettings" />
                <asp:BoundField DataField="Note" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
<% } %>
</asp:Content>
