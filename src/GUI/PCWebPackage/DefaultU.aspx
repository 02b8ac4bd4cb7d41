<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DefaultU.aspx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.DefaultU" %>
<%@ Register Src="WC_MobileUI.ascx" TagName="WC_MobileUI" TagPrefix="uc" %>
<%@ Register Src="WC_GuideUI.ascx" TagName="WC_GuideUI" TagPrefix="uc" %>
<%@ Register Src="WC_ContactUI.ascx" TagName="WC_ContactUI" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Bản đồ xe buýt TP. Hồ Chí Minh</title>
    <script type="text/javascript" src="<%= System.Configuration.ConfigurationManager.AppSettings["MapsScript"] %>"></script>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 13px; margin: 8px; }
        .tab { float: left; margin: 0 12px 8px 0; }
        .tab input { width: 14px; height: 14px; border: 1px solid #668; background: #dde; vertical-align: middle; }
        .tab .h, .tab:hover .n { display: none; }
        .tab:hover .h { display: block; }
        .tab .h input { background: #99c; }
        #left { clear: both; float: left; width: 240px; }
        #left a { display: block; margin-bottom: 4px; }
        #mapDiv { float: left; width: 800px; height: 560px; border: 1px solid #999; }
        #pnFootertd { clear: both; padding-top: 8px; color: #666; }
    </style>
    <script type="text/javascript">
        // Shows one section of the left column and hides the others.
        function showSection(id) {
            var ids = ['pnLeftMenu', 'secDiDong', 'secHuongDan', 'secLienHe'];
            for (var i = 0; i < ids.length; i++)
                document.getElementById(ids[i]).style.display = ids[i] == id ? '' : 'none';
            return false;
        }
    </script>
</head>
<body onload="initialize()">
    <form id="form1" runat="server">
    <div class="tab">
        <asp:Panel ID="pn_tabmenutd" runat="server" CssClass="n">
            <asp:ImageButton ID="td" runat="server" ImageUrl="images/blank.gif" AlternateText="Tìm đường" ToolTip="Tìm đường" OnClientClick="return fndefault();" />
            <label for="td">Tìm đường</label>
        </asp:Panel>
        <asp:Panel ID="pn_tabmenutd_hover" runat="server" CssClass="h">
            <asp:ImageButton ID="td_hover" runat="server" ImageUrl="images/blank.gif" AlternateText="Tìm đường" ToolTip="Tìm đường" OnClientClick="return fndefault();" />
            <label for="td_hover">Tìm đường</label>
        </asp:Panel>
    </div>
    <div class="tab">
        <asp:Panel ID="pn_tabmenutt" runat="server" CssClass="n">
            <asp:ImageButton ID="tt" runat="server" ImageUrl="images/blank.gif" AlternateText="Tra cứu" ToolTip="Tra cứu" OnClientClick="return fnlookup();" />
            <label for="tt">Tra cứu</label>
        </asp:Panel>
        <asp:Panel ID="pn_tabmenutt_hover" runat="server" CssClass="h">
            <asp:ImageButton ID="tt_hover" runat="server" ImageUrl="images/blank.gif" AlternateText="Tra cứu" ToolTip="Tra cứu" OnClientClick="return fnlookup();" />
            <label for="tt_hover">Tra cứu</label>
        </asp:Panel>
    </div>
    <div id="left">
        <asp:Panel ID="pnLeftMenu2" runat="server">
            <asp:LinkButton ID="lbtnDuongDi2" runat="server" OnClientClick="return showSection('pnLeftMenu');">Tìm đường đi</asp:LinkButton>
            <asp:LinkButton ID="lbtnDiDong2" runat="server" OnClientClick="return showSection('secDiDong');">Di động</asp:LinkButton>
            <asp:LinkButton ID="lbtnHuongDan2" runat="server" OnClientClick="return showSection('secHuongDan');">Hướng dẫn</asp:LinkButton>
            <asp:LinkButton ID="lbtnLienHe2" runat="server" OnClientClick="return showSection('secLienHe');">Liên hệ</asp:LinkButton>
        </asp:Panel>
        <hr />
        <asp:Panel ID="pnLeftMenu" runat="server">
            <p>Trạm đi<br /><input id="txtStart" type="text" /></p>
            <p>Trạm đến<br /><input id="txtEnd" type="text" /></p>
            <p><input type="button" value="Tìm" onclick="fnSearchAddress();" /></p>
            <div id="pttdd"></div>
        </asp:Panel>
        <div id="secDiDong" style="display: none"><uc:WC_MobileUI ID="tabdidong" runat="server" /></div>
        <div id="secHuongDan" style="display: none"><uc:WC_GuideUI ID="tabhuongdan" runat="server" /></div>
        <div id="secLienHe" style="display: none"><uc:WC_ContactUI ID="tablienhe" runat="server" /></div>
    </div>
    <div>
        <asp:Label ID="lblDistance" runat="server" />
        <div id="mapDiv"></div>
    </div>
    <asp:Panel ID="pnFootertd" runat="server">Bản đồ xe buýt TP. Hồ Chí Minh</asp:Panel>
    </form>
</body>
</html>
