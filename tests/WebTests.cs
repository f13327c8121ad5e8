using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The site as scripts/start-web.sh serves it (on test ports), logged in through login.aspx.
    public class WebTests
    {
        static readonly string Site;

        static WebTests()
        {
            // GROUP BY order is the server's: a sorted grouping puts the NULL group last, not first.
            Db.Run("runuser", "-u postgres -- psql -q -c \"ALTER ROLE eam SET enable_hashagg = off\"");
            // The ports reach start-web.sh through the environment.
            Db.Run("sh", "-c \"WEB_PORT=18080 FCGI_PORT=19000 bash scripts/start-web.sh\"");
            Site = "http://127.0.0.1:18080/";
        }

        /// <summary>
        /// The HTML-decoded value of the element with this id, or "" when there is none.
        /// </summary>
        static string Hidden(string page, string name) => WebUtility.HtmlDecode(Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);

        // Logs in and returns each leaf of the tree: (parent index, text, link).
        static List<Tuple<string, string, string>> Leaves(string page)
        {
            // The cookie container carries the login session over to the page fetched after it.
            var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            string login = client.GetStringAsync(Site + "login.aspx").Result;
            var form = new FormUrlEncodedContent(new Dictionary<string, string> {
                { "__VIEWSTATE", Hidden(login, "__VIEWSTATE") }, { "__EVENTVALIDATION", Hidden(login, "__EVENTVALIDATION") },
                { "txtID", "eam" }, { "txtPass", "eampass" }, { "btnLogin", "ログイン" } });
            // The login post answers with the eamleft1 tree. Other pages are fetched in the same
            // session.
            string tree = client.PostAsync(Site + "login.aspx", form).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("OS別", tree);
            if (page != "eamleft1.aspx") tree = client.GetStringAsync(Site + page).Result;
            // Group 1 is the parent node's index ("0_0" or "2"), group 2 the eamright link, and
            // group 3 the text.
            return Regex.Matches(tree, "<a id=\"treeView1_(\\d+_\\d+|\\d+)_\\d+_txt\" href=\"(eamright[^\"]*)\"[^>]*>([^<]*)</a>").Cast<Match>()
                .Select(m => Tuple.Create(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[3].Value), WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();
        }

        // As HttpUtility.UrlEncode writes it (System.Web is left out: it turns the tests' settings into a site's).
        static string Encode(string s) => Regex.Replace(WebUtility.UrlEncode(s), "%[0-9A-F]{2}", m => m.Value.ToLowerInvariant());

        [Fact]
        public void Eamleft1ListsOsDomainGroupAndSearchLedgers()
        {
            Db.Exec("DELETE tb_Basic");
            // PC2 has neither an OS nor a domain, so both lists get 不明.
            Db.Exec("INSERT tb_Basic VALUES('G1', 'PC1', 'Windows 10', 'WG'), ('G2', 'PC2', NULL, NULL), ('G3', 'PC3', 'Windows 7', 'WG')");
            Db.Exec("DELETE tb_Group");
            Db.Exec("INSERT tb_Group VALUES(N'営業'), (NULL)");
            Db.Exec("DELETE tb_Search");
            // s1 appears twice but is listed once.
            Db.Exec("INSERT tb_Search VALUES('s1'), ('s2'), ('s1')");
            var leaves = Leaves("eamleft1.aspx");
            var parents = new Dictionary<string, string> { { "0_0", "OS別" }, { "0_1", "ドメイン別" }, { "0_2", "任意グループ" }, { "0_3", "検索" } };
            foreach (var leaf in leaves)
                Assert.Equal("eamright.aspx?left2=&left1=" + Encode(leaf.Item2) + "&parent2=&parent1=" + Encode(parents[leaf.Item1]), leaf.Item3);
            Func<string, string[]> under = p => leaves.Where(l => l.Item1 == p).Select(l => l.Item2).ToArray();
            // Only 不明's place is checked here; the other entries may come in any order.
            Assert.Equal(new[] { "Windows 10", "Windows 7", "不明" }, under("0_0").OrderBy(s => s == "不明"));
            Assert.NotEqual("不明", under("0_0")[0]);
            Assert.Equal(new[] { "WG", "不明" }, under("0_1"));
            Assert.Equal(new[] { "営業", "不明" }, under("0_2"));
            Assert.Equal(new[] { "s1", "s2" }, under("0_3").OrderBy(s => s));
        }

        [Fact]
        public void Eamleft2ListsCustomLedgersInNameOrder()
        {
            Db.Exec("DELETE tb_CustomView");
            // The duplicate a is listed once, and the names come sorted.
            Db.Exec("INSERT tb_CustomView VALUES('b'), ('a'), ('a')");
            var leaves = Leaves("eamleft2.aspx");
            Assert.Equal(new[] { "a", "b" }, leaves.Select(l => l.Item2));
            foreach (var leaf in leaves)
            {
                Assert.Equal("2", leaf.Item1);
                Assert.Equal("eamright.aspx?parent1=&parent2=" + Encode("カスタム台帳") + "&left1=&left2=" + Encode(leaf.Item2), leaf.Item3);
            }
            // NULL sorts first, as in SQL Server, and only the NULL name is left out.
            Db.Exec("INSERT tb_CustomView VALUES(NULL)");
            Assert.Equal(new[] { "a", "b" }, Leaves("eamleft2.aspx").Select(l => l.Item2));
        }
    }
}
