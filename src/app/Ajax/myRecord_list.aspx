<%@ Page Language="C#" CodeFile="myRecord_list.aspx.cs" Inherits="Ajax_myRecord_list" %>
