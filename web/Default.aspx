<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>
