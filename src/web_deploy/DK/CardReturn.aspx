<%@ Page Language="C#" CodeFile="CardReturn.aspx.cs" Inherits="DK_CardReturn" %>
