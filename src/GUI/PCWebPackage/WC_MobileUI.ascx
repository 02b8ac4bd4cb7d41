<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_MobileUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_MobileUI" %>
<h3>Di động</h3>
<p>Trên điện thoại, mở trang này trong trình duyệt để tra cứu trạm và tuyến xe buýt.</p>
