using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.GUI.PCWebPackage;
using Xunit;

namespace BusMapProject.Tests
{
    /// <summary>
    /// The data jobs through DefaultU's [Ajax.AjaxMethod] methods, as the page's script calls them,
    /// against db/BUS_demo.sql in the SQL Server stand-in, and the page as ./run.sh serves it.
    /// </summary>
    public class BusMapTests : IDisposable
    {
        private static readonly DefaultU page;

        static BusMapTests()
        {
            // Under the test host, the first Page hands ConfigurationManager over to System.Web,
            // which does not read App.config: BusStopDA takes its connection string before that.
            RuntimeHelpers.RunClassConstructor(typeof(BusStopDA).TypeHandle);
            // Nor does a Page made once a request context has been set.
            page = new DefaultU();
        }

        public BusMapTests()
        {
            HttpContext.Current = NewUser();
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        /// <summary>
        /// A request of a user of its own: a session in which the loads keep their results.
        /// </summary>
        private static HttpContext NewUser()
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("user",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return context;
        }

        [Fact]
        public void SearchByNameFindsTheStopsWhoseNameContainsTheText()
        {
            page.LoadBusStopDetailByName("nguyen");
            Assert.Equal(3, page.LoadBusStopByBS_Begin_End_Index());
            Assert.Equal(new[] { "Q3T015", "Q1T036", "Q1T050" }, page.LoadBusStopByBS_Begin_End_ID().Cast<String>());
            Assert.Equal(new[] { "Nguyen Dinh Chieu", "Nguyen Thi Minh Khai", "Nguyen Trai" }, page.LoadBusStopByBS_Begin_End_Name().Cast<String>());
            Assert.Equal(new[] { 10.7850, 10.7771, 10.7700 }, page.LoadBusStopByBS_Begin_End_CoorX().Cast<double>());
            Assert.Equal(new[] { 106.6860, 106.6910, 106.6880 }, page.LoadBusStopByBS_Begin_End_CoorY().Cast<double>());

            page.LoadBusStopDetailByName("");
            Assert.Equal(0, page.LoadBusStopByBS_Begin_End_Index());
            Assert.Empty(page.LoadBusStopByBS_Begin_End_ID());

            // Another user's route, loaded between this user's search and its getters, leaves them alone.
            HttpContext user = HttpContext.Current;
            page.LoadBusStopDetailByName("nguyen");
            HttpContext.Current = NewUser();
            page.LoadBusStopByBS_Begin_End("Q1T030", "Q1T047");
            HttpContext.Current = user;
            Assert.Equal(new[] { "Q3T015", "Q1T036", "Q1T050" }, page.LoadBusStopByBS_Begin_End_ID().Cast<String>());
        }

        [Fact]
        public void RouteBetweenTwoStopsGivesItsStopsFromBeginToEnd()
        {
            String description = page.LoadBusStopByBS_Begin_End("Q1T030", "Q1T047");
            Assert.Equal("Tuyến <b>Tuyen 01: Cho Ben Thanh - Nga Sau Dan Chu</b>: từ <b>Cho Ben Thanh</b> đến <b>Nga Sau Dan Chu</b>, 7 trạm.", description);
            Assert.Equal(7, page.LoadBusStopByBS_Begin_End_Index());
            Assert.Equal(new[] { "Q1T030", "Q1T033", "Q1T036", "Q1T039", "Q1T042", "Q1T045", "Q1T047" }, page.LoadBusStopByBS_Begin_End_ID().Cast<String>());

            // The way back runs on the route's other direction.
            page.LoadBusStopByBS_Begin_End("Q1T047", "Q1T030");
            Assert.Equal(new[] { "Q1T047", "Q1T045", "Q1T042", "Q1T039", "Q1T036", "Q1T033", "Q1T030" }, page.LoadBusStopByBS_Begin_End_ID().Cast<String>());
        }

        [Fact]
        public void NoRouteJoinsStopsOnDifferentRoutes()
        {
            Assert.Equal("Không có tuyến xe buýt nào nối hai trạm này.", page.LoadBusStopByBS_Begin_End("Q1T047", "Q3T021"));
            Assert.Equal(0, page.LoadBusStopByBS_Begin_End_Index());
            Assert.Empty(page.LoadBusStopByBS_Begin_End_Name());
        }

        [Fact]
        public void RouteWithTheFewestStopsIsChosen()
        {
            // Route 1 joins them in 5 stops, route 2 in 3.
            Assert.Contains("Tuyen 02", page.LoadBusStopByBS_Begin_End("Q1T030", "Q1T042"));
            Assert.Equal(new[] { "Q1T030", "Q3T012", "Q1T042" }, page.LoadBusStopByBS_Begin_End_ID().Cast<String>());
        }

        [Fact]
        public void PathGivesThePointsInOrderAlongTheRoute()
        {
            page.LoadBusPathByBusStop("Q3T012", "Q3T018");
            Assert.Equal(4, page.loadPoint_Index());
            Assert.Equal(new[] { 10.7762, 10.7817, 10.7850, 10.7880 }, page.loadPoint_CoorX().Cast<double>());
            Assert.Equal(new[] { 106.6885, 106.6840, 106.6860, 106.6885 }, page.loadPoint_CoorY().Cast<double>());

            // Another user's path, looked up between this user's lookup and its getters, leaves them alone.
            HttpContext user = HttpContext.Current;
            HttpContext.Current = NewUser();
            page.LoadBusPathByBusStop("Q1T030", "Q1T047");
            HttpContext.Current = user;
            Assert.Equal(4, page.loadPoint_Index());
        }

        [Fact]
        public void AllStopsAreLoadedForTheLookup()
        {
            String strMessageLog = "";
            BusStopBL.LoadAllBusStopBL(ref strMessageLog);
            Assert.Equal("", strMessageLog);
            Assert.Equal("15", page.loadAllBusStopIndex());
            Assert.Equal(15, page.loadAllBusStopCoorX().Length);
            Assert.Equal(10.7725, page.loadAllBusStopCoorX().GetValue(0));
            Assert.Equal(106.6980, page.loadAllBusStopCoorY().GetValue(0));
        }

        [Fact]
        public void StopsOfARouteInOrderAndANonNumericRouteID()
        {
            String strMessageLog = "";
            DataTable tbBusStop = BusStopDA.LoadBusStopByRouteIDDA(ref strMessageLog, "2");
            Assert.Equal(new[] { "Q1T030", "Q3T012", "Q1T042", "Q3T015", "Q3T018", "Q3T021" }, tbBusStop.Rows.Cast<DataRow>().Select(row => (String)row["BS_ID"]));

            Assert.Null(BusStopDA.LoadBusStopByRouteIDDA(ref strMessageLog, "abc"));
            Assert.NotEqual("", strMessageLog);
        }

        [Fact]
        public void DetailOfOneStop()
        {
            String strMessageLog = "";
            DataTable tbBusStop = BusStopDA.LoadBusStopDetailDA(ref strMessageLog, "Q1T042");
            Assert.Single(tbBusStop.Rows);
            Assert.Equal("Cach Mang Thang Tam", tbBusStop.Rows[0]["BS_NAME"]);
            Assert.Equal(10.7817, tbBusStop.Rows[0]["BS_LAT"]);
        }

        [Fact]
        public void PageServesTheMapWithItsScripts()
        {
            HttpContext.Current = null; // the site's client is outside any request, and web requests read no settings in one
            String html = new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString("http://127.0.0.1:8080/GUI/PCWebPackage/DefaultU.aspx");
            Assert.Contains("var DefaultU = {", html);
            Assert.Contains("LoadBusStopByBS_Begin_End: function(strBS_Begin, strBS_End)", html);
            Assert.Contains("function initialize()", html);
            foreach (String id in new[] { "mapDiv", "txtStart", "txtEnd", "pttdd" })
                Assert.Contains("id=\"" + id + "\"", html);
        }
    }
}
