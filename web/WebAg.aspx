<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="WebAg.aspx.cs" Inherits="WebAg" Title="LorvoNor" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>
