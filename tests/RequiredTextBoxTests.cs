/*
 * Places a RequiredTextBox inside a UserControl, a second naming container, then sets its Text
 * after the validator exists and checks that validating accepts the text set later.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace CustomControlsLib.Tests
{
    public class RequiredTextBoxTests
    {
        [Fact]
        public void ValidatorChecksTextSetAfterBuildInsideAnotherNamingContainer()
        {
            Page page = new Page();
            UserControl part = new UserControl { ID = "Part" };
            RequiredTextBox box = new RequiredTextBox { ID = "Name" };
            page.Controls.Add(part);
            part.Controls.Add(box);

            // The validator is looked up from the box by its id, after the box has joined the
            // page's tree.
            BaseValidator validator = (BaseValidator)box.FindControl("Name_Validator");
            box.Text = "Anna";
            validator.Validate();

            Assert.True(validator.IsValid);
        }
    }
}
