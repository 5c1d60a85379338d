<%@ Page Language="C#" CodeFile="Logout.aspx.cs" Inherits="Ajax_Logout" %>
