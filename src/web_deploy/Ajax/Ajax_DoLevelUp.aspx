<%@ Page Language="C#" CodeFile="Ajax_DoLevelUp.aspx.cs" Inherits="Ajax_DoLevelUp" %>
