<%@ Page Language="C#" CodeFile="myRoomTax_list.aspx.cs" Inherits="Ajax_myRoomTax_list" %>
