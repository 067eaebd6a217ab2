/*
 * Drives the administrator pages through browsers from the shared site fixture and checks the
 * rendered labels, grid rows and markup against the site's data. Each test takes a fresh browser
 * signed in with an account's login and password, then chains Get, PostBack and Click calls on it,
 * so each step acts on the page the step before left. Form values given to a postback or click are
 * posted with it. Grid rows are compared as arrays of cell texts, and row 0 is the header where
 * the grid has one. Because the class is in the "site" collection, xUnit shares one fixture with
 * the other classes of that collection and doesn't run them in parallel with it.
 */
using System.Net;
using Xunit;

namespace LorvoNor.Tests;

/// <summary>The administrator's pages: tariff groups and clients, user card, proxy log, traffic report.</summary>
[Collection("site")]
public class AdminPagesTests
{
    /// <summary>
    /// The fixture that xUnit gives to each class of the "site" collection; its Browser method
    /// yields the browsers the tests drive.
    /// </summary>
    private readonly SiteFixture site;

    public AdminPagesTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// A browser signed in as the main administrator, whose level the default page shows as
    /// Администратор.
    /// </summary>
    private Browser Admin() { return site.Browser("admin", "admin1"); }

    [Fact]
    public void DefaultShowsTheAdministratorAndTheTariffGroups()
    {
        // Each of the three administrator accounts sees its own login, level and role; for the
        // accounts used here, the password is the login followed by 1.
        foreach (var (login, level, role) in new[] { ("admin", "Администратор", "Главный администратор"), ("cashier", "Кассир", "Касса"), ("manager", "Менеджер", "Отдел продаж") })
        {
            var page = site.Browser(login, login + "1").Get("Admin/Default.aspx");
            Assert.Equal(login, page.Text("AdmName"));
            Assert.Equal(level, page.Text("AdmLevel"));
            Assert.Equal(role, page.Text("AdmRole"));
        }

        var b = Admin().Get("Admin/Default.aspx");
        var groups = b.Rows("gvTarGroups");
        // Money and sizes are written with a comma between thousands and a point before the
        // decimals, as in 2,048.00 МБ.
        Assert.Equal(new[] { "Офис", "Помесячный", "1.50 руб.", "нет", "2,048.00 МБ", "100.00 руб.", "30%", "50%", "100.00 руб.", "Сотрудники офиса" }, groups[1]);
        // The price cell of the second group holds two lines, the price and its note, which are
        // split here at the line break.
        Assert.Equal(new[] { "10.00 руб.", "посуточная оплата" }, groups[2][3].Split('\n'));
        Assert.Equal(new[] { "Вне групп", "Автоматический", "1.00 руб.", "нет", "нет", "нет", "50%", "100%", "0.00 руб.", "" }, groups[3]);
    }

    [Fact]
    public void ChoosingAGroupListsItsClientsAndLeadsToTheirCardAndPayment()
    {
        var b = Admin().Get("Admin/Default.aspx");
        // The postback argument Select$0 counts data rows from zero without the header, so it
        // picks groups[1], Офис; Select$2 below picks groups[3], Вне групп.
        b.PostBack("ctl00$MainContent$gvTarGroups", "Select$0");
        Assert.Contains("class='lbtitle'>Тарифная группа Офис</td>", b.Html);
        var clients = b.Rows("gvClients");
        Assert.Equal(new[] { "Имя", "Логин", "Состояние", "Баланс", "Остаток на счёте", "Тип доступа", "Последний вход", "Последний IP", "Тарификация", "Примечание" }, clients[0]);
        Assert.Equal(new[] { "Петров Пётр", "Сидорова Анна" }, clients.Skip(1).Select(r => r[0]));
        // The range 1..4 takes cells 1, 2 and 3: login, state and balance.
        Assert.Equal(new[] { "petrov", "Включен", "320.50 руб." }, clients[1][1..4]);
        Assert.Equal("Индивидуальная", clients[2][9]);
        var html = b.RowsHtml("gvClients");
        // The balance colour follows its sign: the positive 320.50 is green and the negative
        // -45.25 is red, and that second row also carries the class lred3.
        Assert.Contains("style=\"color:Green;\">320.50", html[1]);
        Assert.Contains("style=\"color:Red;\">-45.25", html[2]);
        Assert.Contains("class=\"lred3\"", html[2]);

        b.PostBack("ctl00$MainContent$gvTarGroups", "Select$2");
        Assert.Contains("class='lbtitle'>Вне групп</td>", b.Html);
        Assert.Equal(new[] { "Кузнецов Иван" }, b.Rows("gvClients").Skip(1).Select(r => r[0]));
        Assert.Equal("192.168.20.5", b.Rows("gvClients")[1][1]);   // no logon name: the IP stands for it
        Assert.Equal("нет данных", b.Rows("gvClients")[1][7]);     // never logged on

        b.PostBack("ctl00$MainContent$gvTarGroups", "Select$1");
        // A group without clients renders the grid's empty-data row, a single cell holding the
        // message.
        Assert.Equal("В этой группе нет клиентов.", b.Rows("gvClients").Last().Single());

        // Офис is chosen again so that its clients fill the grid before Select$1 picks the second
        // of them, Сидорова Анна, and leads to her card.
        b.PostBack("ctl00$MainContent$gvTarGroups", "Select$0");
        b.PostBack("ctl00$MainContent$gvClients", "Select$1");
        Assert.EndsWith("/Admin/Users.aspx", b.Url.AbsolutePath);
        Assert.Equal("Сидорова Анна", b.Text("UserIdDisplayName"));

        b.Get("Admin/Default.aspx").PostBack("ctl00$MainContent$gvTarGroups", "Select$0");
        // GridView names its first data row ctl02, after the header's ctl01, so this is the
        // add-cash button of Петров Пётр.
        b.ClickImage("ctl00$MainContent$gvClients$ctl02$btnAddCash");
        Assert.EndsWith("/Admin/Add_cash.aspx", b.Url.AbsolutePath);
        Assert.Equal("Петров Пётр", b.Text("DisplayName"));
    }

    [Fact]
    public void UserCardShowsTheChosenClient()
    {
        // With no client chosen, the card shows Петров Пётр, the same client the proxy and traffic
        // pages show first in the tests below.
        var b = Admin().Get("Admin/Users.aspx");
        Assert.Equal("Петров Пётр", b.Text("UserIdDisplayName"));

        // The client's value from the fixture is posted along with the button; the same value
        // appears as GUID in the proxy link further down.
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        Assert.Equal("Сидорова Анна", b.Text("UserIdDisplayName"));
        Assert.Equal("sidorova", b.Text("UserIDLogonName"));
        Assert.Equal("Почасовой", b.Text("TarifTypeInfo"));
        Assert.Equal("30.50 ч.", b.Text("PriceTimeTab2v"));
        Assert.Equal("-45.25 руб.", b.Text("TarifBalance"));
        Assert.Contains("color:Red", b.Tag("TarifBalance"));
        Assert.Equal("Отключен - На счету отрицательный баланс", b.Text("UserIDState"));
    }

    [Fact]
    public void ChooserRefusesAnEmptyChoice()
    {
        var b = Admin().Get("Admin/Users.aspx");
        // Picking the group Branch leaves the client list with no option, which is checked in the
        // markup between the list's id and the first </select> after it.
        b.PostBack("ctl00$MainContent$ddlUserGroup", "", ("ddlUserGroup", SiteFixture.Branch));
        Assert.DoesNotContain("<option", b.Html.Split("ddlFChAbon")[1].Split("</select>")[0]);

        b.Click("btnChoose");
        Assert.Equal("Выберите клиента", b.Text("valFChAbon"));
    }

    [Fact]
    public void ProxyReportShowsTheChosenClientsRows()
    {
        // RepDate sets the single day reported; on 08.12.2026 the first client has two proxy rows.
        var b = Admin().Get("Admin/Proxy.aspx?RepDate=08.12.2026");
        Assert.Equal("Петров Пётр", b.Text("DisplayName"));
        Assert.Equal(new[] { "08.12.26 10:15:02", "08.12.26 10:16:40" }, b.Rows("gvRepProxy").Skip(1).Select(r => r[0]));

        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        Assert.Equal("Сидорова Анна", b.Text("DisplayName"));
        var rows = b.Rows("gvRepProxy").Skip(1).ToList();
        Assert.Equal("http://shop.example.ru/catalog", rows.Single()[6]);

        b.Click("btnProxyStatShow", ("txbFDateStart", "09.12.2026"), ("txbFDateEnd", "10.12.2026"));
        Assert.Empty(b.Rows("gvRepProxy").Skip(1));

        // choosing again, with a client already chosen, reports the new one
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Petrov));
        Assert.Equal("09.12.26 14:02:11", b.Rows("gvRepProxy").Skip(1).Single()[0]);

        // markup in a request is shown as text
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        b.Click("btnProxyStatShow", ("txbFDateStart", "10.12.2026"), ("txbFDateEnd", "11.12.2026"));
        // The angle brackets of the requested URL come back as entities inside the link text, so
        // the request's markup is shown, not rendered.
        Assert.Contains(">http://shop.example.ru/search?q=&lt;b&gt;sale&lt;/b&gt;</a>", b.RowsHtml("gvRepProxy")[1]);
    }

    [Fact]
    public void TrafficReportSumsDaysAndHoursAndListsConnections()
    {
        var b = Admin().Get("Admin/Traffic.aspx");
        // Before any range is posted the page already shows the first client's totals, in
        // megabytes and in bytes with thousands separators.
        Assert.Equal("400.00 МБ", b.Text("InReceiveProxyTotal"));
        Assert.Equal("1,613,548,748", b.Text("RxBytesTotal"));

        // ddlFGroupInt 1 asks for one row a day: the grid then holds the header, the days 07, 08
        // and 09.12.26 and the total row.
        b.Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"), ("ddlFGroupInt", "1"));
        var days = b.Rows("gvRepTraf");
        Assert.Equal(new[] { "Время", "Получено", "Из кэша", "Почта", "Отправлено" }, days[0]);
        // A day row spreads its values over spacer cells: received is cell 3, cache cell 6, mail
        // cell 7 and sent cell 9.
        Assert.Equal(new[] { "07.12.26", "", "", "35.00", "", "", "3.00", "1.50", "", "6.00", "" }, days[1]);
        Assert.Equal(new[] { "08.12.26", "80.00" }, new[] { days[2][0], days[2][3] });
        // The total adds up the days: 35.00 received on the 7th plus 80.00 on the 8th is 115.00,
        // so the 9th holds 8.00 to reach 123.00.
        Assert.Equal(new[] { "Итого", "123.00", "7.00", "3.50", "21.00" }, days[4]);

        // ctl03 is the second data row, the 8th, so its hours button narrows the range to that
        // day, as the start date then shows.
        b.PostBack("ctl00$MainContent$gvRepTraf$ctl03$btnHours");
        Assert.Equal("08.12.2026", b.Value("txbFDateStart"));
        var hours = b.Rows("gvRepTraf");
        // The hours of the 8th add up to its day value: 50.00 at 10:00 plus 30.00 at 16:00 gives
        // the 80.00 in the total row.
        Assert.Equal(new[] { "08.12.26", "10:00:00", "50.00" }, new[] { hours[1][0], hours[1][1], hours[1][3] });
        Assert.Equal(new[] { "08.12.26", "16:00:00", "30.00" }, new[] { hours[2][0], hours[2][1], hours[2][3] });
        Assert.Equal("80.00", hours[3][1]);

        // The daily report is shown again first, so that ctl03 is once more the row of the 8th.
        b.Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"), ("ddlFGroupInt", "1"));
        // The Rx button of the 8th replaces the traffic grid with that day's connections, ordered
        // by received bytes; the Tx button below orders them by sent bytes.
        b.PostBack("ctl00$MainContent$gvRepTraf$ctl03$btnNetStatRx");
        Assert.Empty(b.Rows("gvRepTraf"));
        var byRx = b.Rows("gvRepNetStat");
        Assert.Equal(new[] { "docs.example.ru:80", "203.0.113.7:443", "mail.example.ru:25" }, byRx.Skip(1).Select(r => r[1]));
        Assert.Equal(new[] { "40.00", "1.00", "100%" }, byRx[1][3..6]);

        b.Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"), ("ddlFGroupInt", "1"));
        b.PostBack("ctl00$MainContent$gvRepTraf$ctl03$btnNetStatTx");
        Assert.Equal(new[] { "203.0.113.7:443", "docs.example.ru:80", "mail.example.ru:25" }, b.Rows("gvRepNetStat").Skip(1).Select(r => r[1]));

        // With redirects not followed, the Location header of the proxy button's answer can be
        // read; only its part after the last slash, the page and its query, is compared.
        var noRedirect = site.Browser("admin", "admin1", followRedirects: false);
        noRedirect.Get("Admin/Traffic.aspx").Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"));
        noRedirect.PostBack("ctl00$MainContent$gvRepTraf$ctl03$btnProxy");
        // The link writes the day with a two-digit year, and the proxy page opened with it still
        // finds the rows of the 8th.
        Assert.Equal("Proxy.aspx?RepDate=08.12.26&GUID=" + SiteFixture.Petrov, noRedirect.Response.Headers.Location.OriginalString.Split('/').Last());
        var proxy = Admin().Get("Admin/" + noRedirect.Response.Headers.Location.OriginalString.Split('/').Last());
        // Count - 1 leaves out the header: these are the same two rows of the 8th that
        // RepDate=08.12.2026 gives.
        Assert.Equal(2, proxy.Rows("gvRepProxy").Count - 1);
    }

    [Fact]
    public void TrafficShowsProxyAndMailColumnsByServiceMaskAndSmtpPort()
    {
        var b = Admin().Get("Admin/Traffic.aspx");
        b.Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"));
        // For the first client all four value columns show, and the title row spans 11 cells.
        Assert.Equal(new[] { "Время", "Получено", "Из кэша", "Почта", "Отправлено" }, b.Rows("gvRepTraf")[0]);
        Assert.Contains("colspan='11' class='lgrtit'", b.Html);
        Assert.NotNull(b.Text("InReceiveProxyTitle"));
        Assert.NotNull(b.Text("InReceiveSMTPTitle"));

        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        b.Click("btnTrafStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"));
        Assert.Equal("Сидорова Анна", b.Text("UserIdDisplayName"));
        Assert.Equal(new[] { "Время", "Получено", "Почта", "Отправлено" }, b.Rows("gvRepTraf")[0]);
        Assert.Null(b.Text("InReceiveProxyTitle"));           // no proxy in his service mask
        Assert.NotNull(b.Text("InReceiveSMTPTitle"));         // the server's SMTP port is set
        Assert.Contains("colspan='10' class='lgrtit'", b.Html);  // the cache column is hidden

        // choosing again, with a client already chosen, reports the new one
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Petrov));
        Assert.Equal("Петров Пётр", b.Text("UserIdDisplayName"));
        // The grid fills for the newly chosen client right after the choice, with the days of the
        // range posted before.
        Assert.Equal(new[] { "07.12.26", "08.12.26", "09.12.26", "Итого" }, b.Rows("gvRepTraf").Skip(1).Select(r => r[0]));

        // markup in a connection's host is shown as text
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        // ctl02 is the first day row, whose Rx button lists that day's connections for Сидорова
        // Анна.
        b.PostBack("ctl00$MainContent$gvRepTraf$ctl02$btnNetStatRx");
        Assert.Contains(">&lt;b&gt;shop&lt;/b&gt;.example.ru:80</a>", b.RowsHtml("gvRepNetStat")[1]);
    }

    [Fact]
    public void ReportFormsRefuseEmptyAndMalformedDatesKeepingTheClient()
    {
        // The same checks run on both report pages, with the button, grid and client label named
        // for each page.
        foreach (var page in new[] { "Admin/Proxy.aspx", "Admin/Traffic.aspx" })
        {
            var b = Admin().Get(page);
            string button = page == "Admin/Proxy.aspx" ? "btnProxyStatShow" : "btnTrafStatShow";
            string grid = page == "Admin/Proxy.aspx" ? "gvRepProxy" : "gvRepTraf";
            string client = page == "Admin/Proxy.aspx" ? "DisplayName" : "UserIdDisplayName";

            // An empty start date is refused by its required validator, shown as *, without an
            // error page; the chosen client stays and no report rows appear.
            b.Click(button, ("txbFDateStart", ""), ("txbFDateEnd", "10.12.2026"));
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
            Assert.Equal("*", b.Text("valFromDate1"));
            Assert.Equal("Петров Пётр", b.Text(client));
            Assert.Empty(b.Rows(grid));

            // 31.02.2026 is no real date, so the end-date validator reports it while the client
            // list keeps Петров Пётр selected.
            b.Click(button, ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "31.02.2026"));
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
            Assert.Equal("Неверная дата", b.Text("valToDate2"));
            Assert.Equal(SiteFixture.Petrov, b.Value("ddlFChAbon"));
            Assert.Empty(b.Rows(grid));

            // A valid range posted afterwards still gives a report, so the refused posts leave the
            // page usable.
            b.Click(button, ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"));
            Assert.Contains(b.Rows(grid), row => row[0].StartsWith("08.12.26"));
        }
    }

    [Fact]
    public void AdminPagesShowNoInfoToEverybodyElse()
    {
        // Every admin page is tried with three kinds of visitor: nobody signed in, a signed-in
        // client, and an account without admin rights.
        foreach (var page in new[] { "Admin/Default.aspx", "Admin/Users.aspx", "Admin/Proxy.aspx", "Admin/Traffic.aspx" })
        {
            var anonymous = site.Browser().Get(page);
            // The sign-in answers the anonymous request with 401, yet the body still holds the
            // page's message for visitors who are not signed in.
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.Response.StatusCode);
            Assert.Equal("Для просмотра информации необходимо войти в систему.", anonymous.Text("lblNoInfo"));
            Assert.Equal("Пользователь petrov не является администратором Traffic Inspector.",
                         site.Browser("petrov", "petrov1").Get(page).Text("lblNoInfo"));
            var guest = site.Browser("guest", "guest1").Get(page);
            Assert.Equal("Нет данных: у вашей учётной записи нет прав на просмотр.", guest.Text("lblNoInfo"));
            // The guest gets no client chooser: its title is absent from the page.
            Assert.Null(guest.Text("ChAbonTitle"));
        }
    }
}
