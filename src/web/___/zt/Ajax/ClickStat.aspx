<%@ Page Language="C#" CodeFile="ClickStat.aspx.cs" Inherits="zt_Ajax_ClickStat" %>
