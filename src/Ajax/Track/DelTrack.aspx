<%@ Page Language="C#" Src="DelTrack.aspx.cs" Inherits="Ajax_Track_DelTrack" %>
