<%@ Page Language="C#" CodeFile="LoginResult.aspx.cs" Inherits="Ajax_LoginResult" %>
