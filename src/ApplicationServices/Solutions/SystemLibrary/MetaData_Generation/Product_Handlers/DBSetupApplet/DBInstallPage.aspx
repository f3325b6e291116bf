<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.MetaData.DBInstallPage" %>
<html>
<head><title><%= HeaderTitle %></title></head>
<body></body>
</html>
