/*
 * Tests the cashier's payment page and the description page on the running site. Payments add to
 * data the tests share, so amounts are read before a payment and checked relative to those
 * readings. The tests of one xUnit collection run one at a time, so no other test changes the
 * client between the read and the check.
 */
using System.Net;
using Xunit;

namespace LorvoNor.Tests;

/// <summary>Payments taken on Admin/Add_cash and the description page Admin/Descr.</summary>
[Collection("site")]
public class PaymentTests
{
    private readonly SiteFixture site;

    public PaymentTests(SiteFixture site) { this.site = site; }

    /// <returns>Add_cash with Kuznetsov (outside any group) chosen</returns>
    private Browser CashierWithKuznetsov()
    {
        var b = site.Browser("cashier", "cashier1").Get("Admin/Add_cash.aspx");
        // Posting back the group list with an empty value lists the clients outside any group;
        // only then does the client list hold the wanted client for btnChoose.
        b.PostBack("ctl00$MainContent$ddlUserGroup", "", ("ddlUserGroup", ""));
        return b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Kuznetsov));
    }

    [Fact]
    public void PaymentRaisesCashAndBalanceAndStandsInTheBillingReport()
    {
        var b = CashierWithKuznetsov();
        Assert.Equal("Кузнецов Иван", b.Text("DisplayName"));
        // Only the number before the first space is kept, and the currency word is dropped.
        double cash = double.Parse(b.Text("TarifCash").Split(' ')[0]);
        double balance = double.Parse(b.Text("TarifBalance").Split(' ')[0]);

        // The note starts with ! so the client's report shows it, without the mark. With cash at
        // 10.00, the expected cash reads 160.25 followed by the currency.
        b.Click("btnAddCash", ("txbFCashToAdd", "150.25"), ("AdmNote", "!Наличные, чек 7"));
        Assert.Equal("На счёт клиента зачислено 150.25 руб..", b.Text("AddResult"));
        Assert.Equal((cash + 150.25).ToString("0.00") + " руб.", b.Text("TarifCash"));
        Assert.Equal((balance + 150.25).ToString("0.00") + " руб.", b.Text("TarifBalance"));

        var billing = site.Browser("kuznetsov", "kuznetsov1").Get("User/billing.aspx");
        // The newest payment is the last row; columns 0, 1, 3 and 4 hold its time, kind, amount
        // and note.
        var payment = billing.Rows("gvRepBilling").Last();
        Assert.Equal(new[] { "Получена оплата", "150.25 руб.", "Наличные, чек 7" }, new[] { payment[1], payment[3], payment[4] });
        Assert.Equal(DateTime.Now.ToString("dd.MM.yy"), payment[0][..8]);
    }

    [Fact]
    public void EmptyOrNonNumericAmountIsRefusedAndNothingChanges()
    {
        var b = CashierWithKuznetsov();
        string cash = b.Text("TarifCash");

        // Empty, non-numeric and negative amounts each trip a different validator, so none reaches
        // the payment and no result label is rendered.
        b.Click("btnAddCash", ("txbFCashToAdd", ""));
        Assert.Equal("Введите сумму от 0.01 до 1000000", b.Text("valCashToAdd1"));
        b.Click("btnAddCash", ("txbFCashToAdd", "сто"));
        Assert.Equal("Введите сумму от 0.01 до 1000000", b.Text("valCashToAdd2"));
        b.Click("btnAddCash", ("txbFCashToAdd", "-5"));
        Assert.Equal("Введите сумму от 0.01 до 1000000", b.Text("valCashToAdd3"));

        Assert.Null(b.Text("AddResult"));
        // A fresh session shows that the refused posts left the cash as it was.
        Assert.Equal(cash, CashierWithKuznetsov().Text("TarifCash"));
    }

    [Fact]
    public void PaymentButtonIsDisabledForAUserWhoseStateRefusesIt()
    {
        var b = site.Browser("admin", "admin1").Get("Admin/Add_cash.aspx");
        Assert.DoesNotContain("disabled", InputTag(b));

        // The chosen client's state refuses payments, so the button renders disabled with a
        // tooltip that says why.
        b.Click("btnChoose", ("ddlFChAbon", SiteFixture.Sidorova));
        Assert.Contains("disabled=\"disabled\"", InputTag(b));
        Assert.Contains("title=\"Пополнение счёта недоступно в текущем состоянии клиента\"", InputTag(b));
    }

    private static string InputTag(Browser b)
    {
        return System.Text.RegularExpressions.Regex.Match(b.Html, "<input[^>]*btnAddCash[^>]*>").Value;
    }

    [Fact]
    public void DescrShowsTheLinesOfItsFile()
    {
        var b = site.Browser("manager", "manager1").Get("Admin/Descr.aspx");
        var lines = File.ReadAllLines(Path.Combine(site.Root, "web", "ru", "DescrPage.txt"));
        // Each line of the file must appear as one line of the text box, in order.
        Assert.Equal(lines, b.Text("txtDescrPage").Split('\n'));
    }

    [Fact]
    public void PaymentAndDescrPagesShowNoInfoToEverybodyElse()
    {
        foreach (var page in new[] { "Admin/Add_cash.aspx", "Admin/Descr.aspx" })
        {
            var anonymous = site.Browser().Get(page);
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.Response.StatusCode);
            Assert.Equal("Для просмотра информации необходимо войти в систему.", anonymous.Text("lblNoInfo"));
            var user = site.Browser("petrov", "petrov1").Get(page);
            Assert.Equal("Пользователь petrov не является администратором Traffic Inspector.", user.Text("lblNoInfo"));
            // The text box is either absent or empty for a non-administrator; null counts as
            // empty.
            Assert.Equal("", user.Text("txtDescrPage") ?? "");
            Assert.Equal("Нет данных: у вашей учётной записи нет прав на просмотр.", site.Browser("guest", "guest1").Get(page).Text("lblNoInfo"));
        }
    }
}
