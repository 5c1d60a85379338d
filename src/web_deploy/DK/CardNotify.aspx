<%@ Page Language="C#" CodeFile="CardNotify.aspx.cs" Inherits="DK_CardNotify" %>
