<%@ Page Language="C#" CodeFile="GetSysMessage.aspx.cs" Inherits="Ajax_GetSysMessage" %>
