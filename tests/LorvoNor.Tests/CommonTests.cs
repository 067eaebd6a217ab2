/*
 * Checks, against the running site, what every page shares: the master page's server name, time
 * and menu, and the Basic challenge. It also covers the culture taken from Accept-Language, the
 * logoff redirect, the agent page's script and the page lookup. Each test opens fresh browsers for
 * the accounts it needs through the shared fixture and reads the rendered HTML.
 */
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LorvoNor.Tests;

/// <summary>The master page, the sign-in stand-in, Logoff, WebAg and Lang, through the running site.</summary>
[Collection("site")]
public class CommonTests
{
    private readonly SiteFixture site;

    public CommonTests(SiteFixture site) { this.site = site; }

    /// <returns>The master menu's items: caption, link (null when disabled)</returns>
    private static Dictionary<string, string> Menu(Browser b)
    {
        // Only the text up to the first closing div is searched, so the items must come before any
        // inner div.
        string menu = Regex.Match(b.Html, "<div id=\"ctl00_MasterMenu\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
        // A disabled item maps to null. The tests compare Keys as an ordered sequence, so the menu
        // order matters, and a repeated caption would throw.
        return Regex.Matches(menu, "<a class=\"level1[^\"]*\"([^>]*)>([^<]*)</a>")
            .ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value.Contains("disabled") ? null
                : Regex.Match(m.Groups[1].Value, "href=\"([^\"]*)\"").Groups[1].Value);
    }

    [Fact]
    public void MasterPageShowsServerTimeCopyrightAndTheMenuOfPagesXml()
    {
        // The fixture's en-US language still gives Russian labels; the year check assumes the site
        // and the tests share one clock on this machine.
        var b = site.Browser("petrov", "petrov1").Get("Default.aspx");

        Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
        Assert.Equal("TI-GATEWAY", b.Text("ServerName"));
        Assert.StartsWith("Время сервера: ", b.Text("ServerTime"));
        Assert.Contains(DateTime.Now.Year.ToString(), b.Text("ServerTime"));
        Assert.Contains("© LorvoNor", b.Text("CopyRight"));
        var menu = Menu(b);
        Assert.Equal(new[] { "Мой тариф", "Администрирование", "Главная", "Запустить агент", "Выход" }, menu.Keys);
        Assert.Equal("User/Default.aspx", menu["Мой тариф"]);
        Assert.Equal("Logoff.aspx", menu["Выход"]);
        Assert.Null(menu["Администрирование"]);   // a TI user has no administrator rights

        // A page inside the user section adds that section's own items after its first item.
        var userPage = site.Browser("petrov", "petrov1").Get("User/Proxy.aspx");
        Assert.Equal(new[] { "Мой тариф", "Прокси", "Текущие соединения", "Биллинг", "Администрирование", "Главная", "Запустить агент", "Выход" }, Menu(userPage).Keys);
    }

    [Fact]
    public void MenuDisablesWhatTheAccountMayNotOpen()
    {
        var admin = Menu(site.Browser("admin", "admin1").Get("Default.aspx"));
        Assert.Null(admin["Мой тариф"]);
        Assert.Equal("Admin/Default.aspx", admin["Администрирование"]);

        // A guest may open neither section, so both items are disabled.
        var guest = Menu(site.Browser("guest", "guest1").Get("Default.aspx"));
        Assert.Null(guest["Мой тариф"]);
        Assert.Null(guest["Администрирование"]);

        var adminPage = site.Browser("cashier", "cashier1").Get("Admin/Users.aspx");
        Assert.Equal(new[] { "Мой тариф", "Администрирование", "Карточка клиента", "Прокси клиента", "Трафик клиента",
                             "Пополнение счёта", "Описание", "Главная", "Запустить агент", "Выход" }, Menu(adminPage).Keys);
    }

    [Fact]
    public void AnonymousOrWrongPasswordIsChallengedAndStillSeesThePage()
    {
        // A missing and a wrong password both get 401 with one Basic challenge, yet the page body
        // is still rendered in full, menu included.
        foreach (var b in new[] { site.Browser().Get("Default.aspx"), site.Browser("petrov", "wrong").Get("Default.aspx") })
        {
            Assert.Equal(HttpStatusCode.Unauthorized, b.Response.StatusCode);
            Assert.StartsWith("Basic", b.Response.Headers.WwwAuthenticate.Single().ToString());
            Assert.Equal("TI-GATEWAY", b.Text("ServerName"));
            Assert.Equal("User/Default.aspx", Menu(b)["Мой тариф"]);
        }
    }

    [Fact]
    public void CultureComesFromAcceptLanguage()
    {
        int month = DateTime.Now.Month;
        var de = site.Browser("petrov", "petrov1", "de-DE").Get("Default.aspx");
        Assert.Contains(new CultureInfo("de-DE").DateTimeFormat.GetMonthName(month), de.Text("ServerTime"));
        var en = site.Browser("petrov", "petrov1", "en-US").Get("Default.aspx");
        Assert.Contains(new CultureInfo("en-US").DateTimeFormat.GetMonthName(month), en.Text("ServerTime"));

        // a quality weight is no part of the language; an unknown language gives the default culture
        var weighted = site.Browser("petrov", "petrov1", "de;q=0.9").Get("Default.aspx");
        Assert.Contains(new CultureInfo("de-DE").DateTimeFormat.GetMonthName(month), weighted.Text("ServerTime"));
        Assert.Equal(HttpStatusCode.OK, site.Browser("petrov", "petrov1", "xx-yy").Get("Default.aspx").Response.StatusCode);

        // dates are written dd.MM.yyyy whatever the language
        var proxy = site.Browser("petrov", "petrov1", "en-US").Get("User/Proxy.aspx");
        Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), proxy.Value("txbFDateStart"));
    }

    [Fact]
    public void LogoffEndsTheSessionAndRedirectsOnlyToLocalPages()
    {
        // Redirects are not followed here, so the 302 and its Location can be checked.
        var b = site.Browser("admin", "admin1", followRedirects: false);
        b.Get("Admin/Users.aspx");
        // Choosing a client on the users page stores it in the session, which the next Get shows.
        b.Click("btnChoose", ("ddlUserGroup", SiteFixture.Office), ("ddlFChAbon", SiteFixture.Sidorova));
        Assert.Equal("Сидорова Анна", b.Get("Admin/Users.aspx").Text("UserIdDisplayName"));

        b.Get("Logoff.aspx?Redirect=User/Proxy.aspx");
        Assert.Equal(HttpStatusCode.Found, b.Response.StatusCode);
        Assert.EndsWith("/lorvonor/User/Proxy.aspx", b.Response.Headers.Location.ToString());
        Assert.Equal("Петров Пётр", b.Get("Admin/Users.aspx").Text("UserIdDisplayName"));   // the chosen client went with the session

        // Absolute and protocol-relative targets, and no target at all, must all fall back to the
        // site's Default.aspx; the browser keeps sending its credentials after each logoff.
        foreach (var target in new[] { "http://example.org/", "//example.org/x", "" })
        {
            b.Get("Logoff.aspx" + (target == "" ? "" : "?Redirect=" + Uri.EscapeDataString(target)));
            Assert.EndsWith("/lorvonor/Default.aspx", b.Response.Headers.Location.ToString());
        }
    }

    [Fact]
    public void WebAgOpensTheAgentAndReturnsToTheRootPage()
    {
        var b = site.Browser("petrov", "petrov1").Get("WebAg.aspx");
        Assert.Contains("window.open('/user/tiagent.xml?Request=0&RespAll=1&RespHint=1'", b.Html);
        Assert.Contains("alert('Браузер заблокировал всплывающее окно агента.", b.Html);
        // Dropping the last 10 characters, the length of WebAg.aspx, from the page URL leaves its
        // folder, to which Default.aspx is added.
        Assert.Contains("location.href.substring(0, loc_len - 10) + 'Default.aspx'", b.Html);
    }

    [Fact]
    public void LangFindsThePagesOfLangXml()
    {
        string probe = Path.Combine(site.Root, "web", "LangProbe.aspx");
        // The probe page is copied into the site, overwriting any copy left by an earlier run, and
        // is deleted in finally even when an assertion fails.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "LangProbe.aspx"), probe, true);
        try
        {
            var b = site.Browser("petrov", "petrov1");
            // A known key gives its name and app-relative path; an unknown one gives the lookup's
            // error text.
            Assert.Equal("UserProxy ~/User/Proxy.aspx", b.Get("LangProbe.aspx?page=UserProxy").Html.Trim());
            Assert.Equal("LANGXml - page Unknown not found", b.Get("LangProbe.aspx?page=Unknown").Html.Trim());
        }
        finally
        {
            File.Delete(probe);
        }
    }
}
