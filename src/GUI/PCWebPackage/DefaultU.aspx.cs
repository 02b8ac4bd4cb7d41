/*
 * Serves a map page whose client script is sent as one literal block. The script drives Google
 * Maps and gets all bus-stop data from the server through the Ajax methods on this class.
 * Page_Load registers those methods, runs two BusStopBL loads and registers the script. Some Ajax
 * methods start a BusStopBL or FindBusPathBL load with values from the browser, and the rest only
 * copy static members of those classes back out. Because most loaders return no data, each client
 * flow calls a loader and then the matching getters in a fixed order, and keeps the results in
 * global arrays that several modes share.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusMapProject.BUS.BusinessLogic;
using System.Text;

namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public partial class DefaultU : System.Web.UI.Page
    {
        /// <summary>
        /// Passed by ref to both BusStopBL loads in Page_Load, so the two loads share one message
        /// variable.
        /// </summary>
        string strBusStopMessageLog = "";
        /// <summary>
        /// Mirrors the client script's own type variable. fnlookup and fndefault set that variable
        /// and then call switchType with the same value.
        /// </summary>
        int iType = 0;

        /// <summary>
        /// No IsPostBack check guards these steps, so every request for the page registers the Ajax
        /// methods, repeats both loads and registers the script again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lets the script call each [Ajax.AjaxMethod] method as DefaultU.name(...) and read
            // its result from .value. The script reads .value straight after each call, so it
            // relies on each call finishing before the next line runs.
            Ajax.Utility.RegisterTypeForAjax(typeof(BusMapProject.BUS.GUI.PCWebPackage.DefaultU));
            // Any return value is discarded. The call matters for its effect on BusStopBL, whose
            // all-stop members the loadAllBusStop* getters below return.
            BusStopBL.LoadAllBusStopBL(ref strBusStopMessageLog);
          
            // Loads the route between two fixed stop IDs on every page load.
            // LoadBusStopByBS_Begin_End runs the same BusStopBL call later with the IDs the user
            // clicks.
            BusStopBL.LoadBusStopByBusStopBegin_EndBL(ref strBusStopMessageLog, "Q1T030", "Q1T047");
            
            // Registers the script after the loads. The script carries no server values, so it
            // reaches stop data only through the Ajax methods below.
            JScriptExec();
        }

        /// <summary>
        /// The getters below return static members of BusStopBL, not values computed here. Those
        /// members are kept in the user's session. Each getter returns whatever the user's most
        /// recent BusStopBL load left in them, so the script calls the matching Load method
        /// first and reads the getters right after it.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorX()
        {
            // Copies the list into an array for the client. X is the latitude: the script passes
            // it first to google.maps.LatLng and compares it with the clicked lat in
            // showMarkerWithinCircle.
            return BusStopBL.arrAllBusStopCoorX.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorY()
        {
            // fnlookup fetches only the X, Y and count lists, so in lookup mode the shared name
            // and ID arrays keep whatever the previous flow stored.
            return BusStopBL.arrAllBusStopCoorY.ToArray();
        }
        [Ajax.AjaxMethod]
        public String loadAllBusStopIndex()
        {
            // Returned as a string, while the route count getter returns an int. Both serve as
            // loop bounds in the script, where i < "5" still compares as numbers.
            return BusStopBL.iAllBusStopIndex.ToString();
        }
        [Ajax.AjaxMethod]
        public void switchType(int type)
        {
            // Only stores the mode on the server. The click and zoom_changed handlers in the
            // script test the script's own type variable instead.
            iType = type;//0: default, 1:lookup
        }

        [Ajax.AjaxMethod]
        public Array LoadBusStopByBS_Begin_End_CoorY()
        {
            // Y holds the longitude and X the latitude, in the order the script hands them to
            // google.maps.LatLng.
            return BusStopBL.arrBusStopByRouteCoorY.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array LoadBusStopByBS_Begin_End_CoorX()
        {
            return BusStopBL.arrBusStopByRouteCoorX.ToArray();
        }
        [Ajax.AjaxMethod]
        public int LoadBusStopByBS_Begin_End_Index()
        {
            // showMarker and drawRoute use this count as the loop bound over all four route arrays
            // (X, Y, name, ID). A count larger than an array yields undefined entries on the
            // client.
            return BusStopBL.iBusStopByRouteIndex;
        }
        [Ajax.AjaxMethod]
        public Array LoadBusStopByBS_Begin_End_Name()
        {
            // Each name becomes the InfoWindow content that addMarker opens on mouseover of the
            // matching marker.
            return BusStopBL.arrBusStopByRouteName.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array LoadBusStopByBS_Begin_End_ID()
        {
            // Each ID is stored as the marker's id value, which the click handler in addMarker
            // puts into _BS_Begin or _BS_End.
            return BusStopBL.arrBusStopByRouteID.ToArray();
        }
        
        /// <summary>
        /// Reruns the begin/end load with the two clicked stop IDs and returns
        /// BusStopBL.strThongTinDuongDi. fnFindBusPath writes that string as HTML into the element
        /// pttdd, then reads the route getters, so those reads have to follow this call.
        /// </summary>
        [Ajax.AjaxMethod]
        public String LoadBusStopByBS_Begin_End(String strBS_Begin, String strBS_End)
        {
            // Receives the load's error text, which is never sent back to the client.
            string StrLog = "";
            BusStopBL.LoadBusStopByBusStopBegin_EndBL(ref StrLog,strBS_Begin,strBS_End); 
            return BusStopBL.strThongTinDuongDi;
        }
        /// <summary>
        /// The client gets no return value here. fnSearchAddress calls this once for the start text
        /// and once for the end text, and reads the matches through the LoadBusStopByBS_Begin_End_*
        /// getters after each call. showMarker does not clear earlier markers, so the end matches
        /// appear next to the start matches.
        /// </summary>
        [Ajax.AjaxMethod]
        public void LoadBusStopDetailByName(String strBS)
        {
            string StrLog = "";
            BusStopBL.ViewBusStopDetailByNameBL(ref StrLog, strBS);
        }

        /// <summary>
        /// Vertices of the bus path. drawRoute joins them in index order into one polyline.
        /// </summary>
        [Ajax.AjaxMethod]
        public Array loadPoint_CoorY()
        {
            return FindBusPathBL.arrPointList_CoorY.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array loadPoint_CoorX()
        {
            return FindBusPathBL.arrPointList_CoorX.ToArray();
        }
        /// <summary>
        /// Loop bound for the point arrays in drawRoute. Zero draws an empty polyline.
        /// </summary>
        [Ajax.AjaxMethod]
        public int loadPoint_Index()
        {
            return FindBusPathBL.iPointList_Index;
        }
        /// <summary>
        /// fnFindBusPath calls this after the begin/end load and before the loadPoint_* getters, so
        /// the stop markers and the path line come from the same pair of IDs.
        /// </summary>
        [Ajax.AjaxMethod]
        public void LoadBusPathByBusStop(String strBS_Begin, String strBS_End)
        {
            string StrLog = "";
            FindBusPathBL.ViewBusPathByBusStopBL(ref StrLog, strBS_Begin, strBS_End);
        }

        public void JScriptExec()
        {
            // The page type and the key InitializeMap together identify the block, so registering
            // it twice in one request adds no second copy. The block only defines variables and
            // functions. The map appears once something calls initialize(), which also binds the
            // click and zoom_changed handlers.
            ClientScript.RegisterClientScriptBlock(this.GetType(),"InitializeMap", InitilizeMap());
        }

        /// <summary>
        /// Builds the client script as one fixed string. Its globals hold the map state, the shared
        /// _arrBusStopByRouteID_* arrays and the overlay lists _arrCircle, _arrMarker and
        /// _arrPolyLine. deleteOverlays detaches every overlay in a list and empties that same
        /// array in place, so each flow clears the lists it redraws before adding to them. The
        /// lookup, search and route flows all refill the shared arrays, so whichever flow ran last
        /// decides what a later map click or zoom tests against.
        /// </summary>
        public String InitilizeMap()
        {
            // drawCircle turns a radius in miles into degrees: circleLat = radius / 3963 × 180/π,
            // and circleLng = circleLat / cos(lat). At zoom 13 the center-to-west-edge span is
            // 0.087890625°, so _deviation is 1. Radius 1 then gives circleLat ≈ 0.01446° and, near
            // latitude 10.78, circleLng ≈ 0.01472°. Zooming in one level halves the span,
            // _deviation drops to about 0.5 and the circle shrinks with it. Passing 64 points
            // gives 66 vertices, the last two repeating the first.
            StringBuilder sb = new StringBuilder();
            // The script tags are written by hand because the three-argument
            // RegisterClientScriptBlock overload emits the string exactly as given.
            // showMarkerWithinCircle keeps a stop when (x − lat)² + (y − lng)² is below
            // _circleradius. That value is the squared offset of the circle's first vertex, which
            // equals circleLng², about 0.000217 for circleLng ≈ 0.01472.
            sb.Append("<script>");

            //CENTER MAP
            sb.Append(
            @"
                var _map;
                var centerLatitude = 10.779622500015304;
                var centerLongitude = 106.68488502502441;
                var startZoom = 13;
                // Show In Circle (Khoanh Vung)
//                var _arrShowInCircle_BusCoorX = new Array();
//                var _arrShowInCircle_BusCoorY = new Array();
//                var _ShowInCircle_BusCoorIndex=0;
                //Load Bus Stop
                var _arrBusStopByRouteID_BusCoorX = new Array();
                var _arrBusStopByRouteID_BusCoorY = new Array();
                var _BusStopByRouteID_BusCoorIndex=0;
                var _arrBusStopByRouteID_Name = new Array();
                var _arrBusStopByRouteID_ID = new Array();
                //Load Point
                var _arrPoint_BusCoorX = [];
                var _arrPoint_BusCoorY = [];
                var _Point_Index=0;
                //Draw Circle
                var pointNum = 64; //64 point to draw a circle
                var _radius = 1; // radius dùng để tính tỷ lệ
                var _offset = 0.0113155;
                var _lat;
                var _lng;
                var _zoomlevel;
                var _deviation = 1; // phương sai khoảng cách từ tâm ra biên của các level
                var chkDrawLayer = 0; //Kiểm tra đã vẽ circle chưa
                var _distanceatlevel13 = 0.087890625; // This is the distance from the center to the left edge in degrees at zoom level 13.
                var _circleradius;  // radius thực
                var d2r = Math.PI / 180;   // degrees to radians: 1 rad = ? độ
                var r2d = 180 / Math.PI;   // radians to degrees: 1 độ = ? rad
                var EarthsRadius = 3963; // 3963 is the radius of the earth in miles
                //Toolbox
                var type=0; 
                //---Overlays---
                var _arrCircle = [];
                //InfoWindow
                var infoWindow = null;
                //Marker
                var _arrMarker = [];
                //Line
                var _arrPolyLine = [];

                function drawCircle(radius, points, lat, lng, map) {

                    var circleLat = (radius / EarthsRadius) * r2d;
                    var circleLng = circleLat / Math.cos(lat * d2r);
                    var mapCordinates = new Array();
                    for (var i = 0; i < (points + 2); i++) {
                        var theta = Math.PI * (i / (points / 2));
                        var vertexLng = lng + (circleLng * Math.cos(theta));
                        var vertexLat = lat + (circleLat * Math.sin(theta));
                        mapCordinates.push(new google.maps.LatLng(vertexLat, vertexLng));
                    }
                    //Tính circle radius
                    _circleradius = (mapCordinates[0].lat() - lat) * (mapCordinates[0].lat() - lat) + (mapCordinates[0].lng() - lng) * (mapCordinates[0].lng() - lng);
                    deleteOverlays(_arrCircle);
                    var circle = new google.maps.Polygon({
                        path: mapCordinates,
                        strokeColor: '#6671FA',
                        strokeOpacity: 0.8,
                        strokeWeight: 2,
                        fillColor: '#B5C8EF',
                        fillOpacity: 0.5
                    });
                    circle.setMap(map);
                    _arrCircle.push(circle);
                    chkDrawLayer = 1;
                }
                
//                function deleteCircleOverlays() {
//                    if (_arrCircle) {
//                        for (i in _arrCircle) {
//                            _arrCircle[i].setMap(null);
//                        }
//                        _arrCircle.length = 0;
//                    }
//                }

                function deleteOverlays(overlay) {
                    if (overlay) {
                        for (i in overlay) {
                            overlay[i].setMap(null);
                        }
                        overlay.length = 0;
                    }
                }
                
                function loadShowInCirclePoints()
                {   
                    _BusStopByRouteID_BusCoorIndex = DefaultU.loadAllBusStopIndex().value;
                    _arrBusStopByRouteID_BusCoorX = DefaultU.loadAllBusStopCoorX().value;
                    _arrBusStopByRouteID_BusCoorY = DefaultU.loadAllBusStopCoorY().value;
                }
                
                function fnSearchAddress()
                {
                    //Delete all current overlays
                    deleteOverlays(_arrMarker);
                    deleteOverlays(_arrCircle);
                    deleteOverlays(_arrPolyLine);
                    _BS_Begin='';
                    _BS_End='';            

                    // Show các Bus Stop Begin
                    var BS_Begin = document.getElementById('txtStart').value;
                    
                    DefaultU.LoadBusStopDetailByName(BS_Begin);
                    _arrBusStopByRouteID_BusCoorX =DefaultU.LoadBusStopByBS_Begin_End_CoorX().value;
                    _arrBusStopByRouteID_BusCoorY =DefaultU.LoadBusStopByBS_Begin_End_CoorY().value;
                    _BusStopByRouteID_BusCoorIndex =DefaultU.LoadBusStopByBS_Begin_End_Index().value;
                    _arrBusStopByRouteID_Name = DefaultU.LoadBusStopByBS_Begin_End_Name().value;
                    _arrBusStopByRouteID_ID = DefaultU.LoadBusStopByBS_Begin_End_ID().value;
                    
                    showMarker(_map,'1');
                    
                    //Show các Bus Stop End
                    var BS_End = document.getElementById('txtEnd').value;
                    
                    DefaultU.LoadBusStopDetailByName(BS_End);
                    _arrBusStopByRouteID_BusCoorX =DefaultU.LoadBusStopByBS_Begin_End_CoorX().value;
                    _arrBusStopByRouteID_BusCoorY =DefaultU.LoadBusStopByBS_Begin_End_CoorY().value;
                    _BusStopByRouteID_BusCoorIndex =DefaultU.LoadBusStopByBS_Begin_End_Index().value;
                    _arrBusStopByRouteID_Name = DefaultU.LoadBusStopByBS_Begin_End_Name().value;
                    _arrBusStopByRouteID_ID = DefaultU.LoadBusStopByBS_Begin_End_ID().value;

                    showMarker(_map,'1');
                }

                function fnFindBusPath(BS_Begin,BS_End)
                {
                    var ttdd = DefaultU.LoadBusStopByBS_Begin_End(BS_Begin,BS_End).value;
                    document.getElementById('pttdd').innerHTML = ttdd;
                    _arrBusStopByRouteID_BusCoorX =DefaultU.LoadBusStopByBS_Begin_End_CoorX().value;
                    _arrBusStopByRouteID_BusCoorY =DefaultU.LoadBusStopByBS_Begin_End_CoorY().value;
                    _BusStopByRouteID_BusCoorIndex =DefaultU.LoadBusStopByBS_Begin_End_Index().value;
                    _arrBusStopByRouteID_Name = DefaultU.LoadBusStopByBS_Begin_End_Name().value;

                    DefaultU.LoadBusPathByBusStop(BS_Begin,BS_End);

                    _arrPoint_BusCoorX = DefaultU.loadPoint_CoorX().value;
                    _arrPoint_BusCoorY = DefaultU.loadPoint_CoorY().value;
                    _Point_Index = DefaultU.loadPoint_Index().value;
                    drawRoute(_map);
                }

                function showMarkerWithinCircle(pointX,pointY,pointIndex,lat, lon, map, circleradius) {
                    deleteOverlays(_arrMarker);

                    var checkCordinate;
                    for (var i = 0; i < pointIndex; i++) {
                        checkCordinate = (pointX[i] - lat) * (pointX[i] - lat) + (pointY[i] - lon) * (pointY[i] - lon);
                        if (checkCordinate < circleradius) {
                            var newlatlng = new google.maps.LatLng(pointX[i], pointY[i]);
                            var marker = new google.maps.Marker({
                                position: newlatlng,
                                map: map
                            });
                            _arrMarker.push(marker);
                        } //end if
                    } //end for

                }

                function initialize() {
                    //Create a Map
                    var myOptions = {
                        zoom: startZoom,
                        center: new google.maps.LatLng(centerLatitude, centerLongitude),
                        mapTypeId: google.maps.MapTypeId.ROADMAP,
                        streetViewControl: false,
                        styles: [
                        {
                            featureType: 'transit',
                            stylers: [
                            { visibility: 'off' }
                            ]
                        }
                        ]
                    };

                    _map = new google.maps.Map(document.getElementById('mapDiv'), myOptions);
                    
                    //Draw Circle
                   google.maps.event.addDomListener(_map, 'click', function (event) {
                        if(type==1){//lookup
                            _lat = event.latLng.lat();
                            _lng = event.latLng.lng();
                            var w = _map.getBounds().getSouthWest().lng(); //Lấy tọa độ lng của vùng biên bản đồ
                            var centerLng = _map.getCenter().lng(); // Lấy tọa độ lng ở giữa của bản đồ
                            var distance = centerLng - w; // Lấy khoảng cách từ giữa --> biên
                            _deviation = distance / _distanceatlevel13; // Tính tỷ lệ từ giữa ra biên
                            //Khi zoom tăng tên thì distance sẽ nhỏ xuống, ng lại tăng lên khi zoom nhỏ xuống
                            //alert(ylevel);

                            drawCircle(_radius * _deviation, pointNum, _lat, _lng, _map);
                            showMarkerWithinCircle(_arrBusStopByRouteID_BusCoorX,_arrBusStopByRouteID_BusCoorY,_BusStopByRouteID_BusCoorIndex, _lat, _lng, _map, _circleradius);
                            
                        }
                        else if(type==0){//default
                            if (infoWindow != null) infoWindow.close();
                            //addMarker(_map,event.latLng.lat(),event.latLng.lng(),'Test','Hello World');
                        }
                    });

                    //zoom change
                    google.maps.event.addDomListener(_map, 'zoom_changed', function (oldLevel, newLevel) {
                        if(type == 1){//lookup
                            _zoomlevel = newLevel;
                            if (chkDrawLayer == 1) {
                                var w = _map.getBounds().getSouthWest().lng(); //Lấy tọa độ lng của vùng biên bản đồ
                                var centerLng = _map.getCenter().lng(); // Lấy tọa độ lng ở giữa của bản đồ
                                var distance = centerLng - w; // Lấy khoảng cách từ giữa --> biên
                                _deviation = distance / _distanceatlevel13; // Tính tỷ lệ từ giữa ra biên
                                //Khi zoom tăng tên thì distance sẽ nhỏ xuống, ng lại tăng lên khi zoom nhỏ xuống
                                drawCircle(_radius * _deviation, pointNum, _lat, _lng, _map);
                                showMarkerWithinCircle(_arrBusStopByRouteID_BusCoorX,_arrBusStopByRouteID_BusCoorY,_BusStopByRouteID_BusCoorIndex, _lat, _lng, _map, _circleradius);
                            }
                        }
                        else if(type == 0){//default
                        }
                    });     
    
                } //end function

                function closeInfoWindow() {
                    infoWindow.close();
                }
                
                var _BS_Begin='';
                var _BS_End='';
                function addMarker(map,markerOption,content,searchaddress,busID)
                {
                    var marker = new google.maps.Marker({position: markerOption,map:map});
                    marker.setValues({id: busID});
                    if(searchaddress == 1){                    
                        google.maps.event.addListener(marker, 'click', function(){
                            //alert(marker.get('id'));
                            if(_BS_Begin == '')
                            {
                                _BS_Begin=marker.get('id');
                            }
                            else if(_BS_Begin != '' && _BS_End=='')
                            {
                                _BS_End=marker.get('id');
                                deleteOverlays(_arrMarker)
                                fnFindBusPath(_BS_Begin,_BS_End);
                                _BS_Begin='';
                                _BS_End='';
                            }
                        });
                    }

                    google.maps.event.addListener(marker, 'mouseover', function(){
                        setInfoWindow(map,marker,content);
                    });
                    google.maps.event.addListener(marker, 'mouseout', function(){
                        closeInfoWindow();
                    });
                    
                    _arrMarker.push(marker);
                }

                function setInfoWindow(map,marker,content)
                {
                    infoWindow = new google.maps.InfoWindow({
                        content: content
                    });
                    infoWindow.open(map, marker);
                }
    
                function fnlookup(){
                    type = 1;
                    _BS_Begin='';
                    _BS_End='';
                    deleteOverlays(_arrMarker);
                    deleteOverlays(_arrPolyLine);
                    loadShowInCirclePoints();
                    DefaultU.switchType(1);
                    return false;
                }

                function fndefault(){
                    type = 0;
                    _BS_Begin='';
                    _BS_End='';
                    deleteOverlays(_arrMarker);
                    deleteOverlays(_arrCircle);
                    deleteOverlays(_arrPolyLine);
                    DefaultU.switchType(0);
                    return false;
                }
                function showMarker(map,searchaddress)
                {
                    var markerOption;
                    for(var i=0;i<_BusStopByRouteID_BusCoorIndex;i++)
                    {
                        markerOption =  new google.maps.LatLng(_arrBusStopByRouteID_BusCoorX[i], _arrBusStopByRouteID_BusCoorY[i]);
                        addMarker(map,markerOption,_arrBusStopByRouteID_Name[i],searchaddress,_arrBusStopByRouteID_ID[i]);
                    }
                }
                function drawRoute(map){
                    var arrPoints = [];
                    var markerOption;
                    for(var i=0;i<_BusStopByRouteID_BusCoorIndex;i++)
                    {
                        markerOption =  new google.maps.LatLng(_arrBusStopByRouteID_BusCoorX[i], _arrBusStopByRouteID_BusCoorY[i]);
                        addMarker(map,markerOption,_arrBusStopByRouteID_Name[i],'0',_arrBusStopByRouteID_ID[i]);
                    }
                    for(var i=0;i<_Point_Index;i++)
                    {
                        arrPoints.push(new google.maps.LatLng(_arrPoint_BusCoorX[i], _arrPoint_BusCoorY[i]));
                    }
                    var busPath = new google.maps.Polyline({
                        path: arrPoints,
                        strokeColor: '#0000FF',
                        strokeOpacity: 0.9,
                        strokeWeight: 2
                    });
                    busPath.setMap(map);
                    _arrPolyLine.push(busPath);
                }

            ");

            // Marker clicks form a two-step picker. addMarker wires clicks only when searchaddress
            // == 1; showMarker passes '1', which loosely equals 1, while drawRoute passes '0'. The
            // first click stores the marker's id in _BS_Begin. The second stores _BS_End, clears
            // all markers, runs fnFindBusPath and resets both ids to empty. fnlookup, fndefault
            // and fnSearchAddress also reset the pair, so a half-finished pick never carries into
            // another mode.
            sb.Append("</script>");
            // The returned text goes unchanged to RegisterClientScriptBlock in JScriptExec.
            return sb.ToString();

        }
    }
}
