<%@ Page Language="C#" CodeFile="vipup.aspx.cs" Inherits="vipup" %>
