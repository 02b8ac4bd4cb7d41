/*
 * Code-behind of a user control whose Page_Load handler is empty, so loading it runs no code here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public partial class WC_MobileUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
