/*
 * Calls TextBoxFixPercent's pre-render step directly through a subclass and checks that its
 * PreRender event is still raised.
 */
using System;
using System.Web.UI;
using Xunit;

namespace CustomControlsLib.Tests
{
    public class TextBoxFixPercentTests
    {
        // OnPreRender is protected; the page calls it in its PreRender phase.
        private class PreRendered : TextBoxFixPercent
        {
            public void PreRenderNow()
            {
                OnPreRender(EventArgs.Empty);
            }
        }

        [Fact]
        public void PreRenderRaisesItsEvent()
        {
            // The control is given a Page, so pre-render code that reads Page has one to use.
            PreRendered box = new PreRendered { ID = "Percent", Page = new Page() };
            bool raised = false;
            box.PreRender += (sender, e) => raised = true;

            box.PreRenderNow();

            Assert.True(raised);
        }
    }
}
