/*
 * Declares a page with two six-element int arrays, a repeater and a footer control as fields;
 * Page_Load does no work.
 */
namespace SHOW_CS
{
    using System;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Favorite : Page, IRequiresSessionState
    {
        protected int[] liveCount = new int[6];
        protected int[] sumPopularity = new int[6];
        protected Repeater rptRoomFavorite;
        protected Bar_CopyRight copyright;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
