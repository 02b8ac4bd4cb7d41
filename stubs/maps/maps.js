// Stand-in for the Google Maps JavaScript API, which can't be had here. It holds only the members
// that DefaultU's map script calls, and draws the map div as a plain box with a flat projection
// around the centre (360 / (256 * 2^zoom) degrees a pixel): markers as small clickable elements,
// polylines and polygons as SVG, an info window as a box above its marker. A click on the box
// fires the map's click listeners with event.latLng; the mouse wheel changes the zoom by one.
var google = { maps: {} };
(function (maps) {
    var SVG = 'http://www.w3.org/2000/svg';

    function LatLng(lat, lng) { this._lat = lat; this._lng = lng; }
    LatLng.prototype.lat = function () { return this._lat; };
    LatLng.prototype.lng = function () { return this._lng; };

    function listeners(target, name) {
        target._listeners = target._listeners || {};
        return target._listeners[name] = target._listeners[name] || [];
    }
    function fire(target, name, args) {
        listeners(target, name).slice().forEach(function (listener) { listener.apply(target, args || []); });
    }
    function addListener(target, name, listener) { listeners(target, name).push(listener); }

    function Map(div, options) {
        var map = this;
        this.div = div;
        this.zoom = options.zoom;
        this.center = options.center;
        this.overlays = [];
        div.style.position = 'relative';
        div.style.overflow = 'hidden';
        div.style.background = '#eae6dc';
        this.svg = document.createElementNS(SVG, 'svg');
        this.svg.setAttribute('style', 'position:absolute;left:0;top:0;width:100%;height:100%;pointer-events:none');
        div.appendChild(this.svg);
        div.addEventListener('click', function (e) {
            if (e.target != div)
                return; // a marker's click
            var box = div.getBoundingClientRect();
            fire(map, 'click', [{ latLng: map.fromPixel(e.clientX - box.left, e.clientY - box.top) }]);
        });
        div.addEventListener('wheel', function (e) {
            e.preventDefault();
            var old = map.zoom;
            map.zoom = Math.max(0, Math.min(21, map.zoom + (e.deltaY < 0 ? 1 : -1)));
            if (map.zoom == old)
                return;
            map.overlays.forEach(function (overlay) { overlay.draw(); });
            fire(map, 'zoom_changed', [old, map.zoom]);
        });
    }
    Map.prototype.degreesPerPixel = function () { return 360 / (256 * Math.pow(2, this.zoom)); };
    Map.prototype.toPixel = function (latLng) {
        var d = this.degreesPerPixel();
        return { x: this.div.clientWidth / 2 + (latLng.lng() - this.center.lng()) / d,
                 y: this.div.clientHeight / 2 + (this.center.lat() - latLng.lat()) / d };
    };
    Map.prototype.fromPixel = function (x, y) {
        var d = this.degreesPerPixel();
        return new LatLng(this.center.lat() - (y - this.div.clientHeight / 2) * d,
                          this.center.lng() + (x - this.div.clientWidth / 2) * d);
    };
    Map.prototype.getCenter = function () { return this.center; };
    Map.prototype.getBounds = function () {
        var map = this;
        return { getSouthWest: function () { return map.fromPixel(0, map.div.clientHeight); } };
    };

    // An overlay is drawn on its map, redrawn on zoom, and removed by setMap(null).
    function setMap(map) {
        if (this.map) {
            this.map.overlays.splice(this.map.overlays.indexOf(this), 1);
            if (this.element)
                this.element.remove();
            if (this.infoWindow)
                this.infoWindow.close(); // an info window closes with its marker
        }
        this.map = map;
        if (map) {
            map.overlays.push(this);
            this.draw();
        }
    }

    function Marker(options) {
        this.position = options.position;
        this.values = {};
        this.setMap(options.map);
    }
    Marker.prototype.setMap = setMap;
    Marker.prototype.setValues = function (values) {
        for (var key in values)
            this.values[key] = values[key];
    };
    Marker.prototype.get = function (key) { return this.values[key]; };
    Marker.prototype.draw = function () {
        var marker = this;
        if (!this.element) {
            this.element = document.createElement('div');
            this.element.style.cssText = 'position:absolute;width:10px;height:10px;margin:-12px 0 0 -6px;cursor:pointer;'
                + 'background:#d33;border:1px solid #700;border-radius:6px 6px 6px 0';
            ['click', 'mouseover', 'mouseout'].forEach(function (name) {
                marker.element.addEventListener(name, function () { fire(marker, name); });
            });
        }
        var pixel = this.map.toPixel(this.position);
        this.element.style.left = pixel.x + 'px';
        this.element.style.top = pixel.y + 'px';
        this.map.div.appendChild(this.element);
    };

    function Shape(tag) {
        function shape(options) { this.options = options; }
        shape.prototype.setMap = setMap;
        shape.prototype.draw = function () {
            var options = this.options, map = this.map;
            this.element = this.element || document.createElementNS(SVG, tag);
            this.element.setAttribute('points', options.path.map(function (latLng) {
                var pixel = map.toPixel(latLng);
                return pixel.x + ',' + pixel.y;
            }).join(' '));
            this.element.setAttribute('stroke', options.strokeColor);
            this.element.setAttribute('stroke-opacity', options.strokeOpacity);
            this.element.setAttribute('stroke-width', options.strokeWeight);
            this.element.setAttribute('fill', tag == 'polygon' ? options.fillColor : 'none');
            this.element.setAttribute('fill-opacity', options.fillOpacity || 0);
            map.svg.appendChild(this.element);
        };
        return shape;
    }

    function InfoWindow(options) { this.content = options.content; }
    InfoWindow.prototype.open = function (map, marker) {
        this.close();
        marker.infoWindow = this;
        var pixel = map.toPixel(marker.position);
        this.element = document.createElement('div');
        this.element.style.cssText = 'position:absolute;transform:translate(-50%,-100%);margin-top:-16px;padding:4px 8px;'
            + 'background:#fff;border:1px solid #888;white-space:nowrap;pointer-events:none';
        this.element.style.left = pixel.x + 'px';
        this.element.style.top = pixel.y + 'px';
        this.element.innerHTML = this.content;
        map.div.appendChild(this.element);
    };
    InfoWindow.prototype.close = function () {
        if (this.element)
            this.element.remove();
    };

    maps.LatLng = LatLng;
    maps.Map = Map;
    maps.MapTypeId = { ROADMAP: 'roadmap' };
    maps.Marker = Marker;
    maps.InfoWindow = InfoWindow;
    maps.Polyline = Shape('polyline');
    maps.Polygon = Shape('polygon');
    maps.event = { addListener: addListener, addDomListener: addListener };
})(google.maps);
