<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Add_cash.aspx.cs" Inherits="Admin_Add_cash" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="lblNoInfo" runat="server" Visible="false" ForeColor="Red" Font-Bold="true" />
<% if (!lblNoInfo.Visible) { %>
    <%-- Choosing a client and adding cash validate their own fields only --%>
    <table class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="ChAbonTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserGroupTitle" runat="server" /></td>
            <td><asp:DropDownList ID="ddlUserGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserGroup_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="FChAbonTitle" runat="server" /></td>
            <td><asp:DropDownList ID="ddlFChAbon" runat="server" />
                <asp:Button ID="btnChoose" runat="server" OnClick="btnChoose_Click" ValidationGroup="Choose" />
                <asp:RequiredFieldValidator ID="valFChAbon" runat="server" ControlToValidate="ddlFChAbon" Display="Dynamic" ValidationGroup="Choose" /></td></tr>
    </table>
    <table class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="ClientTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="DisplayNameTitle" runat="server" /></td><td><asp:Label ID="DisplayName" runat="server" Font-Bold="true" /></td></tr>
        <tr><td><asp:Label ID="TarifGroup" runat="server" /></td><td><asp:Label ID="UserGroupName" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserStatusTitle" runat="server" /></td><td><asp:Label ID="UserStatus" runat="server" /></td></tr>
        <tr><td><asp:Label ID="TarifCashTitle" runat="server" /></td><td><asp:Label ID="TarifCash" runat="server" /></td></tr>
        <tr><td><asp:Label ID="TarifBalanceTitle" runat="server" /></td><td><asp:Label ID="TarifBalance" runat="server" Font-Bold="true" /></td></tr>
        <tr><td><asp:Label ID="InfoBtnText" runat="server" /></td>
            <td><asp:TextBox ID="txbFCashToAdd" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valCashToAdd1" runat="server" ValidationGroup="AddCash" ControlToValidate="txbFCashToAdd" Display="Dynamic" />
                <asp:CompareValidator ID="valCashToAdd2" runat="server" ValidationGroup="AddCash" ControlToValidate="txbFCashToAdd" Operator="DataTypeCheck" Type="Double" Display="Dynamic" />
                <asp:RangeValidator ID="valCashToAdd3" runat="server" ValidationGroup="AddCash" ControlToValidate="txbFCashToAdd" Type="Double" MinimumValue="0.01" MaximumValue="1000000" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="NoteTitle" runat="server" /></td>
            <td><textarea id="AdmNote" runat="server" rows="3" cols="40" maxlength="255"
                    onkeyup="document.getElementById('CharCount').innerHTML = 255 - this.value.length;"></textarea><br />
                <asp:Label ID="InfoComText" runat="server" Font-Size="Smaller" /><br />
                <asp:Label ID="CharRem" runat="server" Font-Size="Smaller" /> <span id="CharCount">255</span></td></tr>
        <tr><td colspan="2"><asp:Label ID="AddCashPageCom" runat="server" Font-Size="Smaller" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnAddCash" runat="server" OnClick="btnAddCash_Click" ValidationGroup="AddCash" /></td></tr>
        <tr id="tblrowAddResult" runat="server"><td colspan="2"><asp:Label ID="AddResult" runat="server" ForeColor="Green" Font-Bold="true" /></td></tr>
    </table>
<% } %>
</asp:Content>
