<%@ Page Language="C#" CodeFile="MySend_List.aspx.cs" Inherits="Ajax_mySend_list" %>
