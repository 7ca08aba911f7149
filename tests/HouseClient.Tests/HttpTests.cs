/*
 * Checks HttpClient and HousePostData against web.test pages that StandIn serves and records. The
 * requests are then inspected through StandIn.Find records: headers, decoded form fields, raw body
 * and file parts. The tests cover a GBK form post, a raw JSON body, a multipart upload, carrying
 * and parsing cookies, and both redirect modes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Record = SiteStandIn.Record;
using Xunit;

namespace HouseClient.Tests
{
    // HousePostData / HttpClient against the stand-in's web.test pages (stubs/sites/web.test, GBK).
    public class HttpTests
    {
        /// <summary>
        /// The web.test pages and bodies are GBK, so the replies decode and the expected
        /// Content-Length works out only with this encoding.
        /// </summary>
        static readonly Encoding Gbk = Encoding.GetEncoding("gb2312");

        public HttpTests()
        {
            // xUnit builds a new instance for every test, so Start runs before each one.
            StandIn.Start();
        }

        /// <summary>
        /// The last matching record is the request the test has just made.
        /// </summary>
        static Record Last(string url) => StandIn.Find(url).Last();

        [Fact]
        public void GbkFormIsPostedInPageEncodingAndReplyDecoded()
        {
            // The label "标题：" appears only if the reply is decoded with the GBK encoding passed to
            // the client.
            using (var client = new HttpClient(null, Gbk))
                Assert.Contains("标题：", client.DownloadString("http://web.test/form.html"));

            var http = new HousePostData(Gbk, new HttpClient());
            HousePostWebPage page = HousePostWebPage.Create(http.DownloadString("http://web.test/form.html"));
            page.SetValue("title", "三室两厅 & 车位");
            string html = null;
            // The second argument is sent as the Referer, and the reply body is written back into
            // html.
            http.PostForm("http://web.test/save", "http://web.test/form.html", page, null, ref html);

            Assert.Equal("保存成功", html.Trim());
            Record rec = Last("web.test/save");
            Assert.Equal("application/x-www-form-urlencoded", rec.Headers["Content-Type"]);
            Assert.Equal("http://web.test/form.html", rec.Headers["Referer"]);
            Assert.Equal("63", rec.Headers["Content-Length"]); // GBK: each Chinese character is two %XX bytes
            // The page's own token and kind fields are posted around the edited title in form
            // order. The title, including its '&', arrives intact, so the value was
            // percent-encoded.
            Assert.Equal(new[] { "token=t1", "title=三室两厅 & 车位", "kind=1" }, rec.Form.Select(f => f.Name + "=" + f.Value));
        }

        [Fact]
        public void RawFieldIsTheWholeBodyWithHeadersAsGiven()
        {
            var page = new HousePostWebPage();
            // A TextField of type Image is sent as the whole request body as-is. The caller's
            // headers, Content-Type included, take the place of the form default.
            page.AddField(new TextField("a", "{\"strID\":5}", TextFieldType.Image));
            var headers = new Dictionary<string, string> { { "Content-Type", "application/json; charset=utf-8" }, { "x-requested-with", "XMLHttpRequest" } };
            string html;
            new HousePostData(Encoding.UTF8, new HttpClient()).PostForm("http://web.test/save", "http://web.test/", page, headers, out html);

            Record rec = Last("web.test/save");
            Assert.Equal("{\"strID\":5}", rec.Body);
            Assert.Equal("application/json; charset=utf-8", rec.Headers["Content-Type"]);
            Assert.Equal("XMLHttpRequest", rec.Headers["x-requested-with"]);
        }

        [Fact]
        public void UploadSendsFieldsAndFileParts()
        {
            string file = Path.Combine(Path.GetTempPath(), "客厅.jpg");
            File.WriteAllBytes(file, new byte[123]);
            var page = new HousePostWebPage();
            page.AddField(new TextField("title", "出售"));
            // The dictionary of the first file field is sent as ordinary form fields after title.
            // The second file field, which has no image, still yields a file part with an empty
            // name and size 0.
            page.AddField(new FileTextField(new Dictionary<string, string> { { "desc1", "客厅" } }, new HouseImage { LocalImage = file }, "pic1", "image/pjpeg"));
            page.AddField(new FileTextField(null, null, "pic2", "application/octet-stream"));
            string html;
            new HousePostData(Gbk, new HttpClient()).UploadImages("http://web.test/upload", null, page, null, out html);

            Assert.Equal("上传成功", html.Trim());
            Record rec = Last("web.test/upload");
            Assert.Equal(new[] { "title=出售", "desc1=客厅" }, rec.Form.Select(f => f.Name + "=" + f.Value));
            // The part carries the local file name and its 123 bytes.
            Assert.Equal(new[] { "pic1 客厅.jpg 123", "pic2  0" }, rec.Files.Select(f => f.Name + " " + f.FileName + " " + f.Size));
        }

        [Fact]
        public void CookiesOfOneReplyGoWithTheNextRequest()
        {
            var http = new HousePostData(Gbk, new HttpClient());
            http.DownloadString("http://web.test/login");
            // The raw Set-Cookie header from the login reply is kept for the parsing checks below.
            string header = http.BrowseModel.Response.Headers["Set-Cookie"];
            // A cookie added by hand for .web.test goes out after the two cookies the server set.
            http.SetCookie("/", ".web.test", "extra", "1");
            http.DownloadString("http://web.test/home");

            Assert.Equal("sid=abc123; uid=7; extra=1", Last("web.test/home").Headers["Cookie"]);
            Assert.Equal("abc123", http.FindCookie("http://web.test/", "sid").Value);
            // uid keeps the domain given in its header, while sid takes the host of the URL it
            // came from.
            Assert.Equal(new[] { "sid=abc123@web.test", "uid=7@.web.test" },
                http.GetCookiesFromReponseHead(header, "http://web.test/login").Cast<System.Net.Cookie>().Select(c => c.Name + "=" + c.Value + "@" + c.Domain));
            // A bare "sid=abc123" gives one cookie even with a host given without a scheme. An
            // attribute-only part such as " path=/" and a null header both give none.
            Assert.Equal(new[] { 1, 0, 0 }, new[] { "sid=abc123", " path=/", null }.Select(h => http.GetCookiesFromReponseHead(h, "web.test").Count));
        }

        [Fact]
        public void RedirectIsFollowedOrLeftWithUrlAtItsTarget()
        {
            var http = new HousePostData(Gbk, new HttpClient());
            string html = null;
            // With Redirect off, the body is empty and Url moves to the Location target, but no
            // request is made there.
            http.BrowseModel.Redirect = false;
            http.PostForm("http://web.test/jump", new HousePostWebPage(), ref html);
            Assert.Equal("", html);
            Assert.Equal("http://web.test/center/index", http.Url);
            Assert.Empty(StandIn.Find("web.test/center/index"));

            http.BrowseModel.Redirect = true;
            // With Redirect on, the target is fetched and its body replaces html.
            http.PostForm("http://web.test/jump", new HousePostWebPage(), ref html);
            Assert.Equal("个人中心", html.Trim());
            Assert.Equal("http://web.test/center/index", http.Url);
            // A missing page returns its body, "Not Found", rather than throwing.
            Assert.Equal("Not Found", http.DownloadString("http://web.test/nosuch"));
        }
    }
}
