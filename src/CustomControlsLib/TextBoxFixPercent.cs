/*
 * Extends TextBox so that on pre-render it registers a client script function and attaches an
 * onblur call to it with this box's client ID. When focus leaves the box, the script rewrites a
 * numeric entry as a percentage with two decimals. The block is registered under the Page type and
 * the key "FixPercent", so several such boxes on one page share a single copy.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomControlsLib
{
	[
	DefaultProperty("Text"), 
	ToolboxData("<{0}:TextBoxFixPercent runat=server></{0}:TextBoxFixPercent>")
	]
	public class TextBoxFixPercent : TextBox
	{
		public TextBoxFixPercent()
		{
		}
		protected override void Render(System.Web.UI.HtmlTextWriter output)
		{
			base.Render(output);

		}

		/// <summary>
		/// On Pre Render
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender(e);
			StringBuilder javascriptMethod = new StringBuilder();
			javascriptMethod.Append(" <script language='Javascript'> ");
			javascriptMethod.Append("   function AdjustPercentages(sourceTextBox) ");
			javascriptMethod.Append("   {     ");
			javascriptMethod.Append("    var inputtedNumber = sourceTextBox.value; ");
			// Input parseFloat cannot read is left untouched; a leading number is kept, so "12abc"
			// becomes 12.00.
			javascriptMethod.Append("    if (!isNaN( parseFloat(inputtedNumber))) ");
			javascriptMethod.Append("    { ");
			javascriptMethod.Append("     inputtedNumber = parseFloat(inputtedNumber);   ");
			// Values strictly between -1 and 1, other than 0, count as fractions: 0.25 becomes
			// 25.00 and -0.5 becomes -50.00, while 1, 0 and 5 become 1.00, 0.00 and 5.00.
			javascriptMethod.Append("     if (inputtedNumber < 1 && inputtedNumber != 0 && inputtedNumber > -1) ");
			javascriptMethod.Append("     { ");
			javascriptMethod.Append("      inputtedNumber = inputtedNumber * 100; ");
			javascriptMethod.Append("      inputtedNumber = inputtedNumber.toFixed(2);     ");
			javascriptMethod.Append("     } ");
			javascriptMethod.Append("     else ");
			javascriptMethod.Append("     { ");
			javascriptMethod.Append("      inputtedNumber = inputtedNumber.toFixed(2);    ");
			javascriptMethod.Append("     } ");
			javascriptMethod.Append("     sourceTextBox.value = inputtedNumber; ");
			javascriptMethod.Append("    }     ");
			javascriptMethod.Append("   }  </script> ");

			// Register javascript code
			Page.ClientScript.RegisterClientScriptBlock( typeof(System.Web.UI.Page),
				"FixPercent", 
				javascriptMethod.ToString());

			// Add the event handler to the text box
			string callJavascriptFunction = string.Format(
				"AdjustPercentages({0})", 
				ClientID);

			// Added during pre-render so the attribute is written out with the input tag when the
			// box renders.
			Attributes.Add("OnBlur", callJavascriptFunction);
		}

	}
}
