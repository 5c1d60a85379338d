<%@ Page Language="C#" Src="ProCity.aspx.cs" Inherits="Ajax_Register_ProCity" %>
