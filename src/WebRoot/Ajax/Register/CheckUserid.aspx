<%@ Page Language="C#" Src="CheckUserid.aspx.cs" Inherits="Ajax_Register_CheckUserid" %>
