using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomControlsLib
{
	//
	// Betrachten Sie rasch die hier bereitgestellten Attributinformationen. Diese beschreiben in der Visual Studio-
	// Designumgebung die Datenelemente für ein benutzerdefiniertes Steuerelement, die geändert
	// werden können. (HTML-Markup-Eigenschaften, Stilinformationen usw.)
	//
	[
	DefaultProperty("Text"), 
	ToolboxData("<{0}:WebCustomControl1 runat=server></{0}:WebCustomControl1>")
	]
	public class WebCustomControl1 : WebControl
	{
		private string text;

		[
		Bindable(true), 
		DefaultValue(""), 
		Category("Appearance")
		]
		public string Text
		{
			get
			{
				return text;
			}

			set
			{
				text = value;
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			// The text is HTML-encoded, so markup in Text shows as literal characters instead of
			// being rendered inside the heading.
			output.Write(String.Format("<H1>{0}</H1>", HttpUtility.HtmlEncode(Text)));
		}
	}
}
