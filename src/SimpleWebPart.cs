/*
 * Web part with a fixed title and a default text, which it writes HTML-encoded as its only
 * content.
 */
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class SimpleWebPart : WebPart
{
    private string text;
    public string Text
    {
        set { text = value; }
        get { return this.text; }
    }

    public SimpleWebPart()
    {
        Title = "Einfaches Webpart";
        text = "Dies ist ein einfaches Webpart.";
    }
    
    public override bool AllowClose
    {
        // Assignments are ignored and the getter returns false, so the part can never be closed.
        set { }
        get { return false; }
    }

    protected override void RenderContents(HtmlTextWriter writer)
    {
        writer.Write(HttpUtility.HtmlEncode(Text));
    }

}
