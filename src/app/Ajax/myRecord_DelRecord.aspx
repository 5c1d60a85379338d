<%@ Page Language="C#" CodeFile="myRecord_DelRecord.aspx.cs" Inherits="Ajax_myRecord_DelRecord" %>
