<%@ Page Language="C#" CodeFile="Ajax_Boolsucc.aspx.cs" Inherits="Ajax_Boolsucc" %>
