namespace Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и прочего.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class lorvonor {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lorvonor() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.lorvonor", typeof(lorvonor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Admin_EmptyClientsData {
            get {
                return ResourceManager.GetString("Admin_EmptyClientsData", resourceCulture);
            }
        }
        
        public static string Admin_EmptyTarGroupData {
            get {
                return ResourceManager.GetString("Admin_EmptyTarGroupData", resourceCulture);
            }
        }
        
        public static string Admin_GrCash0 {
            get {
                return ResourceManager.GetString("Admin_GrCash0", resourceCulture);
            }
        }
        
        public static string Admin_GrCashePrice {
            get {
                return ResourceManager.GetString("Admin_GrCashePrice", resourceCulture);
            }
        }
        
        public static string Admin_GrNote {
            get {
                return ResourceManager.GetString("Admin_GrNote", resourceCulture);
            }
        }
        
        public static string Admin_GrSMTPPrice {
            get {
                return ResourceManager.GetString("Admin_GrSMTPPrice", resourceCulture);
            }
        }
        
        public static string Admin_NoData {
            get {
                return ResourceManager.GetString("Admin_NoData", resourceCulture);
            }
        }
        
        public static string Admin_OutOfGroup {
            get {
                return ResourceManager.GetString("Admin_OutOfGroup", resourceCulture);
            }
        }
        
        public static string Admin_TarGr {
            get {
                return ResourceManager.GetString("Admin_TarGr", resourceCulture);
            }
        }
        
        public static string Admin_TarifDef {
            get {
                return ResourceManager.GetString("Admin_TarifDef", resourceCulture);
            }
        }
        
        public static string Admin_TarifNoDef {
            get {
                return ResourceManager.GetString("Admin_TarifNoDef", resourceCulture);
            }
        }
        
        public static string Admin_UserCashSum {
            get {
                return ResourceManager.GetString("Admin_UserCashSum", resourceCulture);
            }
        }
        
        public static string Admin_UserLastIP {
            get {
                return ResourceManager.GetString("Admin_UserLastIP", resourceCulture);
            }
        }
        
        public static string Admin_UserLastLogonTime {
            get {
                return ResourceManager.GetString("Admin_UserLastLogonTime", resourceCulture);
            }
        }
        
        public static string Admin_UserLogin {
            get {
                return ResourceManager.GetString("Admin_UserLogin", resourceCulture);
            }
        }
        
        public static string Admin_UserStatus {
            get {
                return ResourceManager.GetString("Admin_UserStatus", resourceCulture);
            }
        }
        
        public static string Admin_UserTariffication {
            get {
                return ResourceManager.GetString("Admin_UserTariffication", resourceCulture);
            }
        }
        
        public static string AdminAddCash_CharRem {
            get {
                return ResourceManager.GetString("AdminAddCash_CharRem", resourceCulture);
            }
        }
        
        public static string AdminAddCash_ClientTitle {
            get {
                return ResourceManager.GetString("AdminAddCash_ClientTitle", resourceCulture);
            }
        }
        
        public static string AdminAddCash_DisplayNameTitle {
            get {
                return ResourceManager.GetString("AdminAddCash_DisplayNameTitle", resourceCulture);
            }
        }
        
        public static string AdminAddCash_InfoBtnText {
            get {
                return ResourceManager.GetString("AdminAddCash_InfoBtnText", resourceCulture);
            }
        }
        
        public static string AdminAddCash_InfoComText {
            get {
                return ResourceManager.GetString("AdminAddCash_InfoComText", resourceCulture);
            }
        }
        
        public static string AdminAddCash_PageComment {
            get {
                return ResourceManager.GetString("AdminAddCash_PageComment", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminLevel_Admin {
            get {
                return ResourceManager.GetString("AdminDefault_AdminLevel_Admin", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminLevel_Cashier {
            get {
                return ResourceManager.GetString("AdminDefault_AdminLevel_Cashier", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminLevel_Manager {
            get {
                return ResourceManager.GetString("AdminDefault_AdminLevel_Manager", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminLevelTitle {
            get {
                return ResourceManager.GetString("AdminDefault_AdminLevelTitle", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminNameTitle {
            get {
                return ResourceManager.GetString("AdminDefault_AdminNameTitle", resourceCulture);
            }
        }
        
        public static string AdminDefault_AdminRoleTitle {
            get {
                return ResourceManager.GetString("AdminDefault_AdminRoleTitle", resourceCulture);
            }
        }
        
        public static string AdminDefault_Title {
            get {
                return ResourceManager.GetString("AdminDefault_Title", resourceCulture);
            }
        }
        
        public static string CopyRight {
            get {
                return ResourceManager.GetString("CopyRight", resourceCulture);
            }
        }
        
        public static string CurFormatString {
            get {
                return ResourceManager.GetString("CurFormatString", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Form_AbonChooseTitle {
            get {
                return ResourceManager.GetString("Form_AbonChooseTitle", resourceCulture);
            }
        }
        
        public static string Form_AccountTitle {
            get {
                return ResourceManager.GetString("Form_AccountTitle", resourceCulture);
            }
        }
        
        public static string Form_AddCashAddedInfo {
            get {
                return ResourceManager.GetString("Form_AddCashAddedInfo", resourceCulture);
            }
        }
        
        public static string Form_AddCashError {
            get {
                return ResourceManager.GetString("Form_AddCashError", resourceCulture);
            }
        }
        
        public static string Form_AddCashUserStateError {
            get {
                return ResourceManager.GetString("Form_AddCashUserStateError", resourceCulture);
            }
        }
        
        public static string Form_AllText {
            get {
                return ResourceManager.GetString("Form_AllText", resourceCulture);
            }
        }
        
        public static string Form_BillingFormTitle {
            get {
                return ResourceManager.GetString("Form_BillingFormTitle", resourceCulture);
            }
        }
        
        public static string Form_btnAddCashTitle {
            get {
                return ResourceManager.GetString("Form_btnAddCashTitle", resourceCulture);
            }
        }
        
        public static string Form_btnAllTitle {
            get {
                return ResourceManager.GetString("Form_btnAllTitle", resourceCulture);
            }
        }
        
        public static string Form_btnChUserTitle {
            get {
                return ResourceManager.GetString("Form_btnChUserTitle", resourceCulture);
            }
        }
        
        public static string Form_btnCircleText {
            get {
                return ResourceManager.GetString("Form_btnCircleText", resourceCulture);
            }
        }
        
        public static string Form_btnDateNowTitle {
            get {
                return ResourceManager.GetString("Form_btnDateNowTitle", resourceCulture);
            }
        }
        
        public static string Form_btnDateYestTitle {
            get {
                return ResourceManager.GetString("Form_btnDateYestTitle", resourceCulture);
            }
        }
        
        public static string Form_btnGistoText {
            get {
                return ResourceManager.GetString("Form_btnGistoText", resourceCulture);
            }
        }
        
        public static string Form_btnLastMonthTitle {
            get {
                return ResourceManager.GetString("Form_btnLastMonthTitle", resourceCulture);
            }
        }
        
        public static string Form_btnPayTitle {
            get {
                return ResourceManager.GetString("Form_btnPayTitle", resourceCulture);
            }
        }
        
        public static string Form_btnRefreshText {
            get {
                return ResourceManager.GetString("Form_btnRefreshText", resourceCulture);
            }
        }
        
        public static string Form_btnSelectTitle {
            get {
                return ResourceManager.GetString("Form_btnSelectTitle", resourceCulture);
            }
        }
        
        public static string Form_btnShowTitle {
            get {
                return ResourceManager.GetString("Form_btnShowTitle", resourceCulture);
            }
        }
        
        public static string Form_btnTableText {
            get {
                return ResourceManager.GetString("Form_btnTableText", resourceCulture);
            }
        }
        
        public static string Form_btnThisMonthTitle {
            get {
                return ResourceManager.GetString("Form_btnThisMonthTitle", resourceCulture);
            }
        }
        
        public static string Form_btnWorkTitle {
            get {
                return ResourceManager.GetString("Form_btnWorkTitle", resourceCulture);
            }
        }
        
        public static string Form_ByteText {
            get {
                return ResourceManager.GetString("Form_ByteText", resourceCulture);
            }
        }
        
        public static string Form_ChAbonError {
            get {
                return ResourceManager.GetString("Form_ChAbonError", resourceCulture);
            }
        }
        
        public static string Form_ChAbonTitle {
            get {
                return ResourceManager.GetString("Form_ChAbonTitle", resourceCulture);
            }
        }
        
        public static string Form_CtrlAccount {
            get {
                return ResourceManager.GetString("Form_CtrlAccount", resourceCulture);
            }
        }
        
        public static string Form_DataAmountTitle {
            get {
                return ResourceManager.GetString("Form_DataAmountTitle", resourceCulture);
            }
        }
        
        public static string Form_DataAmountToolTip {
            get {
                return ResourceManager.GetString("Form_DataAmountToolTip", resourceCulture);
            }
        }
        
        public static string Form_DateError {
            get {
                return ResourceManager.GetString("Form_DateError", resourceCulture);
            }
        }
        
        public static string Form_ErrorDataAmount {
            get {
                return ResourceManager.GetString("Form_ErrorDataAmount", resourceCulture);
            }
        }
        
        public static string Form_ErrorNoUsers {
            get {
                return ResourceManager.GetString("Form_ErrorNoUsers", resourceCulture);
            }
        }
        
        public static string Form_FromDate {
            get {
                return ResourceManager.GetString("Form_FromDate", resourceCulture);
            }
        }
        
        public static string Form_FromDateShort {
            get {
                return ResourceManager.GetString("Form_FromDateShort", resourceCulture);
            }
        }
        
        public static string Form_FromText {
            get {
                return ResourceManager.GetString("Form_FromText", resourceCulture);
            }
        }
        
        public static string Form_GrafNetStatTitle {
            get {
                return ResourceManager.GetString("Form_GrafNetStatTitle", resourceCulture);
            }
        }
        
        public static string Form_Group {
            get {
                return ResourceManager.GetString("Form_Group", resourceCulture);
            }
        }
        
        public static string Form_GroupIntDays {
            get {
                return ResourceManager.GetString("Form_GroupIntDays", resourceCulture);
            }
        }
        
        public static string Form_GroupIntHours {
            get {
                return ResourceManager.GetString("Form_GroupIntHours", resourceCulture);
            }
        }
        
        public static string Form_GroupTitle {
            get {
                return ResourceManager.GetString("Form_GroupTitle", resourceCulture);
            }
        }
        
        public static string Form_InfAccount {
            get {
                return ResourceManager.GetString("Form_InfAccount", resourceCulture);
            }
        }
        
        public static string Form_IngoingText {
            get {
                return ResourceManager.GetString("Form_IngoingText", resourceCulture);
            }
        }
        
        public static string Form_KbText {
            get {
                return ResourceManager.GetString("Form_KbText", resourceCulture);
            }
        }
        
        public static string Form_MaxValText {
            get {
                return ResourceManager.GetString("Form_MaxValText", resourceCulture);
            }
        }
        
        public static string Form_MbText {
            get {
                return ResourceManager.GetString("Form_MbText", resourceCulture);
            }
        }
        
        public static string Form_NoteTitle {
            get {
                return ResourceManager.GetString("Form_NoteTitle", resourceCulture);
            }
        }
        
        public static string Form_OutgoingText {
            get {
                return ResourceManager.GetString("Form_OutgoingText", resourceCulture);
            }
        }
        
        public static string Form_PagesText {
            get {
                return ResourceManager.GetString("Form_PagesText", resourceCulture);
            }
        }
        
        public static string Form_PageText {
            get {
                return ResourceManager.GetString("Form_PageText", resourceCulture);
            }
        }
        
        public static string Form_ParamTitle {
            get {
                return ResourceManager.GetString("Form_ParamTitle", resourceCulture);
            }
        }
        
        public static string Form_PolViolation {
            get {
                return ResourceManager.GetString("Form_PolViolation", resourceCulture);
            }
        }
        
        public static string Form_PopupBlockedMes {
            get {
                return ResourceManager.GetString("Form_PopupBlockedMes", resourceCulture);
            }
        }
        
        public static string Form_ProxyFormTitle {
            get {
                return ResourceManager.GetString("Form_ProxyFormTitle", resourceCulture);
            }
        }
        
        public static string Form_RepTypeTitle {
            get {
                return ResourceManager.GetString("Form_RepTypeTitle", resourceCulture);
            }
        }
        
        public static string Form_SortTitle {
            get {
                return ResourceManager.GetString("Form_SortTitle", resourceCulture);
            }
        }
        
        public static string Form_SumInOutText {
            get {
                return ResourceManager.GetString("Form_SumInOutText", resourceCulture);
            }
        }
        
        public static string Form_ToDate {
            get {
                return ResourceManager.GetString("Form_ToDate", resourceCulture);
            }
        }
        
        public static string Form_ToDateShort {
            get {
                return ResourceManager.GetString("Form_ToDateShort", resourceCulture);
            }
        }
        
        public static string Form_ToDateToolTip {
            get {
                return ResourceManager.GetString("Form_ToDateToolTip", resourceCulture);
            }
        }
        
        public static string Form_TrafficFormTitle {
            get {
                return ResourceManager.GetString("Form_TrafficFormTitle", resourceCulture);
            }
        }
        
        public static string Form_UserTitle {
            get {
                return ResourceManager.GetString("Form_UserTitle", resourceCulture);
            }
        }
        
        public static string kbit_sec {
            get {
                return ResourceManager.GetString("kbit_sec", resourceCulture);
            }
        }
        
        public static string Master_TimeLabel {
            get {
                return ResourceManager.GetString("Master_TimeLabel", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminAddCash {
            get {
                return ResourceManager.GetString("MasterMenu_AdminAddCash", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminBilling {
            get {
                return ResourceManager.GetString("MasterMenu_AdminBilling", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminCurrStat {
            get {
                return ResourceManager.GetString("MasterMenu_AdminCurrStat", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminDefault {
            get {
                return ResourceManager.GetString("MasterMenu_AdminDefault", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminDescr {
            get {
                return ResourceManager.GetString("MasterMenu_AdminDescr", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminNetStat {
            get {
                return ResourceManager.GetString("MasterMenu_AdminNetStat", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminProxy {
            get {
                return ResourceManager.GetString("MasterMenu_AdminProxy", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminTraffic {
            get {
                return ResourceManager.GetString("MasterMenu_AdminTraffic", resourceCulture);
            }
        }
        
        public static string MasterMenu_AdminUsers {
            get {
                return ResourceManager.GetString("MasterMenu_AdminUsers", resourceCulture);
            }
        }
        
        public static string MasterMenu_Error {
            get {
                return ResourceManager.GetString("MasterMenu_Error", resourceCulture);
            }
        }
        
        public static string MasterMenu_Exit {
            get {
                return ResourceManager.GetString("MasterMenu_Exit", resourceCulture);
            }
        }
        
        public static string MasterMenu_LoadAgent {
            get {
                return ResourceManager.GetString("MasterMenu_LoadAgent", resourceCulture);
            }
        }
        
        public static string MasterMenu_Root {
            get {
                return ResourceManager.GetString("MasterMenu_Root", resourceCulture);
            }
        }
        
        public static string MasterMenu_RunWebAgent {
            get {
                return ResourceManager.GetString("MasterMenu_RunWebAgent", resourceCulture);
            }
        }
        
        public static string MasterMenu_UserBilling {
            get {
                return ResourceManager.GetString("MasterMenu_UserBilling", resourceCulture);
            }
        }
        
        public static string MasterMenu_UserCurrStat {
            get {
                return ResourceManager.GetString("MasterMenu_UserCurrStat", resourceCulture);
            }
        }
        
        public static string MasterMenu_UserDefault {
            get {
                return ResourceManager.GetString("MasterMenu_UserDefault", resourceCulture);
            }
        }
        
        public static string MasterMenu_UserProxy {
            get {
                return ResourceManager.GetString("MasterMenu_UserProxy", resourceCulture);
            }
        }
        
        public static string MasterMenu_UserTraffic {
            get {
                return ResourceManager.GetString("MasterMenu_UserTraffic", resourceCulture);
            }
        }
        
        public static string MbFormatString {
            get {
                return ResourceManager.GetString("MbFormatString", resourceCulture);
            }
        }
        
        public static string NoInfo_NeedAuth {
            get {
                return ResourceManager.GetString("NoInfo_NeedAuth", resourceCulture);
            }
        }
        
        public static string NoInfo_NoData {
            get {
                return ResourceManager.GetString("NoInfo_NoData", resourceCulture);
            }
        }
        
        public static string NoInfo_NotTIAdmin1 {
            get {
                return ResourceManager.GetString("NoInfo_NotTIAdmin1", resourceCulture);
            }
        }
        
        public static string NoInfo_NotTIAdmin2 {
            get {
                return ResourceManager.GetString("NoInfo_NotTIAdmin2", resourceCulture);
            }
        }
        
        public static string NoInfo_NotTIUser1 {
            get {
                return ResourceManager.GetString("NoInfo_NotTIUser1", resourceCulture);
            }
        }
        
        public static string NoInfo_NotTIUser2 {
            get {
                return ResourceManager.GetString("NoInfo_NotTIUser2", resourceCulture);
            }
        }
        
        public static string Rep_ActiveText {
            get {
                return ResourceManager.GetString("Rep_ActiveText", resourceCulture);
            }
        }
        
        public static string Rep_Balance {
            get {
                return ResourceManager.GetString("Rep_Balance", resourceCulture);
            }
        }
        
        public static string Rep_BillStateInfo0 {
            get {
                return ResourceManager.GetString("Rep_BillStateInfo0", resourceCulture);
            }
        }
        
        public static string Rep_BillStateInfo1 {
            get {
                return ResourceManager.GetString("Rep_BillStateInfo1", resourceCulture);
            }
        }
        
        public static string Rep_BillStateInfo2 {
            get {
                return ResourceManager.GetString("Rep_BillStateInfo2", resourceCulture);
            }
        }
        
        public static string Rep_btnClearText {
            get {
                return ResourceManager.GetString("Rep_btnClearText", resourceCulture);
            }
        }
        
        public static string Rep_BtnClockToolTip {
            get {
                return ResourceManager.GetString("Rep_BtnClockToolTip", resourceCulture);
            }
        }
        
        public static string Rep_BtnNetStatToolTip {
            get {
                return ResourceManager.GetString("Rep_BtnNetStatToolTip", resourceCulture);
            }
        }
        
        public static string Rep_BtnProxyToolTip {
            get {
                return ResourceManager.GetString("Rep_BtnProxyToolTip", resourceCulture);
            }
        }
        
        public static string Rep_CacheReadTitle {
            get {
                return ResourceManager.GetString("Rep_CacheReadTitle", resourceCulture);
            }
        }
        
        public static string Rep_Comment {
            get {
                return ResourceManager.GetString("Rep_Comment", resourceCulture);
            }
        }
        
        public static string Rep_CostAttr {
            get {
                return ResourceManager.GetString("Rep_CostAttr", resourceCulture);
            }
        }
        
        public static string Rep_DateTitle {
            get {
                return ResourceManager.GetString("Rep_DateTitle", resourceCulture);
            }
        }
        
        public static string Rep_EmptyData {
            get {
                return ResourceManager.GetString("Rep_EmptyData", resourceCulture);
            }
        }
        
        public static string Rep_Event {
            get {
                return ResourceManager.GetString("Rep_Event", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo1 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo1", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo2 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo2", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo3 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo3", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo4 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo4", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo5 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo5", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo6 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo6", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo7 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo7", resourceCulture);
            }
        }
        
        public static string Rep_EventTypeInfo8 {
            get {
                return ResourceManager.GetString("Rep_EventTypeInfo8", resourceCulture);
            }
        }
        
        public static string Rep_Host {
            get {
                return ResourceManager.GetString("Rep_Host", resourceCulture);
            }
        }
        
        public static string Rep_Host1 {
            get {
                return ResourceManager.GetString("Rep_Host1", resourceCulture);
            }
        }
        
        public static string Rep_hostToolTip {
            get {
                return ResourceManager.GetString("Rep_hostToolTip", resourceCulture);
            }
        }
        
        public static string Rep_InactiveText {
            get {
                return ResourceManager.GetString("Rep_InactiveText", resourceCulture);
            }
        }
        
        public static string Rep_NetStatTitle {
            get {
                return ResourceManager.GetString("Rep_NetStatTitle", resourceCulture);
            }
        }
        
        public static string Rep_ObjectText {
            get {
                return ResourceManager.GetString("Rep_ObjectText", resourceCulture);
            }
        }
        
        public static string Rep_Pay {
            get {
                return ResourceManager.GetString("Rep_Pay", resourceCulture);
            }
        }
        
        public static string Rep_Period {
            get {
                return ResourceManager.GetString("Rep_Period", resourceCulture);
            }
        }
        
        public static string Rep_Protocol {
            get {
                return ResourceManager.GetString("Rep_Protocol", resourceCulture);
            }
        }
        
        public static string Rep_ProxyMethodTitle {
            get {
                return ResourceManager.GetString("Rep_ProxyMethodTitle", resourceCulture);
            }
        }
        
        public static string Rep_ProxyRespStatTitle {
            get {
                return ResourceManager.GetString("Rep_ProxyRespStatTitle", resourceCulture);
            }
        }
        
        public static string Rep_RequestTitle {
            get {
                return ResourceManager.GetString("Rep_RequestTitle", resourceCulture);
            }
        }
        
        public static string Rep_RequestTitle1 {
            get {
                return ResourceManager.GetString("Rep_RequestTitle1", resourceCulture);
            }
        }
        
        public static string Rep_RxTitle {
            get {
                return ResourceManager.GetString("Rep_RxTitle", resourceCulture);
            }
        }
        
        public static string Rep_ScaleText {
            get {
                return ResourceManager.GetString("Rep_ScaleText", resourceCulture);
            }
        }
        
        public static string Rep_SMTPTitle {
            get {
                return ResourceManager.GetString("Rep_SMTPTitle", resourceCulture);
            }
        }
        
        public static string Rep_TarPerTraff {
            get {
                return ResourceManager.GetString("Rep_TarPerTraff", resourceCulture);
            }
        }
        
        public static string Rep_TimeCost {
            get {
                return ResourceManager.GetString("Rep_TimeCost", resourceCulture);
            }
        }
        
        public static string Rep_TimeTitle {
            get {
                return ResourceManager.GetString("Rep_TimeTitle", resourceCulture);
            }
        }
        
        public static string Rep_Total {
            get {
                return ResourceManager.GetString("Rep_Total", resourceCulture);
            }
        }
        
        public static string Rep_TrafCost {
            get {
                return ResourceManager.GetString("Rep_TrafCost", resourceCulture);
            }
        }
        
        public static string Rep_Trafic {
            get {
                return ResourceManager.GetString("Rep_Trafic", resourceCulture);
            }
        }
        
        public static string Rep_TrafRepTitle {
            get {
                return ResourceManager.GetString("Rep_TrafRepTitle", resourceCulture);
            }
        }
        
        public static string Rep_TxTitle {
            get {
                return ResourceManager.GetString("Rep_TxTitle", resourceCulture);
            }
        }
        
        public static string Tarif_Days {
            get {
                return ResourceManager.GetString("Tarif_Days", resourceCulture);
            }
        }
        
        public static string Tarif_Hours {
            get {
                return ResourceManager.GetString("Tarif_Hours", resourceCulture);
            }
        }
        
        public static string Tarif_InBytes {
            get {
                return ResourceManager.GetString("Tarif_InBytes", resourceCulture);
            }
        }
        
        public static string Tarif_Mb {
            get {
                return ResourceManager.GetString("Tarif_Mb", resourceCulture);
            }
        }
        
        public static string Tarif_No {
            get {
                return ResourceManager.GetString("Tarif_No", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo0 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo0", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo1 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo1", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo10 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo10", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo2 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo2", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo3 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo3", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo4 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo4", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo5 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo5", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo6 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo6", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo7 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo7", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo8 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo8", resourceCulture);
            }
        }
        
        public static string UserDefault_BlockReasonInfo9 {
            get {
                return ResourceManager.GetString("UserDefault_BlockReasonInfo9", resourceCulture);
            }
        }
        
        public static string UserDefault_PopupMesSend {
            get {
                return ResourceManager.GetString("UserDefault_PopupMesSend", resourceCulture);
            }
        }
        
        public static string UserDefault_PopupMesTitle {
            get {
                return ResourceManager.GetString("UserDefault_PopupMesTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_PopupMesWarn {
            get {
                return ResourceManager.GetString("UserDefault_PopupMesWarn", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeInfo0 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeInfo0", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeInfo1 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeInfo1", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTab1 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTab1", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTab1_0 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTab1_0", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTab1_1 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTab1_1", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTab2 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTab2", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTab3 {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTab3", resourceCulture);
            }
        }
        
        public static string UserDefault_PriceTimeTitle {
            get {
                return ResourceManager.GetString("UserDefault_PriceTimeTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_ServiseMskBit1 {
            get {
                return ResourceManager.GetString("UserDefault_ServiseMskBit1", resourceCulture);
            }
        }
        
        public static string UserDefault_ServiseMskBit2 {
            get {
                return ResourceManager.GetString("UserDefault_ServiseMskBit2", resourceCulture);
            }
        }
        
        public static string UserDefault_ServiseMskBit4 {
            get {
                return ResourceManager.GetString("UserDefault_ServiseMskBit4", resourceCulture);
            }
        }
        
        public static string UserDefault_ServiseMskBit8 {
            get {
                return ResourceManager.GetString("UserDefault_ServiseMskBit8", resourceCulture);
            }
        }
        
        public static string UserDefault_TarExTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarExTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBalanceTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarifBalanceTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBillType {
            get {
                return ResourceManager.GetString("UserDefault_TarifBillType", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBillTypeInfo0 {
            get {
                return ResourceManager.GetString("UserDefault_TarifBillTypeInfo0", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBillTypeInfo1 {
            get {
                return ResourceManager.GetString("UserDefault_TarifBillTypeInfo1", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBillTypeInfo2 {
            get {
                return ResourceManager.GetString("UserDefault_TarifBillTypeInfo2", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifBillTypeInfo3 {
            get {
                return ResourceManager.GetString("UserDefault_TarifBillTypeInfo3", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifCashTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarifCashTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifCreditTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarifCreditTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifGroupe {
            get {
                return ResourceManager.GetString("UserDefault_TarifGroupe", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarifTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifTotalTitle {
            get {
                return ResourceManager.GetString("UserDefault_TarifTotalTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifTotalTitleTab1 {
            get {
                return ResourceManager.GetString("UserDefault_TarifTotalTitleTab1", resourceCulture);
            }
        }
        
        public static string UserDefault_TarifTotalTitleTab2 {
            get {
                return ResourceManager.GetString("UserDefault_TarifTotalTitleTab2", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafCostTab1 {
            get {
                return ResourceManager.GetString("UserDefault_TrafCostTab1", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafCostTab2 {
            get {
                return ResourceManager.GetString("UserDefault_TrafCostTab2", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafCostTab3 {
            get {
                return ResourceManager.GetString("UserDefault_TrafCostTab3", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafCostTitle {
            get {
                return ResourceManager.GetString("UserDefault_TrafCostTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafIncTab1 {
            get {
                return ResourceManager.GetString("UserDefault_TrafIncTab1", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafIncTab2 {
            get {
                return ResourceManager.GetString("UserDefault_TrafIncTab2", resourceCulture);
            }
        }
        
        public static string UserDefault_TrafIncTab3 {
            get {
                return ResourceManager.GetString("UserDefault_TrafIncTab3", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessDateLimTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessDateLimTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessSrvTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessSrvTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessTypeInfo0 {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessTypeInfo0", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessTypeInfo1 {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessTypeInfo1", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessTypeInfo2 {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessTypeInfo2", resourceCulture);
            }
        }
        
        public static string UserDefault_UserAccessTypeTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserAccessTypeTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserIDEMailTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserIDEMailTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserIDLogonIPTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserIDLogonIPTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserIDMACTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserIDMACTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserIDStateTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserIDStateTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserIDTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserIDTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserInBandwidth {
            get {
                return ResourceManager.GetString("UserDefault_UserInBandwidth", resourceCulture);
            }
        }
        
        public static string UserDefault_UserNameTitle {
            get {
                return ResourceManager.GetString("UserDefault_UserNameTitle", resourceCulture);
            }
        }
        
        public static string UserDefault_UserOutBandwidth {
            get {
                return ResourceManager.GetString("UserDefault_UserOutBandwidth", resourceCulture);
            }
        }
        
        public static string UserDefault_UserStateInfo0 {
            get {
                return ResourceManager.GetString("UserDefault_UserStateInfo0", resourceCulture);
            }
        }
        
        public static string UserDefault_UserStateInfo1 {
            get {
                return ResourceManager.GetString("UserDefault_UserStateInfo1", resourceCulture);
            }
        }
        
        public static string UserDefault_UserStateInfo2 {
            get {
                return ResourceManager.GetString("UserDefault_UserStateInfo2", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceiveInCache {
            get {
                return ResourceManager.GetString("UserTraffic_InReceiveInCache", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceiveProxyTitle {
            get {
                return ResourceManager.GetString("UserTraffic_InReceiveProxyTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceiveProxyTotalTitle {
            get {
                return ResourceManager.GetString("UserTraffic_InReceiveProxyTotalTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceivePTab1 {
            get {
                return ResourceManager.GetString("UserTraffic_InReceivePTab1", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceivePTab2 {
            get {
                return ResourceManager.GetString("UserTraffic_InReceivePTab2", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceivePTab3 {
            get {
                return ResourceManager.GetString("UserTraffic_InReceivePTab3", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceiveSMTPTitle {
            get {
                return ResourceManager.GetString("UserTraffic_InReceiveSMTPTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_InReceiveTitle {
            get {
                return ResourceManager.GetString("UserTraffic_InReceiveTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_RxInMbTitle {
            get {
                return ResourceManager.GetString("UserTraffic_RxInMbTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_RxTotalTitle {
            get {
                return ResourceManager.GetString("UserTraffic_RxTotalTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_StartSessTitle {
            get {
                return ResourceManager.GetString("UserTraffic_StartSessTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TarifStartTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TarifStartTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TrafCostAddTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TrafCostAddTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TrafCostTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TrafCostTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TxInMbTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TxInMbTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TxTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TxTitle", resourceCulture);
            }
        }
        
        public static string UserTraffic_TxTotalTitle {
            get {
                return ResourceManager.GetString("UserTraffic_TxTotalTitle", resourceCulture);
            }
        }
    }
}
