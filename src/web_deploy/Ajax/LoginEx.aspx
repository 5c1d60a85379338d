<%@ Page Language="C#" CodeFile="LoginEx.aspx.cs" Inherits="LoginEx" %>
