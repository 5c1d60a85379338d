<%@ Page Language="C#" CodeFile="logout.aspx.cs" Inherits="zt_NewYear2011_logout" %>
