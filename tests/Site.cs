using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Site.Tests
{
    /// <summary>Starts the site once with the README's start script, on a new database, for all tests.</summary>
    public sealed class SiteFixture : IDisposable
    {
        /// <summary>
        /// TEST_PORT overrides the default port 8200.
        /// </summary>
        public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("TEST_PORT") ?? "8200");
        public static readonly string Root = FindRoot();
        public readonly string RunDir = Path.Combine(Root, "run", "test");

        public SiteFixture()
        {
            // A site left running from an earlier run is stopped before its RunDir is deleted. The
            // exit code is ignored so a stop with nothing running does not fail.
            Shell("bash", "start.sh stop", false);
            if (Directory.Exists(RunDir)) Directory.Delete(RunDir, true);
            Shell("bash", "start.sh", true);
            // Compiled into RunDir only after RunDir is deleted; Browser.Captcha needs it.
            Shell("mcs", "-nologo -r:System.Drawing.dll -out:" + Path.Combine(RunDir, "CaptchaReader.exe") + " " + Path.Combine(AppContext.BaseDirectory, "mono", "CaptchaReader.cs"), true);
        }

        public void Dispose() => Shell("bash", "start.sh stop", false);

        static string FindRoot()
        {
            string d = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "start.sh"))) d = Path.GetDirectoryName(d);
            return d;
        }

        public string Shell(string file, string args, bool check, string stdin = null)
        {
            // stdin is redirected only when text is given. Otherwise the child inherits it.
            var psi = new ProcessStartInfo(file, args) { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = stdin != null };
            psi.Environment["PORT"] = Port.ToString();
            psi.Environment["RUN_DIR"] = RunDir;
            psi.Environment["LD_LIBRARY_PATH"] = Path.Combine(Root, "src", "bin");
            using var p = Process.Start(psi);
            if (stdin != null) { p.StandardInput.Write(stdin); p.StandardInput.Close(); }
            // stderr is read in the background while stdout is read to the end, so a full stderr
            // pipe cannot block the child.
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // With check set, a nonzero exit throws with the child's stdout and stderr. Without
            // it, output is returned whatever the exit code.
            if (check && p.ExitCode != 0) throw new Exception($"{file} {args}: {output}{err.Result}");
            return output;
        }

        /// <summary>Runs SQL on the site's database (for test data that no page makes, and for reading what a page stored); gives the rows tab-separated.</summary>
        public string Sql(string sql) =>
            Shell("mariadb", $"--no-defaults -uroot --socket={RunDir}/db.sock -N -B videoshow", true, sql).Trim();

        public Browser Browser() => new Browser(this);

        static int serial;
        /// <summary>A fresh userid for each call.</summary>
        public static string NewUserid(string prefix = "u") => prefix + DateTime.Now.ToString("HHmmss") + System.Threading.Interlocked.Increment(ref serial);
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>One visitor: keeps its cookies, as a browser does.</summary>
    public sealed class Browser
    {
        readonly SiteFixture site;
        /// <summary>
        /// Each Browser has its own CookieContainer, so each keeps its own session.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        public readonly HttpClient Http;

        public Browser(SiteFixture site)
        {
            this.site = site;
            // Redirects are not followed, so tests can read the Location header. Headers are read
            // and written as UTF-8 for non-ASCII text.
            Http = new HttpClient(new SocketsHttpHandler { CookieContainer = Cookies, AllowAutoRedirect = false, RequestHeaderEncodingSelector = (_, _) => Encoding.UTF8, ResponseHeaderEncodingSelector = (_, _) => Encoding.UTF8 })
            { BaseAddress = new Uri($"http://127.0.0.1:{SiteFixture.Port}"), Timeout = TimeSpan.FromMinutes(5) };
        }

        public string Get(string url) => Read(Http.GetAsync(url).Result);

        public HttpResponseMessage GetResponse(string url) => Http.GetAsync(url).Result;

        public string Post(string url, params (string, string)[] form) =>
            Read(Http.PostAsync(url, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result);

        static string Read(HttpResponseMessage r)
        {
            string body = r.Content.ReadAsStringAsync().Result;
            // Only a 500 throws. Redirects and other statuses return their body.
            if (r.StatusCode == HttpStatusCode.InternalServerError) throw new Exception(body);
            return body;
        }

        /// <summary>Fetches a captcha image ("ajax": Ajax/ValidateNum.aspx, "pic": ValidateNum.aspx) and reads it as a person would.</summary>
        public string Captcha(string kind)
        {
            // Any kind other than "ajax" fetches the ValidateNum.aspx image.
            byte[] jpg = Http.GetByteArrayAsync(kind == "ajax" ? "/web_deploy/Ajax/ValidateNum.aspx" : "/web_deploy/ValidateNum.aspx").Result;
            // A GUID name keeps concurrent captcha files apart. The finally deletes the file even
            // when the reader fails.
            string file = Path.Combine(site.RunDir, Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(file, jpg);
            try { return site.Shell("mono", $"{site.RunDir}/CaptchaReader.exe {kind} {file}", true); }
            finally { File.Delete(file); }
        }

        /// <summary>Registers through Register.aspx's form (Reg.aspx), reading a new captcha while the one read was wrong; gives the page's answer.</summary>
        public string Register(string userid, string password, string nickname = "测试昵称", string sex = "1")
        {
            string answer = "";
            // At most six tries. If every captcha is read wrong, the last answer is returned and
            // NewMember's assert fails.
            for (int i = 0; i < 6; i++)
            {
                answer = Post("/web_deploy/Reg.aspx", ("userid", userid), ("password", password), ("reg_name", nickname), ("reg_sex", sex), ("reg_valid", Captcha("ajax")));
                if (!answer.Contains("验证码错误")) break;
            }
            return answer;
        }

        /// <summary>Logs in through Login.aspx; gives the page's answer.</summary>
        public string Login(string userid, string password) =>
            Post("/web_deploy/Login.aspx", ("userid", userid), ("password", password));

        /// <summary>A new member, registered and logged in; gives the member's idx.</summary>
        public int NewMember(string userid, string password = "secret1", string nickname = "测试昵称")
        {
            Assert.Contains("注册成功", Register(userid, password, nickname));
            return int.Parse(site.Sql($"SELECT idx FROM member WHERE userid='{userid}'"));
        }

        /// <summary>Who LoginResult.aspx says this visitor is: userid, password, useridx.</summary>
        public string[] Identity()
        {
            string s = Get("/web_deploy/Ajax/LoginResult.aspx");
            // Without a match every group is empty, so all three strings are "".
            var m = System.Text.RegularExpressions.Regex.Match(s, @"'userid':'([^']*)','password':'([^']*)','useridx':'([^']*)'");
            return new[] { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value };
        }
    }
}
