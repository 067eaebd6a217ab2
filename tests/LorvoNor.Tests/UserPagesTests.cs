/*
 * Checks the client pages against the site's seeded data: the summary, the proxy log, current
 * connections and the billing reports. It also checks the answers given to accounts that are not
 * clients. Most tests sign in as the monthly-tariff client through the helper below and compare
 * rendered text and grid cells exactly. The blocked hourly client covers the other summary
 * branches.
 */
using System.Net;
using Xunit;

namespace LorvoNor.Tests;

/// <summary>The pages of a TI user: summary, proxy log, current connections, billing log.</summary>
[Collection("site")]
public class UserPagesTests
{
    private readonly SiteFixture site;

    public UserPagesTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// Each call makes a new browser, so no session state carries over between uses.
    /// </summary>
    private Browser Petrov() { return site.Browser("petrov", "petrov1"); }

    [Fact]
    public void SummaryShowsTheUsersTariffTrafficAndBalance()
    {
        var b = Petrov().Get("User/Default.aspx");

        Assert.Equal("Офис", b.Text("UserGroupName"));
        Assert.Equal("Помесячный", b.Text("TarifTypeInfo"));
        Assert.Equal("2,048.00 МБ", b.Text("TrafIncTab1v"));
        Assert.Equal("1,536.00 МБ", b.Text("TrafIncTab2v"));
        Assert.Equal("512.00 МБ", b.Text("TrafIncTab3v"));
        Assert.Equal("500.00 руб.", b.Text("TarifCash"));
        Assert.Equal("100.00 руб.", b.Text("TarifCredit"));
        Assert.Equal("320.50 руб.", b.Text("TarifBalance"));
        // Tag returns the attribute text, so the green style marks a positive balance.
        Assert.Contains("color:Green", b.Tag("TarifBalance"));
        Assert.Equal("192.168.10.21 - 192.168.10.22", b.Text("UserIDLogonIP"));
        // Two addresses rendered on two lines come back joined by a newline through Clean.
        Assert.Equal("petrov@example.ru\np.petrov@example.ru", b.Text("UserIDEMail"));
        Assert.Equal("30.06.2027", b.Text("UserAccessDateLim"));
        Assert.Equal("Доступ в Интернет\nПрокси-сервер\nПочта (SMTP)\nПочта (POP3)", b.Text("UserAccessSrv"));
        Assert.Equal("Плановые работы на шлюзе в субботу с 22:00", b.Text("PopupMesText"));
        Assert.Null(b.Text("PriceTimeTab1v"));   // no price of time: its rows are hidden
    }

    [Fact]
    public void SummaryOfABlockedUserWithHisOwnHourlyTariff()
    {
        var b = site.Browser("sidorova", "sidorova1").Get("User/Default.aspx");

        Assert.Equal("-45.25 руб.", b.Text("TarifBalance"));
        Assert.Contains("color:Red", b.Tag("TarifBalance"));
        Assert.Equal("Почасовой", b.Text("TarifTypeInfo"));
        Assert.Equal("15.00 руб.", b.Text("PriceTimeTab1v"));
        Assert.Equal("30.50 ч.", b.Text("PriceTimeTab2v"));
        Assert.Equal("Отключен - На счету отрицательный баланс", b.Text("UserIDState"));
        // Absent fields are not rendered at all, so Text finds no element and returns null.
        Assert.Null(b.Text("UserIDMAC"));          // MAC unset
        Assert.Null(b.Text("TarifCredit"));        // no credit
        Assert.Null(b.Text("TrafIncTab1v"));       // no included traffic
        Assert.Null(b.Text("PopupMesText"));       // no popup message
        Assert.Null(b.Text("UserAccessDateLim"));  // no date limit
    }

    [Fact]
    public void ProxyLogShowsTheUsersRequestsOfTheChosenDays()
    {
        // RepDate sets the reported day; the end box then shows the following day.
        var b = Petrov().Get("User/Proxy.aspx?RepDate=08.12.2026");

        Assert.StartsWith("01.11.2026", b.Text("TarifStart"));
        Assert.Equal("09.12.2026", b.Value("txbFDateEnd"));
        // Row 0 is the header, so three rows mean the header and two requests.
        var rows = b.Rows("gvRepProxy");
        Assert.Equal(new[] { "Время", "Метод", "Ответ", "Получено", "Отправлено", "Из кэша", "Запрос" }, rows[0]);
        // A long request is cut in the middle with two dots in the cell, while the row HTML keeps
        // the full address in its title.
        Assert.Equal(new[] { "08.12.26 10:15:02", "GET", "200", "48211", "734", "1024", "http://docs.example.ru/manuals/gateway/set..ngs.html" }, rows[1]);
        Assert.Equal("http://intranet.example.ru:8080/login", rows[2][6]);
        Assert.Contains("title=\"http://docs.example.ru/manuals/gateway/setup/chapter-04/proxy-settings.html\"", b.RowsHtml("gvRepProxy")[1]);
        Assert.Equal(3, rows.Count);

        // A wider range brings requests of several days, listed in time order.
        b.Click("btnProxyStatShow", ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "10.12.2026"));
        Assert.Equal(new[] { "07.12.26 09:12:05", "08.12.26 10:15:02", "08.12.26 10:16:40", "09.12.26 14:02:11" },
                     b.Rows("gvRepProxy").Skip(1).Select(r => r[0]));
    }

    [Fact]
    public void DateFormsRefuseEmptyAndMalformedDates()
    {
        foreach (var page in new[] { "User/Proxy.aspx", "User/billing.aspx" })
        {
            var b = Petrov().Get(page);
            string button = page == "User/Proxy.aspx" ? "btnProxyStatShow" : "btnAllShow";
            string grid = page == "User/Proxy.aspx" ? "gvRepProxy" : "gvRepBilling";

            // An empty start trips the required validator, and a day of 32 in month 13 trips the
            // date check. Either way no grid is rendered, so Rows finds no table and returns an
            // empty list.
            b.Click(button, ("txbFDateStart", ""), ("txbFDateEnd", "10.12.2026"));
            Assert.Equal("*", b.Text("valFromDate1"));
            Assert.Empty(b.Rows(grid));

            b.Click(button, ("txbFDateStart", "07.12.2026"), ("txbFDateEnd", "32.13.2026"));
            Assert.Equal("Неверная дата", b.Text("valToDate2"));
            Assert.Empty(b.Rows(grid));
        }
    }

    [Fact]
    public void CurrentConnectionsShowHostsProtocolsAndAmounts()
    {
        var b = Petrov().Get("User/CurrStat.aspx");

        var rows = b.Rows("gvRepNetStat");
        // The first column has no text, so every row starts with an empty cell.
        Assert.Equal(new[] { "", "Хост", "Протокол", "Получено", "Отправлено", "Стоимость", "Период" }, rows[0]);
        Assert.Equal(new[] { "", "www.example.ru:80 <198.51.100.10>", "TCP/HTTP > 80", "2.50", "40960", "100%", "09:00:00 - 09:05:30" }, rows[1]);
        Assert.Equal(new[] { "", "192.0.2.123:123", "UDP 123 - 123", "96", "96", "0%", "09:01:00 - 09:01:00" }, rows[2]);
        Assert.Equal(new[] { "", "mail.example.ru:993 <198.51.100.25>", "TCP < 993", "307200", "8192", "50%", "08:30:00 - 09:04:00" }, rows[3]);
        Assert.Contains("width:50px", b.RowsHtml("gvRepNetStat")[1]);   // the largest receiver fills its bar

        // A refresh posts back and must rebuild the same header and three connections.
        b.Click("btnRefresh");
        Assert.Equal(4, b.Rows("gvRepNetStat").Count);
    }

    [Fact]
    public void BillingReportsPaymentsWorkAndAllEvents()
    {
        var b = Petrov().Get("User/billing.aspx");
        // The later clicks post the date boxes as they stand, so all three reports cover this
        // range.
        b.Click("btnPayShow", ("txbFDateStart", "01.11.2026"), ("txbFDateEnd", "11.12.2026"));
        var pay = b.Rows("gvRepBilling").Skip(1).ToList();
        // Only the first line of a cell is compared; details follow on later lines.
        Assert.Equal(new[] { "Получена оплата", "Сессия запущена", "Сессия запущена" }, pay.Select(r => r[1].Split('\n')[0]));
        Assert.Equal(new[] { "01.12.26 07:55:00", "500.00 руб.", "500.00 руб.", "Оплата по счёту 118" }, new[] { pay[0][0], pay[0][2], pay[0][3], pay[0][4] });

        b.Click("btnWorkShow");
        var work = b.Rows("gvRepBilling").Skip(1).ToList();
        Assert.Equal(new[] { "Активен", "Неактивен", "Активен", "Неактивен", "Активен" }, work.Select(r => r[3]));
        Assert.Equal(new[] { "01.11.26", "04.12.26", "05.12.26", "07.12.26", "08.12.26" }, work.Select(r => r[0]));
        Assert.Equal("12:30:00", work[1][2]);

        b.Click("btnAllShow");
        var all = b.Rows("gvRepBilling").Skip(1).Select(r => r[3].Split('\n')[0]).ToList();
        Assert.Equal(new[] { "Тариф изменен", "Получена оплата: 500.00 руб.", "Сессия запущена", "Сессия сохранена: приостановлена",
            "В данный момент время недоступно в соответствии с выбранным тарифным планом", "Снят штраф",
            "Выполнена проводка за время сессии", "Сессия закрыта", "Сессия запущена" }, all);
        var rows = b.Rows("gvRepBilling");
        // Rows count the header as 0, so rows[7] is the seventh event, the posting for session
        // time, whose period start sits on a later line.
        Assert.Contains("От - 06.12.26 00:00:00", rows[7][3]);
        Assert.Equal("", rows[6][9]);   // a note not begun with "!" stays hidden

        var hourly = site.Browser("sidorova", "sidorova1").Get("User/billing.aspx");
        // The hourly client's first event here shows a negative balance in column 4 and, in column
        // 8, the same 15.00 as its summary's time price.
        hourly.Click("btnAllShow", ("txbFDateStart", "01.12.2026"), ("txbFDateEnd", "03.12.2026"));
        var hourlyRow = hourly.Rows("gvRepBilling")[1];
        Assert.Equal(new[] { "-45.25 руб.", "15.00 руб." }, new[] { hourlyRow[4], hourlyRow[8] });
    }

    [Fact]
    public void BillingStartsNoEarlierThanTheTariffWhenUsersMayNotSeeOlderSessions()
    {
        var b = Petrov().Get("User/billing.aspx");
        // A range wholly before the tariff start is moved up: the start box becomes the tariff
        // start, the end box the day after, and only the tariff-change event is listed.
        b.Click("btnAllShow", ("txbFDateStart", "01.10.2026"), ("txbFDateEnd", "15.10.2026"));

        Assert.Equal("01.11.2026", b.Value("txbFDateStart"));
        Assert.Equal("02.11.2026", b.Value("txbFDateEnd"));
        Assert.Equal("Тариф изменен", b.Rows("gvRepBilling").Skip(1).Single()[3].Split('\n')[0]);
    }

    [Fact]
    public void UserPagesShowNoInfoToEverybodyElse()
    {
        foreach (var page in new[] { "User/Default.aspx", "User/Proxy.aspx", "User/billing.aspx" })
        {
            var anonymous = site.Browser().Get(page);
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.Response.StatusCode);
            Assert.Equal("Для просмотра информации необходимо войти в систему.", anonymous.Text("lblNoInfo"));
            // An account that is not a client gets its own message naming the login.
            Assert.Equal("Пользователь admin не является клиентом Traffic Inspector или нет связи с сервером.",
                         site.Browser("admin", "admin1").Get(page).Text("lblNoInfo"));
            Assert.Equal("Нет данных: у вашей учётной записи нет прав на просмотр.", site.Browser("guest", "guest1").Get(page).Text("lblNoInfo"));
            // The guest's summary fields are not rendered, so Text gives null.
            Assert.Null(site.Browser("guest", "guest1").Get(page).Text("TarifStart"));
        }
        // No grid is rendered for the guest, so Rows comes back empty.
        Assert.Empty(site.Browser("guest", "guest1").Get("User/CurrStat.aspx").Rows("gvRepNetStat"));
    }
}
