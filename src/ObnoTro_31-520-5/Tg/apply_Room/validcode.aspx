<%@ Page Language="C#" CodeFile="validcode.aspx.cs" Inherits="Tg_Room_apply_Validcode" %>
