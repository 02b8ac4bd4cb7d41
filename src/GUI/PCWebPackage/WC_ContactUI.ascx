<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_ContactUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_ContactUI" %>
<h3>Liên hệ</h3>
<p>Góp ý về bản đồ xe buýt xin gửi cho nhóm phát triển BusMapProject.</p>
