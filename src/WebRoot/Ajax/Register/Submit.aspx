<%@ Page Language="C#" Src="Submit.aspx.cs" Inherits="Ajax_Register_Submit" %>
