<%@ Page Language="C#" CodeFile="Ajax_Login.aspx.cs" Inherits="Ajax_Login" %>
