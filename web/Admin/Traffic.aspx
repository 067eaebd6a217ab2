<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Traffic.aspx.cs" Inherits="Admin_Traffic" Title="LorvoNor" %>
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
        <tr><td colspan="3" class="lbtitle"><asp:Label ID="UserIDTitle" runat="server" /></td></tr>
        <tr><td colspan="3"><asp:Label ID="UserIdDisplayName" runat="server" Font-Bold="true" /></td></tr>
        <tr><td><asp:Label ID="TarifGroup" runat="server" /></td><td colspan="2"><asp:Label ID="UserGroupName" runat="server" /></td></tr>
        <tr><td><asp:Label ID="TarifStartTitle" runat="server" /></td><td colspan="2"><asp:Label ID="TarifStart" runat="server" /></td></tr>
        <tr><td><asp:Label ID="StartSessTitle" runat="server" /></td><td colspan="2"><asp:Label ID="StartSess" runat="server" /></td></tr>
        <tr><td><asp:Label ID="TarifBillType" runat="server" /></td><td colspan="2"><asp:Label ID="TarifTypeInfo" runat="server" /></td></tr>
        <tr id="tblrowTrafExcl" runat="server"><td colspan="3"><asp:Label ID="TarifIncTrafTitle" runat="server" /></td></tr>
        <tr id="tblrowTrafExcl1" runat="server"><td></td><td><asp:Label ID="TrafIncTabl1" runat="server" /></td><td id="tblrowTrafExclv1" runat="server"><asp:Label ID="TrafIncTab1v" runat="server" /></td></tr>
        <tr id="tblrowTrafExcl2" runat="server"><td></td><td><asp:Label ID="TrafIncTabl2" runat="server" /></td><td id="tblrowTrafExclv2" runat="server"><asp:Label ID="TrafIncTab2v" runat="server" /></td></tr>
        <tr><td colspan="3"><asp:Label ID="TrafCostTitle" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="TrafCostTab1" runat="server" /></td><td><asp:Label ID="TrafCostTab1v" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="TrafCostTab2" runat="server" /></td><td><asp:Label ID="TrafCostTab2v" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="TrafCostTab3" runat="server" /></td><td><asp:Label ID="TrafCostTab3v" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="TarifBalanceTitle" runat="server" /></td><td><asp:Label ID="TarifBalance" runat="server" Font-Bold="true" /></td></tr>
    </table>
    <table class="info">
        <tr><td colspan="3" class="lbtitle"><asp:Label ID="InReceiveTitle" runat="server" /></td></tr>
        <tr id="tblrowInReceiveProxyTitle" runat="server"><td colspan="2"><asp:Label ID="InReceiveProxyTitle" runat="server" /></td><td></td></tr>
        <tr id="tblrowInReceiveProxyTitle1" runat="server"><td></td><td><asp:Label ID="InReceiveProxyTotalTitle" runat="server" /></td><td><asp:Label ID="InReceiveProxyTotal" runat="server" /></td></tr>
        <tr id="tblrowInReceiveProxyTitle2" runat="server"><td></td><td colspan="2"><asp:Label ID="InReceiveInCache" runat="server" /></td></tr>
        <tr id="tblrowInReceiveProxyTitle3" runat="server"><td></td>
            <td><asp:Label ID="InReceivePTab1" runat="server" /><br /><asp:Label ID="InReceivePTab2" runat="server" /><br /><asp:Label ID="InReceivePTab3" runat="server" /></td>
            <td><asp:Label ID="InReceivePTab1v" runat="server" /><br /><asp:Label ID="InReceivePTab2v" runat="server" /><br /><asp:Label ID="InReceivePTab3v" runat="server" /></td></tr>
        <tr id="tblrowInReceiveSMTPT" runat="server"><td colspan="3"><asp:Label ID="InReceiveSMTPTitle" runat="server" /></td></tr>
        <tr id="tblrowInReceiveSMTPv" runat="server"><td></td>
            <td><asp:Label ID="InReceiveSTab1" runat="server" /><br /><asp:Label ID="InReceiveSTab2" runat="server" /></td>
            <td><asp:Label ID="InReceiveSTab1v" runat="server" /><br /><asp:Label ID="InReceiveSTab2v" runat="server" /></td></tr>
        <tr><td colspan="3"><asp:Label ID="RxTotalTitle" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="RxInBytesTitle" runat="server" /></td><td><asp:Label ID="RxBytesTotal" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="RxInMbTitle" runat="server" /></td><td><asp:Label ID="RxInMb" runat="server" /></td></tr>
        <tr><td colspan="3" class="lbtitle"><asp:Label ID="TxTitle" runat="server" /></td></tr>
        <tr><td colspan="3"><asp:Label ID="TxTotalTitle" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="TxInBytesTitle" runat="server" /></td><td><asp:Label ID="TxBytesTotal" runat="server" /></td></tr>
        <tr><td></td><td><asp:Label ID="TxInMbTitle" runat="server" /></td><td><asp:Label ID="TxInMb" runat="server" /></td></tr>
    </table>
    <table class="info">
        <tr><td colspan="6" class="lgrtit"><asp:Label ID="TrafFormTitle" runat="server" /></td></tr>
        <tr>
            <td><asp:Label ID="FormFromDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateStart" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valFromDate1" runat="server" ControlToValidate="txbFDateStart" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valFromDate2" runat="server" ControlToValidate="txbFDateStart" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
            <td><asp:Label ID="FormToDate" runat="server" /></td>
            <td><asp:TextBox ID="txbFDateEnd" runat="server" Width="90px" />
                <asp:RequiredFieldValidator ID="valToDate1" runat="server" ControlToValidate="txbFDateEnd" Display="Dynamic" Text="*" />
                <asp:CompareValidator ID="valToDate2" runat="server" ControlToValidate="txbFDateEnd" Operator="DataTypeCheck" Type="Date" Display="Dynamic" /></td>
            <td><asp:Label ID="FormGroup" runat="server" /> <asp:DropDownList ID="ddlFGroupInt" runat="server" /></td>
            <td><asp:Button ID="btnTrafStatShow" runat="server" OnClick="btnTrafStatShow_Click" /></td>
        </tr>
        <tr>
            <td colspan="6">
                <asp:Button ID="btnDateNow" runat="server" OnClick="btnDateNow_Click" />
                <asp:Button ID="btnDateYest" runat="server" OnClick="btnDateYest_Click" />
                <asp:Button ID="btnThisMonth" runat="server" OnClick="btnThisMonth_Click" />
                <asp:Button ID="btnLastMonth" runat="server" OnClick="btnLastMonth_Click" />
            </td>
        </tr>
    </table>
    <asp:HiddenField ID="hfRepType" runat="server" />
    <asp:HiddenField ID="hfNetStatDate" runat="server" />
    <asp:HiddenField ID="hfMaxRx" runat="server" />
    <asp:HiddenField ID="hfMaxTx" runat="server" />
    <asp:HiddenField ID="hfSummRx" runat="server" />
    <asp:HiddenField ID="hfSummCache" runat="server" />
    <asp:HiddenField ID="hfSummMail" runat="server" />
    <asp:HiddenField ID="hfSummTx" runat="server" />
    <asp:Panel ID="pTrafRep" runat="server">
        <asp:XmlDataSource ID="dsRepTraf" runat="server" TransformFile="~/App_Data/LogRows.xslt" XPath="/*/Row" EnableCaching="false" />
        <asp:GridView ID="gvRepTraf" runat="server" DataSourceID="dsRepTraf" AutoGenerateColumns="false" AllowPaging="true" PageSize="31" ShowFooter="true"
            OnRowDataBound="gvRepTraf_RowDataBound" OnRowCommand="gvRepTraf_RowCommand" OnPageIndexChanging="gvRepTraf_PageIndexChanging" CellPadding="3">
            <HeaderStyle CssClass="lgrtit" />
            <FooterStyle Font-Bold="true" />
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="btnHours" runat="server" CommandName="SelectedDayHours" CommandArgument='<%# Eval("UserLog_Time").ToString().Substring(0, 8) %>'><asp:Image ID="imgbtnHours" runat="server" ImageUrl="~/Images/b_clock.gif" /></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="btnNetStatRx" runat="server" CommandName="NetStatRx" CommandArgument='<%# Eval("UserLog_Time").ToString().Substring(0, 8) %>'><asp:Image ID="imgbtnNetStatRx" runat="server" ImageUrl="~/Images/b_netstat.gif" /></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="btnProxy" runat="server" CommandName="Proxy" CommandArgument='<%# Eval("UserLog_Time").ToString().Substring(0, 8) %>'><asp:Image ID="imgbtnProxy" runat="server" ImageUrl="~/Images/b_proxy.gif" /></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="btnNetStatTx" runat="server" CommandName="NetStatTx" CommandArgument='<%# Eval("UserLog_Time").ToString().Substring(0, 8) %>'><asp:Image ID="imgbtnNetStatTx" runat="server" ImageUrl="~/Images/b_netstat.gif" /></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:XmlDataSource ID="dsRepNetStat" runat="server" TransformFile="~/App_Data/LogRows.xslt" XPath="/*/Row" EnableCaching="false" />
        <asp:GridView ID="gvRepNetStat" runat="server" DataSourceID="dsRepNetStat" AutoGenerateColumns="false" AllowPaging="true" PageSize="25" Visible="false"
            OnRowDataBound="gvRepNetStat_RowDataBound" OnPageIndexChanging="gvRepNetStat_PageIndexChanging" CellPadding="3">
            <HeaderStyle CssClass="lbtitle" />
            <Columns>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:BoundField DataField="NetStatLog_Protocol" />
                <asp:BoundField DataField="NetStatLog_Rx" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="NetStatLog_Tx" ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField ItemStyle-HorizontalAlign="Right" />
                <asp:TemplateField />
            </Columns>
        </asp:GridView>
    </asp:Panel>
<% } %>
</asp:Content>
