/*
 * Drives the running site over HTTP while seeding and reading the same database through SQLHelper,
 * so each check pairs a page or handler reply with the rows it should change. The admin test
 * depends on the session cookie set by the login handler being sent with the requests that follow
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using ZenvoTro.Kblog.Utility;

namespace ZenvoTro.Kblog.Tests
{
    // Over HTTP against the site that run.sh starts (nginx on 127.0.0.1:8080).
    public class SiteTests
    {
        /// <summary>
        /// Redirects are off, so tests can see 302 Found and its Location. The cookie container
        /// carries the session cookie across requests within one test, and xUnit builds a new
        /// instance, so a fresh client, for each test.
        /// </summary>
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        /// <summary>
        /// Fields alternate name and value: ("a","1","b","2") posts a=1&amp;b=2, so fields must
        /// come in pairs. The body is returned whatever the status code.
        /// </summary>
        async Task<string> Post(string url, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return await (await http.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
        }

        static int LogRows()
        {
            return (int)SQLHelper.ExecuteNonScalar("select count(*) from K_Log where IP='127.0.0.1'");
        }

        [Fact]
        public async Task DefaultPageAnswers()
        {
            var page = await http.GetAsync("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            Assert.Contains("<head id=\"Head1\">", await page.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task GetServerTimeAnswersAndLogsTheIP()
        {
            int before = LogRows();
            // Each handler call must add exactly one log row for the loopback address the site
            // sees.
            Assert.Matches("^{\"time\":\"\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\",\"ip\":\"127.0.0.1\"}$", await http.GetStringAsync("Handler/GetServerTime.ashx"));
            Assert.Equal(before + 1, LogRows());
        }

        [Fact]
        public async Task LimitLoginModuleBlocksABannedIPUntilRemoveDate()
        {
            DataTests.Sql("insert into K_LimitIP(IP,RemoveDate,Operate,Description) values('127.0.0.1',@date,'admin','spam')", new SqlParameter("@date", DateTime.Now.AddDays(1)));
            string page = await http.GetStringAsync("Default.aspx");
            DataTests.Sql("update K_LimitIP set RemoveDate=@date where IP='127.0.0.1'", new SqlParameter("@date", DateTime.Now.AddDays(-1)));
            string after = await http.GetStringAsync("Default.aspx");
            DataTests.Sql("delete from K_LimitIP where IP='127.0.0.1'");
            Assert.Contains("127.0.0.1 </font>，禁止访问！", page);
            Assert.DoesNotContain("Head1", page);
            Assert.Contains("Head1", after);
        }

        [Fact]
        public async Task AdminPagesNeedALoginAndThenShowTheMenu()
        {
            DataTests.Sql("delete from K_Login where LoginName='webadmin'");
            // The stored password is the MD5 of "secret" while the form posts plain "secret", so
            // the login handler must hash before it compares.
            DataTests.Sql("insert into K_Login(LoginName,LoginPass) values('webadmin',@pass)", new SqlParameter("@pass", new GetMd5().MD5("secret")));
            DataTests.Sql("delete from K_Menu");
            DataTests.Sql("insert into K_Menu(Text,Url) values('Logs','Log.aspx')");

            var before = await http.GetAsync("Admin/Default.aspx");
            Assert.Equal(HttpStatusCode.Found, before.StatusCode);
            Assert.EndsWith("/Admin/Login.aspx", before.Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("vdir/Admin/Login.aspx")).StatusCode);
            string login = await http.GetStringAsync("Admin/Login.aspx");
            Assert.Contains("name=\"LoginName\"", login);
            Assert.Contains("name=\"LoginPwd\"", login);

            Assert.Equal("{\"state\":false}", await Post("Handler/LoginSystem.ashx", "LoginName", "webadmin", "LoginPwd", "wrong"));
            // A post with no LoginPwd field is refused the same way as a wrong password.
            Assert.Equal("{\"state\":false}", await Post("Handler/LoginSystem.ashx", "LoginName", "webadmin"));
            Assert.Equal(HttpStatusCode.Found, (await http.GetAsync("Admin/Default.aspx")).StatusCode);
            Assert.Equal("{\"state\":true}", await Post("Handler/LoginSystem.ashx", "LoginName", "webadmin", "LoginPwd", "secret"));
            Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("Admin/Default.aspx")).StatusCode);
            Assert.Matches("^{\"total\":1,\"rows\":\\[{\"ID\":\"\\d+\",\"Text\":\"Logs\",\"Url\":\"Log.aspx\"}]}$", await Post("Admin/Services/GetMenu/getMenuJson.ashx", "tokey", "menu"));
        }
    }
}
