<%@ Page Language="C#" CodeFile="Validcode.aspx.cs" Inherits="Validcode" %>
