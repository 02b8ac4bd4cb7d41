using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// Loads bus stops through BusStopDA into lists that DefaultU's getters read: X holds latitude
    /// and Y longitude. The lists are the current user's, kept in the session, so one user's load
    /// does not change what another reads. Each load refills its lists, emptying them when the DA
    /// returns null, and returns the DA's table with the DA's message in strMessageLog.
    /// </summary>
    public class BusStopBL
    {
        public static List<double> arrAllBusStopCoorX { get { return UserState<List<double>>("arrAllBusStopCoorX"); } }
        public static List<double> arrAllBusStopCoorY { get { return UserState<List<double>>("arrAllBusStopCoorY"); } }
        public static int iAllBusStopIndex { get { return arrAllBusStopCoorX.Count; } }

        public static List<double> arrBusStopByRouteCoorX { get { return UserState<List<double>>("arrBusStopByRouteCoorX"); } }
        public static List<double> arrBusStopByRouteCoorY { get { return UserState<List<double>>("arrBusStopByRouteCoorY"); } }
        public static List<String> arrBusStopByRouteName { get { return UserState<List<String>>("arrBusStopByRouteName"); } }
        public static List<String> arrBusStopByRouteID { get { return UserState<List<String>>("arrBusStopByRouteID"); } }
        public static int iBusStopByRouteIndex { get { return arrBusStopByRouteCoorX.Count; } }

        /// <summary>
        /// The route description, as HTML, of the user's last LoadBusStopByBusStopBegin_EndBL call.
        /// </summary>
        public static String strThongTinDuongDi
        {
            get { return (String)HttpContext.Current.Session["strThongTinDuongDi"] ?? ""; }
            set { HttpContext.Current.Session["strThongTinDuongDi"] = value; }
        }

        public static DataTable LoadAllBusStopBL(ref String strMessageLog)
        {
            DataTable tbBusStop = BusStopDA.LoadAllBusStopDA(ref strMessageLog);
            FillCoor(tbBusStop, arrAllBusStopCoorX, arrAllBusStopCoorY);
            return tbBusStop;
        }

        /// <summary>
        /// The stops whose name contains strBusStopName.
        /// </summary>
        public static DataTable ViewBusStopDetailByNameBL(ref String strMessageLog, String strBusStopName)
        {
            DataTable tbBusStop = BusStopDA.ViewBusStopDetailByNameDA(ref strMessageLog, strBusStopName);
            FillBusStopByRoute(tbBusStop);
            return tbBusStop;
        }

        /// <summary>
        /// The stops from begin to end on the route that joins them, and its description.
        /// </summary>
        public static DataTable LoadBusStopByBusStopBegin_EndBL(ref String strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            DataTable tbBusStop = BusStopDA.LoadBusStopDetailByBuStopBegin_EndDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            FillBusStopByRoute(tbBusStop);
            if (tbBusStop == null)
                strThongTinDuongDi = HttpUtility.HtmlEncode(strMessageLog);
            else if (iBusStopByRouteIndex == 0)
                strThongTinDuongDi = "Không có tuyến xe buýt nào nối hai trạm này.";
            else
                strThongTinDuongDi = String.Format("Tuyến <b>{0}</b>: từ <b>{1}</b> đến <b>{2}</b>, {3} trạm.",
                    HttpUtility.HtmlEncode(tbBusStop.Rows[0]["BR_NAME"]),
                    HttpUtility.HtmlEncode(arrBusStopByRouteName[0]),
                    HttpUtility.HtmlEncode(arrBusStopByRouteName[iBusStopByRouteIndex - 1]),
                    iBusStopByRouteIndex);
            return tbBusStop;
        }

        private static void FillBusStopByRoute(DataTable tbBusStop)
        {
            FillCoor(tbBusStop, arrBusStopByRouteCoorX, arrBusStopByRouteCoorY);
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            if (tbBusStop == null)
                return;
            foreach (DataRow row in tbBusStop.Rows)
            {
                arrBusStopByRouteName.Add(row["BS_NAME"].ToString());
                arrBusStopByRouteID.Add(row["BS_ID"].ToString());
            }
        }

        /// <summary>
        /// Refills the two lists with the rows' latitudes and longitudes.
        /// </summary>
        internal static void FillCoor(DataTable tbBusStop, List<double> arrCoorX, List<double> arrCoorY)
        {
            arrCoorX.Clear();
            arrCoorY.Clear();
            if (tbBusStop != null)
                foreach (DataRow row in tbBusStop.Rows)
                {
                    arrCoorX.Add(Convert.ToDouble(row["BS_LAT"]));
                    arrCoorY.Add(Convert.ToDouble(row["BS_LNG"]));
                }
        }

        /// <summary>
        /// The current user's object stored in the session under strKey, made on first use.
        /// </summary>
        internal static T UserState<T>(String strKey) where T : new()
        {
            if (HttpContext.Current.Session[strKey] == null)
                HttpContext.Current.Session[strKey] = new T();
            return (T)HttpContext.Current.Session[strKey];
        }
    }
}
