using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// Loads bus stops through BusStopDA into static lists that DefaultU's getters read: X holds
    /// latitude and Y longitude. Each load refills its lists, emptying them when the DA returns null,
    /// and returns the DA's table with the DA's message in strMessageLog.
    /// </summary>
    public class BusStopBL
    {
        public static List<double> arrAllBusStopCoorX = new List<double>();
        public static List<double> arrAllBusStopCoorY = new List<double>();
        public static int iAllBusStopIndex = 0;

        public static List<double> arrBusStopByRouteCoorX = new List<double>();
        public static List<double> arrBusStopByRouteCoorY = new List<double>();
        public static List<String> arrBusStopByRouteName = new List<String>();
        public static List<String> arrBusStopByRouteID = new List<String>();
        public static int iBusStopByRouteIndex = 0;

        /// <summary>
        /// The route description, as HTML, of the last LoadBusStopByBusStopBegin_EndBL call.
        /// </summary>
        public static String strThongTinDuongDi = "";

        public static DataTable LoadAllBusStopBL(ref String strMessageLog)
        {
            DataTable tbBusStop = BusStopDA.LoadAllBusStopDA(ref strMessageLog);
            iAllBusStopIndex = FillCoor(tbBusStop, arrAllBusStopCoorX, arrAllBusStopCoorY);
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
            iBusStopByRouteIndex = FillCoor(tbBusStop, arrBusStopByRouteCoorX, arrBusStopByRouteCoorY);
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
        /// Refills the two lists with the rows' latitudes and longitudes and returns their count.
        /// </summary>
        internal static int FillCoor(DataTable tbBusStop, List<double> arrCoorX, List<double> arrCoorY)
        {
            arrCoorX.Clear();
            arrCoorY.Clear();
            if (tbBusStop != null)
                foreach (DataRow row in tbBusStop.Rows)
                {
                    arrCoorX.Add(Convert.ToDouble(row["BS_LAT"]));
                    arrCoorY.Add(Convert.ToDouble(row["BS_LNG"]));
                }
            return arrCoorX.Count;
        }
    }
}
