/*
 * ServedPage picks a free loopback port, starts example/serve on it in a process group of its own,
 * and polls the page until it answers. ExamplePageTests shares that one running site across its
 * facts and exercises it over HTTP. Postbacks reuse the hidden state fields scraped from a prior
 * GET of the page. One fact also runs the page's inline script in node. Dispose signals the whole
 * process group and then waits for serve to exit.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CustomControlsLib.Tests
{
    /// <summary>
    /// Starts example/serve in a process group of its own on a free port and stops the group at the end.
    /// </summary>
    public class ServedPage : IDisposable
    {
        public readonly string Url;
        private readonly Process serve;

        public ServedPage()
        {
            // Binding to port 0 lets the OS choose a free port; the listener is stopped again so
            // serve can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The root is four directory levels above the test assembly's base directory.
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..");
            // Running under setsid puts serve in a new process group, so Dispose can signal serve
            // and anything it starts in one step.
            this.serve = Process.Start(new ProcessStartInfo("setsid", Path.Combine(root, "example/serve") + " " + port)
                { UseShellExecute = false });
            this.Url = "http://127.0.0.1:" + port + "/Default.aspx";
            // Retries every 500 ms; the filter swallows a WebException only while the three-minute
            // deadline is ahead and serve is still running, otherwise it escapes and the fixture
            // fails.
            for (DateTime end = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500))
            {
                try
                {
                    this.Request(null);
                    return;
                }
                catch (WebException) when (DateTime.Now < end && !this.serve.HasExited)
                {
                }
            }
        }

        /// <summary>
        /// Gets the page, or posts the form back, as a browser does: without its User-Agent Mono
        /// renders the page downlevel.
        /// </summary>
        public string Request(NameValueCollection form)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0";
                // A null form sends a GET; otherwise the fields are posted url-encoded and the
                // response bytes are decoded as UTF-8.
                return form == null ? client.DownloadString(this.Url)
                    : Encoding.UTF8.GetString(client.UploadValues(this.Url, form));
            }
        }

        public void Dispose()
        {
            // The leading minus in "-pid" addresses the process group, and "--" keeps kill from
            // reading it as an option.
            Process.Start("kill", "-TERM -- -" + this.serve.Id).WaitForExit();
            this.serve.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit builds one ServedPage for all facts in this class and disposes it after the last one.
    /// </summary>
    public class ExamplePageTests : IClassFixture<ServedPage>
    {
        private readonly ServedPage page;

        public ExamplePageTests(ServedPage page)
        {
            this.page = page;
        }

        /// <summary>
        /// Expects the value attribute to follow the id directly; with no match the group's Value
        /// is empty.
        /// </summary>
        private static string Hidden(string html, string name)
        {
            return Regex.Match(html, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void HeadingShowsTextEncoded()
        {
            // Markup in the heading text must arrive encoded, e.g. "<i>" as "&lt;i&gt;" and "&" as
            // "&amp;".
            Assert.Contains("<H1>&lt;i&gt;CustomControlsLib&lt;/i&gt; &amp; co</H1>", this.page.Request(null));
        }

        [Fact]
        public void RequiredTextBoxShowsItsValidatorOnlyWhileEmpty()
        {
            string html = this.page.Request(null);
            // Both postbacks reuse the state from the single GET above, first with an empty name,
            // then with "Anna".
            foreach (string value in new[] { "", "Anna" })
            {
                NameValueCollection form = new NameValueCollection
                {
                    { "__VIEWSTATE", Hidden(html, "__VIEWSTATE") },
                    { "__EVENTVALIDATION", Hidden(html, "__EVENTVALIDATION") },
                    { "Name$Name_TextBox", value },
                    { "Percent", "" },
                    { "Send", "Send" },
                };
                string posted = this.page.Request(form);
                string validator = Regex.Match(posted, "<span id=\"Name_Name_Validator\"[^>]*>\\*</span>").Value;
                // The validator must be red and not hidden exactly when the posted value is empty;
                // for "Anna" it must be uncoloured or have display:none.
                Assert.Equal(value == "", validator.Contains("color:Red;") && !validator.Contains("display:none"));
                // The page reads back what was typed through RequiredTextBox.Text.
                Assert.Contains("<p>Sent: " + value + "</p>", posted);
            }
        }

        [Fact]
        public void TextBoxFixPercentMakesPercentagesOnBlur()
        {
            string html = this.page.Request(null);
            Assert.Contains("id=\"Percent\" OnBlur=\"AdjustPercentages(Percent)\"", html);
            // The lazy match takes each script body, and exactly one block may exist.
            MatchCollection scripts = Regex.Matches(html, "<script language='Javascript'>(.*?)</script>");
            Assert.Single(scripts);

            ProcessStartInfo start = new ProcessStartInfo("node")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process node = Process.Start(start))
            {
                // Runs the page's script, then feeds AdjustPercentages fake boxes: '0.256' becomes
                // 25.60, '5' becomes 5.00, '25%' becomes 25.00, and 'abc' stays as it is.
                node.StandardInput.Write(scripts[0].Groups[1].Value +
                    "['0.256', '5', '25%', 'abc'].forEach(function (v) {" +
                    " var box = { value: v }; AdjustPercentages(box); console.log(box.value); });");
                // Closing stdin ends node's input so it runs the script and exits, letting
                // ReadToEnd return.
                node.StandardInput.Close();
                Assert.Equal("25.60\n5.00\n25.00\nabc\n", node.StandardOutput.ReadToEnd());
            }
        }
    }
}
