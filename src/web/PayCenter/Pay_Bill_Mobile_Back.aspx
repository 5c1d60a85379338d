<%@ Page Language="C#" Src="Pay_Bill_Mobile_Back.aspx.cs" Inherits="ASP.Pay_Bill_Mobile_Back" %>
