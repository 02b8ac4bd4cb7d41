using System;
using System.Collections.Generic;
using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// The path between two stops, which the page draws as a polyline: the points of the stops, in
    /// order along the route that joins them, X latitude and Y longitude, kept in the user's session.
    /// </summary>
    public class FindBusPathBL
    {
        public static List<double> arrPointList_CoorX { get { return BusStopBL.UserState<List<double>>("arrPointList_CoorX"); } }
        public static List<double> arrPointList_CoorY { get { return BusStopBL.UserState<List<double>>("arrPointList_CoorY"); } }
        public static int iPointList_Index { get { return arrPointList_CoorX.Count; } }

        public static DataTable ViewBusPathByBusStopBL(ref String strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            DataTable tbBusStop = BusStopDA.LoadBusStopDetailByBuStopBegin_EndDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            BusStopBL.FillCoor(tbBusStop, arrPointList_CoorX, arrPointList_CoorY);
            return tbBusStop;
        }
    }
}
