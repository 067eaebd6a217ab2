<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Users.aspx.cs" Inherits="Admin_Users" Title="LorvoNor" %>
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

    <table id="tblTarif" class="info">
        <tr><td colspan="3" class="lbtitle"><asp:Label ID="TarifTitle" runat="server" /></td></tr>
        <tr id="tblrowGroupName" runat="server"><td><asp:Label ID="TarifGroup" runat="server" /></td><td colspan="2"><asp:Label ID="UserGroupName" runat="server" /></td></tr>
        <tr id="tblrowBillType" runat="server"><td><asp:Label ID="TarifBillType" runat="server" /></td><td colspan="2"><asp:Label ID="TarifTypeInfo" runat="server" /></td></tr>
        <tr id="tblrowTrafExcl" runat="server">
            <td rowspan="2"><asp:Label ID="TarifIncTrafTitle" runat="server" /></td>
            <td><asp:Label ID="TrafIncTabl1" runat="server" /></td><td><asp:Label ID="TrafIncTab1v" runat="server" /></td>
        </tr>
        <tr id="tblrowTrafExclv" runat="server">
            <td><asp:Label ID="TrafIncTabl2" runat="server" /><br /><asp:Label ID="TrafIncTabl3" runat="server" /></td>
            <td><asp:Label ID="TrafIncTab2v" runat="server" /><br /><asp:Label ID="TrafIncTab3v" runat="server" /></td>
        </tr>
        <tr id="tblrowTrafCost" runat="server">
            <td rowspan="2"><asp:Label ID="TrafCostTitle" runat="server" /></td>
            <td><asp:Label ID="TrafCostTab1" runat="server" /></td><td><asp:Label ID="TrafCostTab1v" runat="server" /></td>
        </tr>
        <tr id="tblrowTrafCostv" runat="server">
            <td><asp:Label ID="TrafCostTab2" runat="server" /><br /><asp:Label ID="TrafCostTab3" runat="server" /></td>
            <td><asp:Label ID="TrafCostTab2v" runat="server" /><br /><asp:Label ID="TrafCostTab3v" runat="server" /></td>
        </tr>
        <tr id="tblrowPriceTime" runat="server">
            <td rowspan="2"><asp:Label ID="PriceTimeTitle" runat="server" /></td>
            <td><asp:Label ID="PriceTimeTab1" runat="server" /></td><td><asp:Label ID="PriceTimeTab1v" runat="server" /></td>
        </tr>
        <tr id="tblrowPriceTimev" runat="server">
            <td><asp:Label ID="PriceTimeTab2" runat="server" /><br /><asp:Label ID="PriceTimeTab3" runat="server" /></td>
            <td><asp:Label ID="PriceTimeTab2v" runat="server" /><br /><asp:Label ID="PriceTimeTab3v" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="TarifTotalTitle" runat="server" /></td>
            <td><asp:Label ID="TarifTotalTab1" runat="server" /><br /><asp:Label ID="TarifTotalTab2" runat="server" /></td>
            <td><asp:Label ID="TarifTotalTab1v" runat="server" /><br /><asp:Label ID="TarifTotalTab2v" runat="server" /></td>
        </tr>
        <tr><td colspan="2"><asp:Label ID="TarifCashTitle" runat="server" /></td><td><asp:Label ID="TarifCash" runat="server" /></td></tr>
        <tr id="tblrowCreditLimit" runat="server"><td colspan="2"><asp:Label ID="TarifCreditTitle" runat="server" /></td><td><asp:Label ID="TarifCredit" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="TarifBalanceTitle" runat="server" /></td><td><asp:Label ID="TarifBalance" runat="server" Font-Bold="true" /></td></tr>
    </table>

    <table id="tblUserId" class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="UserIdTitle" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="UserIdDisplayName" runat="server" Font-Bold="true" /></td></tr>
        <tr id="tblrowLogonName" runat="server"><td><asp:Label ID="UserIdLoginTitle" runat="server" /></td><td><asp:Label ID="UserIDLogonName" runat="server" /></td></tr>
        <tr id="tblrowLogonIP" runat="server"><td><asp:Label ID="UserIDLogonIPTitle" runat="server" /></td><td><asp:Label ID="UserIDLogonIP" runat="server" /></td></tr>
        <tr id="tblrowMAC" runat="server"><td><asp:Label ID="UserIDMACTitle" runat="server" /></td><td><asp:Label ID="UserIDMAC" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserIDEMailTitle" runat="server" /></td><td><asp:Label ID="UserIDEMail" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserIDStateTitle" runat="server" /></td><td><asp:Label ID="UserIDState" runat="server" /></td></tr>
    </table>

    <table id="tblUserAccess" class="info">
        <tr><td colspan="2" class="lbtitle"><asp:Label ID="UserAccessTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserAccessTypeTitle" runat="server" /></td><td><asp:Label ID="UserAccessType" runat="server" /></td></tr>
        <tr id="tblrowDateLim" runat="server"><td><asp:Label ID="UserAccessDateLimTitle" runat="server" /></td><td><asp:Label ID="UserAccessDateLim" runat="server" /></td></tr>
        <tr><td><asp:Label ID="UserAccessSrvTitle" runat="server" /></td><td><asp:Label ID="UserAccessSrv" runat="server" /></td></tr>
        <tr id="tblrowBandIn" runat="server"><td><asp:Label ID="UserBandInTitle" runat="server" /></td><td><asp:Label ID="UserBandInVal" runat="server" /></td></tr>
        <tr id="tblrowBandOut" runat="server"><td><asp:Label ID="UserBandOutTitle" runat="server" /></td><td><asp:Label ID="UserBandOutVal" runat="server" /></td></tr>
    </table>
<% } %>
</asp:Content>
