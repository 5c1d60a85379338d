<%@ Page Language="C#" CodeFile="ValidateNum.aspx.cs" Inherits="ValidateNum" %>
