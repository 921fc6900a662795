/*
 * Wraps a text box and a required-field validator into one control, rendered in order as the text
 * box, a non-breaking space and the validator. Text lives in a field until the children exist,
 * then is read from and written to the child at Controls[0]. The validator settings are copied
 * into the validator only inside CreateChildControls, so changing them after the children are
 * built does not reach the validator. The designer shows only the control's ID on the design
 * surface.
 */
using System.Web.UI;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.ComponentModel;
using System.ComponentModel.Design; 

namespace CustomControlsLib
{
    [DefaultProperty("Text"), 
     Designer(typeof(RequiredTextBoxDesigner), typeof(System.ComponentModel.Design.IDesigner)),
     ToolboxData("<{0}:RequiredTextBox runat=server></{0}:RequiredTextBox>")]
    public class RequiredTextBox : WebControl, INamingContainer
    {
        /// <summary>
        /// Holds Text only until the child controls are created; after that the child text box
        /// carries the value.
        /// </summary>
        private string text;
        [DefaultValue(""), Bindable(true), Category("Appearance")]
        public string Text
        {
            get
            {
                // Once the children are built, the child text box holds the text, posted input included.
                return this.ChildControlsCreated ? ((TextBox)this.Controls[0]).Text : this.text;
            }

            set
            {
                this.text = value;
                if (this.ChildControlsCreated)
                {
                    ((TextBox)this.Controls[0]).Text = value;
                }
            }

        }

        private string errorMessage;
        private string validatorText;
        private string validationGroup;
        private Color validatorColor;

        [Bindable(false), Category("Validator")]
        public string ValidatorText
        {
            get
            {
                return this.validatorText;
            }

            set
            {
                this.validatorText = value;
            }
        }

        [Bindable(false), Category("Validator")]
        public Color ValidatorColor
        {
            get
            {
                return this.validatorColor;
            }

            set
            {
                this.validatorColor = value;
            }
        }

        [Bindable(false), Category("Validator")]
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
            }
        }

        [Bindable(false), Category("Validator")]
        public string ValidationGroup
        {
            get
            {
                return this.validationGroup;
            }

            set
            {
                this.validationGroup = value;
            }
        }

        /// <summary>
        /// Defaults give an asterisk as both message and inline text, drawn in red, unless the page
        /// sets other values.
        /// </summary>
        public RequiredTextBox()
        {
            this.ErrorMessage = "*";
            this.ValidatorText = "*";
            this.ValidatorColor = Color.Red;
        }

        protected override void CreateChildControls()
        {
            TextBox textBox = new System.Web.UI.WebControls.TextBox();
            // The child ID is prefixed with ID, not UniqueID: inside another naming container the
            // UniqueID holds '$', which FindControl and ControlToValidate read as a path.
            textBox.ID = this.ID + "_TextBox";
            // Text is copied in when the children are built; later changes to Text go to the child.
            textBox.Text = this.Text;

            // ControlToValidate takes the plain child ID; it resolves because the text box and
            // validator are siblings inside this naming container.
            RequiredFieldValidator validator = new RequiredFieldValidator();
            validator.ControlToValidate = textBox.ID;
            validator.ErrorMessage = this.ErrorMessage;
            validator.Text = this.ValidatorText;
            validator.ForeColor = this.ValidatorColor;
            // For a control with ID "Name", the children become "Name_TextBox" and
            // "Name_Validator".
            validator.ID = this.ID + "_Validator";
            // Dynamic display means the validator takes up no space on the page until validation
            // fails.
            validator.Display = System.Web.UI.WebControls.ValidatorDisplay.Dynamic;
            validator.ValidationGroup = this.ValidationGroup;

            // The text box must be added first: both Text accessors cast Controls[0] to TextBox,
            // so inserting anything before it breaks that cast.
            this.Controls.Add(textBox);
            this.Controls.Add(new LiteralControl("&nbsp;"));
            this.Controls.Add(validator);
        }
    }

    /// <summary>
    /// Defines the designer class for the RequiredTextBox control.
    /// </summary>
    internal class RequiredTextBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Returns the design-time HTML.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            // Renders a Literal holding just the control's ID into a string, so the design surface
            // shows that ID rather than a text box and validator.
            RequiredTextBox ctrl = (RequiredTextBox)this.Component;

            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter htmlWriter = new System.Web.UI.HtmlTextWriter
                (stringWriter);

            System.Web.UI.WebControls.Literal l = new System.Web.UI.WebControls.Literal();
            l.Text = ctrl.ID;

            l.RenderControl(htmlWriter);

            return stringWriter.ToString(); 
        }
    }

}
