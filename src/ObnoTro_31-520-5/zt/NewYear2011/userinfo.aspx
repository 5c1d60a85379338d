<%@ Page Language="C#" CodeFile="userinfo.aspx.cs" Inherits="zt_NewYear2011_userinfo" %>
