using System;
using System.Collections.Generic;
using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// The path between two stops, which the page draws as a polyline: the points of the stops, in
    /// order along the route that joins them, X latitude and Y longitude.
    /// </summary>
    public class FindBusPathBL
    {
        public static List<double> arrPointList_CoorX = new List<double>();
        public static List<double> arrPointList_CoorY = new List<double>();
        public static int iPointList_Index = 0;

        public static DataTable ViewBusPathByBusStopBL(ref String strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            DataTable tbBusStop = BusStopDA.LoadBusStopDetailByBuStopBegin_EndDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            iPointList_Index = BusStopBL.FillCoor(tbBusStop, arrPointList_CoorX, arrPointList_CoorY);
            return tbBusStop;
        }
    }
}
