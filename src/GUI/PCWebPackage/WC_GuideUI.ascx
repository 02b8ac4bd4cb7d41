<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_GuideUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_GuideUI" %>
<h3>Hướng dẫn</h3>
<p>Nhập tên trạm đi và trạm đến rồi bấm Tìm; bấm một trạm đi rồi một trạm đến trên bản đồ để xem tuyến. Ở chế độ tra cứu, bấm vào bản đồ để xem các trạm quanh đó.</p>
