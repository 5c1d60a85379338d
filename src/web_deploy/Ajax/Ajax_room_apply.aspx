<%@ Page Language="C#" CodeFile="Ajax_room_apply.aspx.cs" Inherits="Ajax_room_apply" %>
