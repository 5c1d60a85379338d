<%@ Page Language="C#" Src="CitylistByPro.aspx.cs" Inherits="Ajax_Register_CitylistByPro" %>
