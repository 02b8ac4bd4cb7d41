/*
 * Runs stored procedures on the database named by the BUS_demo connection string and returns each
 * result set as a DataTable. Every method follows the same steps: build a connection and a
 * stored-procedure command, bind any parameters, then let a SqlDataAdapter fill a new table.
 * Exceptions never leave a method. The exception text goes into the caller's ref message and the
 * method returns null, while a successful call clears the message to an empty string.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BusMapProject.BUS.DataAccess
{
    /// <summary>
    /// Holds no state besides the connection string. Each call builds its own connection, command
    /// and adapter, so the calls do not depend on one another or on their order.
    /// </summary>
    public class BusStopDA
    {
        /// <summary>
        /// The connection string named BUS_demo in the configuration (web.config for the site). The
        /// login it names needs rights on the stored procedures.
        /// </summary>
        private static String strConn = ConfigurationManager.ConnectionStrings["BUS_demo"].ConnectionString;

        /// <summary>
        /// Load All BusSTop
        /// </summary>
        public static DataTable LoadAllBusStopDA(ref String strMessageLog)
        {
            DataTable tbBusStop = new DataTable();
            SqlConnection sqlConn = new SqlConnection(strConn);
            SqlCommand sqlCommand = new SqlCommand("SP_VIEWLISTBUSSTOP");
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // Fill opens the connection itself when it is closed and closes it again afterwards,
            // so no Open or Close call is needed around it.
            SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
            try
            {
                da.Fill(tbBusStop);
                strMessageLog = "";
            }
            catch (Exception err)
            {
                // On failure the caller gets null, not an empty table, so it has to check the
                // return value or the message before using the result.
                strMessageLog = err.Message;
                return null;
            }

            return tbBusStop;
        }

        /// <summary>
        /// Load Bus stop by route ID
        /// </summary>
        public static DataTable LoadBusStopByRouteIDDA(ref String strMessageLog, String strBusRouteID)
        {
            DataTable tbBusStop = new DataTable();
            SqlConnection sqlConn = new SqlConnection(strConn);
            SqlCommand sqlCommand = new SqlCommand("SP_VIEWBUSSTOPONTHEROUTEBYID");
            // @BR_ID is typed Int but is given the string ID. The value is converted when Fill
            // runs the command, so a non-numeric ID throws there and ends in the catch below.
            sqlCommand.Parameters.Add(new SqlParameter("@BR_ID", SqlDbType.Int)).Value = strBusRouteID;
            // @Turn is sent as true on every call, and this method has no parameter to ask for
            // false.
            sqlCommand.Parameters.Add(new SqlParameter("@Turn", SqlDbType.Bit)).Value = true;
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
            try
            {
                da.Fill(tbBusStop);
                strMessageLog = "";
            }
            catch (Exception err)
            {
                strMessageLog = err.Message;
                return null;
            }

            return tbBusStop;
        }

        /// <summary>
        /// Load BusStop Detail by BusStop ID
        /// </summary>
        public static DataTable LoadBusStopDetailDA(ref String strMessageLog, String strBusStopID)
        {
            DataTable tbBusStop = new DataTable();
            SqlConnection sqlConn = new SqlConnection(strConn);
            SqlCommand sqlCommand = new SqlCommand("SP_VIEWBUSSTOPDETAILBYID");
            // The parameter size is 10 characters, so a longer ID is cut to that length before it
            // reaches the procedure.
            sqlCommand.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
            try
            {
                da.Fill(tbBusStop);
                strMessageLog = "";
            }
            catch (Exception err)
            {
                strMessageLog = err.Message;
                return null;
            }

            return tbBusStop;
        }
       /// <summary>
       /// Same steps as the methods above, with the start and end stop IDs bound to two
       /// NVarChar(10) parameters. The procedure alone decides which rows come back for that pair.
       /// </summary>
       public static DataTable LoadBusStopDetailByBuStopBegin_EndDA(ref String strMessageLog, String strBusStopID_Begin,String strBusStopID_End)
        {
            DataTable tbBusStop = new DataTable();
            SqlConnection sqlConn = new SqlConnection(strConn);

            SqlCommand sqlCommand = new SqlCommand("SP_VIEWDETAILatleastroute");
            sqlCommand.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            sqlCommand.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            sqlCommand.Connection = sqlConn;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
            try
            {
                da.Fill(tbBusStop);
                strMessageLog = "";
            }
            catch (Exception err)
            {
                strMessageLog = err.Message;
                return null;
            }

            return tbBusStop;
        }
       /// <summary>
       /// Looks stops up by name through a 100-character NVarChar parameter. The table may hold
       /// several rows or none, and an empty table still counts as success with an empty message.
       /// </summary>
       public static DataTable ViewBusStopDetailByNameDA(ref String strMessageLog, String strBusStopName)
       {
           DataTable tbBusStop = new DataTable();
           SqlConnection sqlConn = new SqlConnection(strConn);
           SqlCommand sqlCommand = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAME");
           sqlCommand.Parameters.Add(new SqlParameter("@BS_NAME", SqlDbType.NVarChar, 100)).Value = strBusStopName;
           sqlCommand.Connection = sqlConn;
           sqlCommand.CommandType = CommandType.StoredProcedure;

           SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
           try
           {
               da.Fill(tbBusStop);
               strMessageLog = "";
           }
           catch (Exception err)
           {
               strMessageLog = err.Message;
               return null;
           }

           return tbBusStop;
       }
    }
}
