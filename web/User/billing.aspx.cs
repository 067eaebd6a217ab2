/*
 * Shows the signed-in user's own billing log for a chosen date range as one of three reports: Pay,
 * All or Work. The report type is kept in the hidden field hfRepType across postbacks. Page_Load
 * fills the labels and sets default dates on first load. When the billing root forbids viewing all
 * sessions, it moves the period start up to the tariff start, and it runs ShowRep once on first
 * load. ShowRep picks the visible grid columns and caption, reads the log as XML from the service,
 * condenses it through WorkXmlBuild for Work, and binds it. gvRepBilling_RowDataBound then hides
 * or formats each row by its event code, while the buttons and the pager rerun ShowRep after
 * validation.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Data.SqlClient;
using TrafInsp;

	public partial class User_billing : System.Web.UI.Page
	{

        /// <summary>
        /// Built for each page instance from the current identity. Page_Load checks it for null
        /// before the first service call.
        /// </summary>
        ITrafInspAdmin Serv = TIIdentity.Current.TIService();
        /// <summary>
        /// The current user's GUID, upper-cased and wrapped in braces. This same string is passed
        /// to the user state, attribute and log calls, so all of them address the same user record.
        /// </summary>
        string UserID = "{" + TIIdentity.Current.UserGUID.ToString().ToUpper() + "}";
        /// <summary>
        /// Set in Page_Load from the user state and appended after every formatted money amount in
        /// the grid. It stays empty when Page_Load takes the non-user branch.
        /// </summary>
        string UserCurr = "";

		/// <summary>
		/// Runs on every request before the button, pager and row-binding handlers, so the field
		/// values and date adjustments it makes are in place by the time those handlers call
		/// ShowRep.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
            Master.Page.Title = TIIdentity.Current.TIServerName + " - " + Resources.lorvonor.MasterMenu_UserBilling + " - \"" + TIIdentity.Current.LoginName + "\"";
            if ((Serv != null) && TIIdentity.Current.IsTIUser())
            {
                object[] UserState = (object[])(Serv.APIGetUserState(UserID));
                object[] Mask = (object[])(Serv.APIGetAttr(TrafInsp.APIObjectType.APIObject_User, UserID, new string[]{"User_ServiceMask"}));
                
                // Element 28 of the state array is cast to string and used as the currency text. A
                // different type at that index makes the cast throw.
                UserCurr = (string)(UserState[28]);

                //Таблица - Начало работы
                TarifStartTitle.Text = Resources.lorvonor.UserTraffic_TarifStartTitle;
                // This date is shown as the tariff start and is also the earliest period start
                // allowed by the clamp below.
                DateTime ts = (DateTime)UserState[13];
                TarifStart.Text = ts.ToString();

                //Заголовки формы учета трафика
                ProxyFormTitle.Text = Resources.lorvonor.Form_BillingFormTitle;
                FormFromDate.Text = Resources.lorvonor.Form_FromDate;
                FormToDate.Text = Resources.lorvonor.Form_ToDate;

                //Кнопки формы учета трафика
                btnPayShow.Text = Resources.lorvonor.Form_btnPayTitle;
                btnWorkShow.Text = Resources.lorvonor.Form_btnWorkTitle;
                btnAllShow.Text = Resources.lorvonor.Form_btnAllTitle;

                // Defaults are written only on the first request. On postbacks the text boxes keep
                // what the user typed.
                if (!Page.IsPostBack)
                {
                    if ((txbFDateStart.Text == "") && (txbFDateEnd.Text == ""))
                    {
                        //Текущие даты по умолчанию.
                        DateTime date1 = DateTime.Now.AddMonths(-1);
                        // Uses the current culture's short date pattern "d", so DateTime.Parse in
                        // ShowRep and TryParse below read the text back in the same culture. For
                        // example, on 15 May the range becomes 15 Apr to 16 May, and since the end
                        // is tomorrow, all of today lies before it.
                        txbFDateStart.Text = date1.ToString("d");
                        DateTime date2 = DateTime.Now.AddDays(1);
                        txbFDateEnd.Text = date2.ToString("d");
                        // Pay is the starting report. ShowRep and gvRepBilling_RowDataBound both
                        // branch on this value.
                        hfRepType.Value = "Pay";
                    }
                }

                // Проверить, что юзерам разрешено смотреть все сессии
                bool userSelectSessions = (bool)(Serv.APIGetAttr(APIObjectType.APIObject_BillingRoot, "", "BillCommon_ViewAllUserSess"));
                // The clamp runs on every request, postbacks included, so a click handler that
                // runs afterwards queries with the adjusted dates. The text boxes are rewritten
                // only when both dates parse and the start is earlier than the tariff start.
                if (!userSelectSessions)
                {
                    // Только свои сессии разрешено смотреть
                    // Даты, которые не разбираются, остаются валидаторам формы
                    DateTime dStart, dEnd;
                    if (DateTime.TryParse(txbFDateStart.Text, out dStart) && DateTime.TryParse(txbFDateEnd.Text, out dEnd) && dStart < ts)
                    {
                        // начало периода слишком рано
                        dStart = ts;
                        // The end is pushed out so the range is never empty. For example, with a
                        // tariff start of 10 Mar and a request for 1 Feb to 2 Mar, the start
                        // becomes 10 Mar, the end 2 Mar is not after it, and so the end becomes 11
                        // Mar.
                        if (dStart >= dEnd) dEnd = dStart.AddDays(1);
                        txbFDateStart.Text = dStart.ToString("d");
                        txbFDateEnd.Text = dEnd.ToString("d");
                    }
                }

                // Placed after the clamp so the first query already uses the adjusted dates. On
                // postbacks the button or pager handler calls ShowRep instead.
                if (!Page.IsPostBack)
                {
                    //Выполняем начальный запрос только для своих по умолчанию
                    ShowRep();
                }

                //Таблица ошибок пользовательской формы
                valFromDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
                // The two validators on each date share the same message text.
                valFromDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
                valToDate1.ErrorMessage = Resources.lorvonor.Form_DateError;
                valToDate2.ErrorMessage = Resources.lorvonor.Form_DateError;
            }
            else
            {
                // Three messages cover the non-user cases: not signed in, signed in with no admin
                // level, or an admin login that is not a user of the service.
                if (!TIIdentity.Current.IsAuthenticated)
                {
                    lblNoInfo.Text = Resources.lorvonor.NoInfo_NeedAuth;
                }
                else
                {
                    if (TIIdentity.Current.AdminLevel == TIIdentity.AdminLevels.None)
                    {
                        lblNoInfo.Text = Resources.lorvonor.NoInfo_NoData;
                    }
                    else
                    {
                        lblNoInfo.Text = Resources.lorvonor.NoInfo_NotTIUser1 + " " + TIIdentity.Current.LoginName + " " + Resources.lorvonor.NoInfo_NotTIUser2;
                    }
                }
                // lblNoInfo is shown only on this branch. The report controls are never filled
                // here.
                lblNoInfo.Visible = true;
            }
		}

        /// <summary>
        /// Builds each grid row by hand from fields of its data item, using the report type in
        /// hfRepType. Work uses four columns (date, state image, time, event). Pay and All use the
        /// ten-column layout and may hide a row entirely based on its event code.
        /// </summary>
        protected void gvRepBilling_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Work rows come from WorkXmlBuild, which adds a Date field to some rows and keeps
            // only rows where the active flag changes.
            if (hfRepType.Value == "Work")
            {
                //1.Первая строка - заголовок
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    e.Row.Cells[0].Text = Resources.lorvonor.Rep_DateTitle;

                    Image img0 = new Image();
                    img0.ImageUrl = "~/Images/user.gif";
                    e.Row.Cells[1].Controls.Add(img0);

                    e.Row.Cells[2].Text = Resources.lorvonor.Rep_TimeTitle;
                    e.Row.Cells[3].Text = Resources.lorvonor.Rep_Event;
                }
                //2.Все остальные строки с данными
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //2.1.Колонка с датой
                    try
                    {
                        // A row whose Date lookup or cast fails just gets an empty date cell.
                        // WorkXmlBuild adds Date only to the first row and to rows whose day
                        // prefix differs from the previous log row.
                        string UserDate = (string)(DataBinder.Eval(e.Row.DataItem, "Date"));
                        Label lblDate = new Label();
                        lblDate.ForeColor = System.Drawing.Color.Navy;
                        lblDate.Text = UserDate;
                        e.Row.Cells[0].Controls.Add(lblDate);
                    }
                    catch { }

                    //2.2.Колонка с картинкой
                    Image img1 = new Image();
                    // The value "0" counts as inactive, and any other value, including an empty
                    // one, counts as active. The state label built here goes into the event column
                    // further down.
                    string UserState = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Active"));
                    Label lblState = new Label();
                    lblState.Font.Bold = true;
                    if (UserState == "0")
                    {
                        img1.ImageUrl = "~/Images/user_inactive.gif";
                        lblState.ForeColor = System.Drawing.Color.Gray;
                        lblState.Text = Resources.lorvonor.Rep_InactiveText;
                    }
                    else
                    {
                        img1.ImageUrl = "~/Images/user_active.gif";
                        lblState.ForeColor = System.Drawing.Color.Green;
                        lblState.Text = Resources.lorvonor.Rep_ActiveText;
                    }
                    e.Row.Cells[1].Controls.Add(img1);

                    //2.3.Колонка со временем события
                    Label lblTime = new Label();
                    string UserTime = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Time"));
                    // Shows the time text from index 9 on. Text shorter than nine characters makes
                    // Substring throw, and text of exactly nine characters gives an empty cell.
                    lblTime.Text = UserTime.Substring(9);
                    e.Row.Cells[2].Controls.Add(lblTime);

                    //2.4.Колонка с названием события
                    e.Row.Cells[3].Controls.Add(lblState);

                }
            }
            else
            {
                //1.Первая строка - заголовок
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    // The header carries icons in the first two cells and localized titles in the
                    // other eight. ShowRep decides which of these columns are visible.
                    Image img0 = new Image();
                    img0.ImageUrl = "~/Images/event.gif";
                    e.Row.Cells[0].Controls.Add(img0);

                    Image img1 = new Image();
                    img1.ImageUrl = "~/Images/user.gif";
                    e.Row.Cells[1].Controls.Add(img1);

                    e.Row.Cells[2].Text = Resources.lorvonor.Rep_TimeTitle;
                    e.Row.Cells[3].Text = Resources.lorvonor.Rep_Event;
                    e.Row.Cells[4].Text = Resources.lorvonor.Rep_Balance;
                    e.Row.Cells[5].Text = Resources.lorvonor.Rep_Pay;
                    e.Row.Cells[6].Text = Resources.lorvonor.Rep_Trafic;
                    e.Row.Cells[7].Text = Resources.lorvonor.Rep_TrafCost;
                    e.Row.Cells[8].Text = Resources.lorvonor.Rep_TimeCost;
                    e.Row.Cells[9].Text = Resources.lorvonor.Rep_Comment;
                }
                //2.Все остальные строки с данными
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //2.1.Колонка событий
                    string eventType = (string)DataBinder.Eval(e.Row.DataItem, "EventType");
                    // int.Parse throws on an empty or non-numeric code, which stops the whole
                    // bind.
                    int et = int.Parse(eventType);
                    // The Pay report keeps only event codes 2 and 6. Other rows are bound but
                    // hidden, and returning early skips their formatting.
                    if (hfRepType.Value == "Pay")
                    {
                        if ((et != 2) && (et != 6))
                        {
                            e.Row.Visible = false;
                            return;
                        }
                    }
                    if ((hfRepType.Value == "All") || (hfRepType.Value == "Work"))
                    {
                        // In the All report, rows with event code 9 are hidden the same way.
                        if (et == 9) 
                        {
                            e.Row.Visible = false;
                            return;
                        }
                    }

                    // These are the defaults: an event code outside 1 to 8 leaves the generic
                    // image with no tooltip and an empty event label. The BillState field is
                    // parsed for every visible row, so a non-numeric value throws even when the
                    // code is not 3.
                    Image img1 = new Image();
                    string BillState = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_BillState");
                    int bs = int.Parse(BillState);
                    img1.ImageUrl = "~/Images/bill_ev.gif";
                    Label lblEventType = new Label();
                    lblEventType.Font.Bold = true;
                    switch (et)
                    {
                        case 1: //'Сессия закрыта';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo1;
                            img1.ImageUrl = "~/Images/b_stop.gif";
                            lblEventType.ForeColor = System.Drawing.Color.Red;
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo1;
                            break;
                        case 2: //'Сессия запущена';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo2;
                            img1.ImageUrl = "~/Images/b_play.gif";
                            lblEventType.ForeColor = System.Drawing.Color.Green;
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo2;
                            break;
                        case 3: //'Сессия сохранена';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo3;
                            // A bill state other than 0, 1 or 2 keeps the generic image and an
                            // empty label, with only the tooltip set.
                            switch (bs)
                            {
                                case 0:
                                    img1.ImageUrl = "~/Images/b_stop.gif";
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.Rep_BillStateInfo0;
                                    break;
                                case 1:
                                    img1.ImageUrl = "~/Images/b_pause.gif";
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.Rep_BillStateInfo1;
                                    break;
                                case 2:
                                    img1.ImageUrl = "~/Images/b_play.gif";
                                    lblEventType.ForeColor = System.Drawing.Color.Green;
                                    lblEventType.Text = Resources.lorvonor.Rep_BillStateInfo2;
                                    break;
                            }
                            break;
                        case 4: //'Тариф изменен';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo4;
                            img1.ImageUrl = "~/Images/b_tarif.gif";
                            lblEventType.ForeColor = System.Drawing.Color.Navy;
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo4;
                            break;
                        case 5: //'Пользователь заблокирован';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo5;
                            img1.ImageUrl = "~/Images/bill_ev.gif";
                            string BlockReason = (string)DataBinder.Eval(e.Row.DataItem, "UserLog_BlockReason");
                            // The block reason is parsed only for event code 5. Values outside 0
                            // to 10 leave the label text empty.
                            int br = int.Parse(BlockReason);
                            switch (br)
                            {
                                case 0: //'Пользователь не заблокирован';
                                    lblEventType.ForeColor = System.Drawing.Color.Green;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo0;
                                    break;
                                case 1: //'Превышен лимит остатка на карте';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo1;
                                    break;
                                case 2: //'Закончился лимит бесплатного трафика (френдлимит)';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo2;
                                    break;
                                case 3: //'Превышен кредитный лимит';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo3;
                                    break;
                                case 4: //'В данный момент время недоступно в соответствии
                                    //    с выбранным тарифным планом';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo4;
                                    break;
                                case 5: //'Запрещены подключения с данного IP';
                                    lblEventType.ForeColor = System.Drawing.Color.Gray;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo5;
                                    break;
                                case 6: //'На счету отрицательный баланс';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo6;
                                    break;
                                case 7: //'Закончился лимит оплаченного времени';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo7;
                                    break;
                                case 8: //'Закончился лимит оплаченного трафика';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo8;
                                    break;
                                case 9: //'Заблокирован принудительно сервером';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo9;
                                    break;
                                case 10: //'Заблокирован принудительно из UMC';
                                    lblEventType.ForeColor = System.Drawing.Color.Red;
                                    lblEventType.Text = Resources.lorvonor.UserDefault_BlockReasonInfo10;
                                    break;
                            }
                            break;
                        case 6: //'Получена оплата';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo6;
                            img1.ImageUrl = "~/Images/b_cash.gif";
                            string UserNewCash = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_NewCash"));
                            // Zero and negative payments are shown in red, and only positive ones
                            // in green. double.Parse uses the current culture.
                            double nc = double.Parse(UserNewCash);
                            if (nc > 0)
                            {
                                lblEventType.ForeColor = System.Drawing.Color.Green;
                            }
                            else
                            {
                                lblEventType.ForeColor = System.Drawing.Color.Red;
                            }
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo6;
                            // Only the All report adds the amount and currency to the label. Pay
                            // shows the amount in the cash column instead.
                            if (hfRepType.Value == "All")
                            {
                                lblEventType.Text = lblEventType.Text + ": " + nc.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                            }
                            break;
                        case 7: //'Снят штраф';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo7;
                            img1.ImageUrl = "~/Images/b_credit.gif";
                            lblEventType.ForeColor = System.Drawing.Color.Red;
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo7;
                            break;
                        case 8: //'Выполнена проводка за время сессии';
                            img1.ToolTip = Resources.lorvonor.Rep_EventTypeInfo8;
                            img1.ImageUrl = "~/Images/b_clock.gif";
                            lblEventType.ForeColor = System.Drawing.Color.Navy;
                            lblEventType.Text = Resources.lorvonor.Rep_EventTypeInfo8;
                            try
                            {
                                // Each bound date sits in its own try block, so if one field is
                                // missing, the other is still appended.
                                string UserDate1 = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Date1"));
                                lblEventType.Text = lblEventType.Text + "<font size='-2' color='navy'><br/>От - " + UserDate1 + "</font>";
                            }
                            catch { }
                            try
                            {
                                string UserDate2 = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Date2"));
                                lblEventType.Text = lblEventType.Text + "<font size='-2' color='navy'><br/>До - " + UserDate2 + "</font>";
                            }
                            catch { }
                            break;
                    }
                    // The event image goes into the first column whatever the code. ShowRep hides
                    // that column in the Pay report.
                    e.Row.Cells[0].Controls.Add(img1);

                    //2.2.Колонка с картинкой
                    Image img2 = new Image();
                    // Uses the same "0" rule as the Work branch, but here only the image is shown.
                    string UserState = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Active"));
                    if (UserState == "0")
                    {
                        img2.ImageUrl = "~/Images/user_inactive.gif";
                    }
                    else
                    {
                        img2.ImageUrl = "~/Images/user_active.gif";
                    }
                    e.Row.Cells[1].Controls.Add(img2);

                    //2.3.Колонка со временем события
                    Label lblTime = new Label();
                    // The full time text is shown here, unlike the Work branch, which cuts it from
                    // index 9.
                    lblTime.Text = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Time"));
                    e.Row.Cells[2].Controls.Add(lblTime);

                    //2.4.Колонка с названием события
                    e.Row.Cells[3].Controls.Add(lblEventType);

                    // The tariff details block is added under the event label for rows with Id "0"
                    // and for event codes 2 and 4.
                    string id = (string)(DataBinder.Eval(e.Row.DataItem, "Id"));
                    if ((id == "0") || (et == 2) || (et == 4))
                    {
                        Label lblInfo = new Label();
                        lblInfo.ForeColor = System.Drawing.Color.Navy;
                        lblInfo.Text = Resources.lorvonor.UserDefault_TarifBillType + " - ";
                        string sBillType = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_BillType"));
                        // A bill type other than "0" to "3" leaves only the localized prefix
                        // before the price lines.
                        switch (sBillType)
                        {
                            case "0":
                                lblInfo.Text = lblInfo.Text + Resources.lorvonor.UserDefault_TarifBillTypeInfo0;
                                break;
                            case "1":
                                lblInfo.Text = lblInfo.Text + Resources.lorvonor.UserDefault_TarifBillTypeInfo1;
                                break;
                            case "2":
                                lblInfo.Text = lblInfo.Text + Resources.lorvonor.UserDefault_TarifBillTypeInfo2;
                                break;
                            case "3":
                                lblInfo.Text = lblInfo.Text + Resources.lorvonor.UserDefault_TarifBillTypeInfo3;
                                break;
                        }
                        lblInfo.Text = lblInfo.Text + "<br/>" + Resources.lorvonor.Rep_TarPerTraff + " - ";
                        string sPrice = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Price"));
                        // Price and time price are parsed with the current culture and formatted
                        // with the localized currency pattern. Text that does not parse throws.
                        double price = double.Parse(sPrice);
                        lblInfo.Text = lblInfo.Text + price.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                        lblInfo.Text = lblInfo.Text + "<br/>" + Resources.lorvonor.UserDefault_TarExTitle + " - ";
                        string sTrafExclude = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_TrafExclude"));
                        lblInfo.Text = lblInfo.Text + sTrafExclude + " " + Resources.lorvonor.Tarif_Mb;
                        lblInfo.Text = lblInfo.Text + "<br/>" + Resources.lorvonor.UserDefault_PriceTimeTitle + " - ";
                        string sPriceTimeInfo = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_PriceTime"));
                        double pricetime = double.Parse(sPriceTimeInfo);
                        lblInfo.Text = lblInfo.Text + pricetime.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;

                        // The accumulated details are wrapped in a smaller font so they sit below
                        // the event name.
                        lblInfo.Text = "<font size='-2'><br/>" + lblInfo.Text + "<font>";
                        e.Row.Cells[3].Controls.Add(lblInfo);
                    }

                    // A zero or negative balance is red, and only a positive one is green. The
                    // balance is parsed and shown for every visible row.
                    Label lblBallN = new Label();
                    string sBallN = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_BillBall"));
                    double dBallN = double.Parse(sBallN);
                    if (dBallN > 0)
                    {
                        lblBallN.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        lblBallN.ForeColor = System.Drawing.Color.Red;
                    }
                    lblBallN.Text = dBallN.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                    e.Row.Cells[4].Controls.Add(lblBallN);

                    Label lblCash = new Label();
                    string sCash = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Cash"));
                    double dCash = double.Parse(sCash);
                    lblCash.Text = dCash.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                    // Cash is highlighted only for event codes 2 and 6. Every other event shows it
                    // in gray.
                    if ((et == 2) || (et == 6))
                    {
                        lblCash.ForeColor = System.Drawing.Color.Green;
                        if (hfRepType.Value == "Pay")
                        {
                            if (et == 6)
                            {
                                //задссь показываем только разницу в балансе
                                string sNewCash = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_NewCash"));
                                double dNewCash = double.Parse(sNewCash);
                                lblCash.Text = dNewCash.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                                if (dNewCash < 0) lblCash.ForeColor = System.Drawing.Color.Red;
                            }
                            // This check runs after the NewCash check. A negative UserLog_Cash
                            // therefore makes the cell red even when the NewCash value shown is
                            // positive.
                            if (dCash < 0) lblCash.ForeColor = System.Drawing.Color.Red;
                        }
                        lblCash.Text = "<font size='-1'>" + lblCash.Text + "<font>";
                    }
                    else
                    {
                        // Rows that are not events 2 or 6 show cash in gray and without the
                        // smaller font.
                        lblCash.ForeColor = System.Drawing.Color.Gray;
                    }
                    e.Row.Cells[5].Controls.Add(lblCash);

                    Label lblPriceTraff = new Label();
                    // The UserLog_Price field is parsed again here for the traffic-cost column.
                    // The tariff block above reads the same field only for some rows.
                    string sPriceTraff = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_Price"));
                    double dPriceTraff = double.Parse(sPriceTraff);
                    lblPriceTraff.Text = dPriceTraff.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                    e.Row.Cells[7].Controls.Add(lblPriceTraff);

                    Label lblPriceTime = new Label();
                    string sPriceTime = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_PriceTime"));
                    double dPriceTime = double.Parse(sPriceTime);
                    // The time-cost cell is filled only for positive amounts, so zero or negative
                    // values leave it empty.
                    if (dPriceTime > 0)
                    {
                        lblPriceTime.Text = dPriceTime.ToString(Resources.lorvonor.CurFormatString) + " " + UserCurr;
                        e.Row.Cells[8].Controls.Add(lblPriceTime);
                    }

                    Label lblComment = new Label();
                    string sComment = (string)(DataBinder.Eval(e.Row.DataItem, "UserLog_AdminNote"));
                    // An empty note leaves the comment cell empty, as does any note not starting
                    // with the marker. The marker character itself is cut off before display.
                    if (sComment.StartsWith("!"))
                    {
                        //отображаем комментарий только если администратор явно разрешил
                        //( в начале поля записана команда "!" )
                        lblComment.Text = sComment.Substring(1);
                        e.Row.Cells[9].Controls.Add(lblComment);
                    }
                }
            }
        }

        /// <summary>
        /// Configures the grid for the report in hfRepType, then reads and binds the log. The
        /// caption's colspan matches the number of columns left visible: 10, 5 or 4.
        /// </summary>
        private void ShowRep()
        {

            // The All report turns on paging and shows every column.
            if (hfRepType.Value == "All")
            {
                gvRepBilling.AllowPaging = true;
                int[] allColumns = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                foreach (int i in allColumns)
                {
                    gvRepBilling.Columns[i].Visible = true;
                }

                gvRepBilling.Caption = Resources.lorvonor.Form_btnAllTitle + " " + txbFDateStart.Text + " - " + txbFDateEnd.Text;
                // The caption text is wrapped in a table row spanning all ten columns.
                gvRepBilling.Caption = "<tr><td colspan='10' class='lgtitle'>" + gvRepBilling.Caption + "</td></tr>";
            }
            else if (hfRepType.Value == "Pay")
            {
                // The Pay report turns paging off and keeps only the time, event, balance, cash
                // and comment columns.
                gvRepBilling.AllowPaging = false;
                int[] hiddenColumns = { 0, 1, 6, 7, 8 };
                foreach (int i in hiddenColumns)
                {
                    gvRepBilling.Columns[i].Visible = false;
                }
                // Every column is set explicitly each time, because column visibility persists
                // across postbacks and the previous report may have hidden different ones.
                int[] shownColumns = { 2, 3, 4, 5, 9 };
                foreach (int i in shownColumns)
                {
                    gvRepBilling.Columns[i].Visible = true;
                }

                gvRepBilling.Caption = Resources.lorvonor.Form_btnPayTitle + " " + txbFDateStart.Text + " - " + txbFDateEnd.Text;
                gvRepBilling.Caption = "<tr><td colspan='5' class='lgtitle'>" + gvRepBilling.Caption + "</td></tr>";
            }
            else if (hfRepType.Value == "Work")
            {
                gvRepBilling.AllowPaging = true;
                // The Work report shows only the date, state image, time and event columns, with
                // paging on.
                int[] hiddenColumns = { 4, 5, 6, 7, 8, 9 };
                foreach (int i in hiddenColumns)
                {
                    gvRepBilling.Columns[i].Visible = false;
                }
                int[] shownColumns = { 0, 1, 2, 3 };
                foreach (int i in shownColumns)
                {
                    gvRepBilling.Columns[i].Visible = true;
                }

                gvRepBilling.Caption = Resources.lorvonor.Form_btnWorkTitle + " " + txbFDateStart.Text + " - " + txbFDateEnd.Text;
                gvRepBilling.Caption = "<tr><td colspan='4' class='lgtitle'>" + gvRepBilling.Caption + "</td></tr>";
            }

            // Both dates are parsed in the current culture and passed as OLE Automation dates.
            // DateTime.Parse throws on text it cannot read, but the callers run ShowRep only on
            // first load, with default dates, or after the page validates.
            string XmlData = (string)(Serv.APIReadLogXML2(APILogType.ltBilling,
                DateTime.Parse(txbFDateStart.Text).ToOADate(),
                DateTime.Parse(txbFDateEnd.Text).ToOADate(), UserID, 1));
   
            // Only Work goes through WorkXmlBuild. The other reports pass the log text on with its
            // first 38 characters dropped.
            if (hfRepType.Value == "Work")
            {
                dsRepBilling.Data = WorkXmlBuild(XmlData);
            }
            else
            {
                dsRepBilling.Data = XmlData.Substring(38);
            }
            // The data source is bound before the grid, so the grid reads the new data and raises
            // gvRepBilling_RowDataBound for each row.
            dsRepBilling.DataBind();
            gvRepBilling.DataBind();
        }

        /// <summary>
        /// Condenses the log for the Work report. It keeps the first Row and each later Row whose
        /// UserLog_Active differs from the row just before it in the log, and adds a Date element
        /// from the first eight characters of UserLog_Time. A missing UserLog_Active or
        /// UserLog_Time element, or a time shorter than eight characters, makes it throw.
        /// </summary>
        static private string WorkXmlBuild(string BillXmlData)
        {
            XmlDocument xmlBillDoc = new XmlDocument();
            // With no resolver, loading the text does not fetch external resources that it refers
            // to.
            xmlBillDoc.XmlResolver = null;
            xmlBillDoc.LoadXml(BillXmlData);

            // Collects every Row element at any depth, in document order. The loop below depends
            // on that order to compare each row with its predecessor.
            XmlNodeList xmlBillNodeList = xmlBillDoc.GetElementsByTagName("Row");

            // With no rows, the log is returned with the same 38-character trim the other reports
            // use.
            if (xmlBillNodeList.Count < 1) { return BillXmlData.Substring(38); }

            XmlDocument xmlNewDoc = new XmlDocument();
            //Root
            xmlNewDoc.LoadXml("<Root/>");

            //Первая строка - без вариантов
            XmlNode xmlNode = xmlNewDoc.ImportNode(xmlBillNodeList.Item(0), true);
            // The first row is always kept and always gets a Date, so the Work report opens with a
            // date.
            XmlElement tmpElement = xmlNewDoc.CreateElement("Date");
            tmpElement.InnerText = xmlBillNodeList.Item(0).SelectSingleNode("UserLog_Time").InnerText.Substring(0, 8);
            xmlNode.AppendChild(tmpElement);
            xmlNewDoc.DocumentElement.AppendChild(xmlNode);
            
            //3.2.Остальные строки
            for (int i = 1; i < xmlBillNodeList.Count; i++)
            {
                // For example, with flags 1, 1, 0 and day prefixes A, A, B, the rows at positions
                // 0 and 2 are kept, and the second row is skipped because its flag matches the
                // first.
                if (xmlBillNodeList.Item(i).SelectSingleNode("UserLog_Active").InnerText != xmlBillNodeList.Item(i - 1).SelectSingleNode("UserLog_Active").InnerText)
                {
                    xmlNode = xmlNewDoc.ImportNode(xmlBillNodeList.Item(i), true);
                    // The day is compared with the previous log row, not with the last kept row. A
                    // kept row therefore gets a Date only when the day changes right at it.
                    if (xmlBillNodeList.Item(i).SelectSingleNode("UserLog_Time").InnerText.Substring(0, 8) != xmlBillNodeList.Item(i - 1).SelectSingleNode("UserLog_Time").InnerText.Substring(0, 8))
                    {
                        tmpElement = xmlNewDoc.CreateElement("Date");
                        tmpElement.InnerText = xmlBillNodeList.Item(i).SelectSingleNode("UserLog_Time").InnerText.Substring(0, 8);
                        xmlNode.AppendChild(tmpElement);
                    }
                    xmlNewDoc.DocumentElement.AppendChild(xmlNode);
                }
            }

            // The rebuilt document is returned whole, with no 38-character trim.
            return xmlNewDoc.InnerXml;
        }

        /// <summary>
        /// A button postback runs the form validators before this handler, so Page.IsValid is ready
        /// to read. Invalid dates hide the report panel instead of querying.
        /// </summary>
        protected void btnAllShow_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                hfRepType.Value = "All";
                pBillingRep.Visible = true;
                // Starts the newly chosen report on its first page.
                gvRepBilling.PageIndex = 0;
                ShowRep();
            }
            else
            {
                pBillingRep.Visible = false;
            }
        }

        protected void gvRepBilling_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Validation is run explicitly so that Page.IsValid can be read on a pager postback.
            // Invalid dates hide the panel instead of rebinding.
            Validate();
            if (Page.IsValid)
            {
                pBillingRep.Visible = true;
                ShowRep();
            }
            else
            {
                pBillingRep.Visible = false;
            }
        }

        protected void btnPayShow_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Switches to the Pay report and reruns it from the first page.
                hfRepType.Value = "Pay";
                pBillingRep.Visible = true;
                gvRepBilling.PageIndex = 0;
                ShowRep();
            }
            else
            {
                pBillingRep.Visible = false;
            }
        }

        protected void btnWorkShow_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Switches to the Work report and reruns it from the first page.
                hfRepType.Value = "Work";
                pBillingRep.Visible = true;
                gvRepBilling.PageIndex = 0;
                ShowRep();
            }
            else
            {
                pBillingRep.Visible = false;
            }
        }
	}
