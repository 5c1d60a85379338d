<%@ Page Language="C#" CodeFile="list.aspx.cs" Inherits="Ajax_myReceive_list" %>
