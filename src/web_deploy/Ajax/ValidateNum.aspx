<%@ Page Language="C#" CodeFile="ValidateNum.aspx.cs" Inherits="Ajax_ValidateNum" %>
