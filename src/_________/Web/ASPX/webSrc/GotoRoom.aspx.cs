/*
 * Reads the room index, show flag and from tag from the request, lets InteractiveSystem.LiveRandom
 * pick the room to enter, and redirects to that room's path, keeping from when non-empty. A
 * non-numeric index sends the visitor to the site root instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using Facade;
using System.Web.SessionState;

public partial class GoRoom : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        var roomidxString = Request.Params["roomidx"] ?? string.Empty;
        var show = Request.Params["show"] ?? string.Empty;
        var from = Request.Params["from"] ?? string.Empty;

        int roomIdx;
        // Response.Redirect ends the response here, so an unparsable index never reaches
        // LiveRandom.
        if (!int.TryParse(roomidxString, out roomIdx))
        {
            if (from == string.Empty)
                Response.Redirect("/");
            else
                Response.Redirect("/?from=" + from);
        }

        roomIdx = InteractiveSystem.LiveRandom(roomIdx, show == "1");

        if (from == string.Empty)
            Response.Redirect("/" + roomIdx);
        else
            Response.Redirect("/" + roomIdx + "?from=" + from);
    }
}
