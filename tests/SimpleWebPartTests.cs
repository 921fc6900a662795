/*
 * Checks that SimpleWebPart fixes its title, refuses to be closable, and HTML-encodes its Text
 * when rendering contents; the nested subclass renders just the contents into a string.
 */
using System.IO;
using System.Web.UI;
using Xunit;

namespace CustomControlsLib.Tests
{
    public class SimpleWebPartTests
    {
        // RenderContents is protected, and Mono's WebPart throws from Direction in RenderControl.
        private class ContentsOnly : SimpleWebPart
        {
            public string Contents()
            {
                StringWriter writer = new StringWriter();
                RenderContents(new HtmlTextWriter(writer));
                return writer.ToString();
            }
        }

        [Fact]
        public void TitledPartRendersTextEncodedAndCannotBeClosed()
        {
            ContentsOnly part = new ContentsOnly();
            // Set to true first, so reading false back shows the part overrides it.
            part.AllowClose = true;
            part.Text = "<b>bold</b>";

            Assert.Equal("Einfaches Webpart", part.Title);
            Assert.False(part.AllowClose);
            // "<b>" must come out as "&lt;b&gt;", not as markup.
            Assert.Equal("&lt;b&gt;bold&lt;/b&gt;", part.Contents());
        }
    }
}
