// Stand-in for the Traffic Inspector server (see README). It loads the data file named by the
// TrafInspDataFile setting once, keeps its raw records in memory and answers the site's calls from
// them: filtering, grouping, sums, maxima and sorting are done here, on every call.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Xml;

namespace TrafInsp
{
    public class TIServer : ITrafInspAdmin
    {
        private const string XmlHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
        private const string StoredDate = "yyyy-MM-dd HH:mm:ss";
        private const string LogDate = "dd.MM.yy HH:mm:ss";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private static TIServer instance;
        private static readonly object instanceLock = new object();

        private readonly XmlDocument data = new XmlDocument();

        public static TIServer Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        string file = ConfigurationManager.AppSettings["TrafInspDataFile"];
                        instance = new TIServer(Path.Combine(HostingEnvironment.ApplicationPhysicalPath, file));
                    }
                    return instance;
                }
            }
        }

        private TIServer(string file)
        {
            data.Load(file);
        }

        public string ServerName { get { return data.DocumentElement.GetAttribute("ServerName"); } }

        /// <returns>The account with this login and password, or null</returns>
        public XmlElement FindAccount(string login, string password)
        {
            foreach (XmlElement account in data.SelectNodes("/TrafInsp/Accounts/Account"))
                if (account.GetAttribute("Login") == login && account.GetAttribute("Password") == password)
                    return account;
            return null;
        }

        #region Records

        /// <returns>The record at this path whose GUID is this one, in any case, or null</returns>
        private XmlElement Find(string path, string GUID)
        {
            foreach (XmlElement record in data.SelectNodes(path))
                if (string.Equals(record.GetAttribute("GUID"), GUID, StringComparison.OrdinalIgnoreCase))
                    return record;
            return null;
        }

        private XmlElement FindUser(string GUID) { return Find("/TrafInsp/Users/User", GUID); }

        private XmlElement FindGroup(string GUID) { return Find("/TrafInsp/Groups/Group", GUID); }

        /// <returns>The typed value of a stored value element, its type given by its attribute t</returns>
        private static object Typed(XmlElement v)
        {
            if (v == null) return null;
            string s = v.InnerText;
            switch (v.GetAttribute("t"))
            {
                case "int": return int.Parse(s, Inv);
                case "double": return double.Parse(s, Inv);
                case "bool": return bool.Parse(s);
                case "date": return DateTime.ParseExact(s, StoredDate, Inv);
                case "list": return v.SelectNodes("I").Cast<XmlNode>().Select(i => (object)i.InnerText).ToArray();
                case "null": return null;
                default: return s;
            }
        }

        private static object Attr(XmlElement owner, string name)
        {
            return Typed((XmlElement)owner.SelectSingleNode("V[@n='" + name + "']"));
        }

        private object UserAttr(XmlElement user, string name)
        {
            XmlElement group = FindGroup(user.GetAttribute("Group"));
            switch (name)
            {
                case "User_DisplayName": return user.GetAttribute("DisplayName");
                case "User_Group": return group != null ? group.GetAttribute("GUID") : "{00000000-0000-0000-0000-000000000000}";
                case "User_GroupName": return group != null ? group.GetAttribute("DisplayName") : "";
                default: return Attr(user, name);
            }
        }

        /// <returns>Where the user's tariff comes from, with the prefix of its value names</returns>
        private XmlElement TariffSource(XmlElement user, out string prefix)
        {
            if (user.GetAttribute("DefaultSettings") != "true")
            {
                prefix = "User_";
                return user;
            }
            XmlElement group = FindGroup(user.GetAttribute("Group"));
            if (group != null)
            {
                prefix = "Group_";
                return group;
            }
            prefix = "BillCommon_";
            return (XmlElement)data.SelectSingleNode("/TrafInsp/BillingRoot");
        }

        /// <returns>The user's rows of a log with their time in [from, to), oldest first</returns>
        private List<XmlElement> Rows(string log, string UserGUID, DateTime from, DateTime to)
        {
            XmlElement section = (XmlElement)data.SelectSingleNode("/TrafInsp/" + log);
            string timeField = section.GetAttribute("Time");
            IEnumerable<XmlElement> rows = section.SelectNodes("Row").Cast<XmlElement>()
                .Where(r => string.Equals(r.GetAttribute("User"), UserGUID, StringComparison.OrdinalIgnoreCase));
            if (timeField == "") return rows.ToList();
            return rows.Where(r => RowTime(r, timeField) >= from && RowTime(r, timeField) < to)
                .OrderBy(r => RowTime(r, timeField)).ToList();
        }

        /// <returns>The fields of a log that hold dates, as its section states them</returns>
        private string[] Dates(string log)
        {
            return ((XmlElement)data.SelectSingleNode("/TrafInsp/" + log)).GetAttribute("Dates").Split(' ');
        }

        private static DateTime RowTime(XmlElement row, string field)
        {
            return DateTime.ParseExact(row.GetAttribute(field), StoredDate, Inv);
        }

        private static double Number(XmlElement row, string field)
        {
            return double.Parse(row.GetAttribute(field), Inv);
        }

        /// <returns>A row of the answer: each field of the record a child element, dates as the log writes them</returns>
        private static XmlElement LogRow(XmlDocument doc, XmlElement record, string[] dates)
        {
            XmlElement row = doc.CreateElement("Row");
            foreach (XmlAttribute a in record.Attributes)
            {
                if (a.Name == "User") continue;
                XmlElement field = doc.CreateElement(a.Name);
                field.InnerText = dates.Contains(a.Name) ? RowTime(record, a.Name).ToString(LogDate, Inv) : a.Value;
                row.AppendChild(field);
            }
            return row;
        }

        private static string Max(IEnumerable<XmlElement> rows, string field)
        {
            return rows.Select(r => Number(r, field)).DefaultIfEmpty(0).Max().ToString(Inv);
        }

        private static string Sum(IEnumerable<XmlElement> rows, string field)
        {
            return rows.Sum(r => Number(r, field)).ToString(Inv);
        }

        /// <returns>The traffic rows summed into one row a day (grouping 1) or an hour (grouping 2)</returns>
        private List<XmlElement> TrafficRows(List<XmlElement> rows, int grouping)
        {
            List<XmlElement> summed = new List<XmlElement>();
            string period = grouping == 2 ? "yyyy-MM-dd HH:00:00" : "yyyy-MM-dd 00:00:00";
            foreach (var g in rows.GroupBy(r => RowTime(r, "UserLog_Time").ToString(period, Inv)))
            {
                XmlElement sum = (XmlElement)g.First().Clone();
                sum.SetAttribute("UserLog_Time", g.Key);
                foreach (XmlAttribute a in sum.Attributes)
                    if (a.Name != "User" && a.Name != "UserLog_Time") a.Value = Sum(g, a.Name);
                summed.Add(sum);
            }
            return summed;
        }

        private static string Answer(XmlDocument doc)
        {
            return XmlHeader + doc.DocumentElement.OuterXml;
        }

        private void SetState(XmlElement user, int index, string type, string value)
        {
            XmlElement v = (XmlElement)user.SelectSingleNode("State/V[@i='" + index.ToString(Inv) + "']");
            v.SetAttribute("t", type);
            v.InnerText = value;
        }

        #endregion

        #region ITrafInspAdmin

        public object APIGetUserState(string UserGUID)
        {
            lock (data)
            {
                object[] state = new object[31];
                foreach (XmlElement v in FindUser(UserGUID).SelectNodes("State/V"))
                    state[int.Parse(v.GetAttribute("i"), Inv)] = Typed(v);
                return state;
            }
        }

        public object APIGetAttr(APIObjectType ObjType, string GUID, object Names)
        {
            Func<string, object> get;
            if (ObjType == APIObjectType.APIObject_User)
            {
                XmlElement user = FindUser(GUID);
                get = name => UserAttr(user, name);
            }
            else
            {
                XmlElement owner = ObjType == APIObjectType.APIObject_UserGroup
                    ? FindGroup(GUID) : (XmlElement)data.SelectSingleNode("/TrafInsp/BillingRoot");
                get = name => Attr(owner, name);
            }

            string[] names = Names as string[];
            lock (data) return names == null ? get((string)Names) : names.Select(get).ToArray();
        }

        public object APIGetBillProp(APIObjectType ObjType, string GUID)
        {
            lock (data) return BillProp(GUID);
        }

        /// <returns>For a user, his effective tariff; for a group, its users; for "", all users</returns>
        private object BillProp(string GUID)
        {
            XmlElement user = FindUser(GUID);
            if (user != null)
            {
                string prefix;
                XmlElement source = TariffSource(user, out prefix);
                object[] bill = new object[9];
                bill[4] = Attr(source, prefix + "BillType");
                bill[5] = Attr(source, prefix + "Price");
                bill[6] = Attr(source, prefix + "TrafExclude");
                bill[7] = Attr(source, prefix + "PriceTime");
                bill[8] = Attr(source, prefix + "Credit");
                return bill;
            }

            List<object> users = new List<object>();
            foreach (XmlElement u in data.SelectNodes("/TrafInsp/Users/User"))
            {
                if (GUID != "" && !string.Equals(u.GetAttribute("Group"), GUID, StringComparison.OrdinalIgnoreCase)) continue;
                XmlElement group = FindGroup(u.GetAttribute("Group"));
                users.Add(new object[] {
                    u.GetAttribute("DisplayName"),
                    u.GetAttribute("GUID"),
                    group != null ? group.GetAttribute("GUID") : null,
                    u.GetAttribute("DefaultSettings") == "true" });
            }
            return users.Count > 0 ? users.ToArray() : null;
        }

        public object APIGetListXML(APIListType ListType, object Param1, object Param2, int Flags)
        {
            XmlDocument list = new XmlDocument();
            list.LoadXml("<UserGroupList/>");
            foreach (XmlElement group in data.SelectNodes("/TrafInsp/Groups/Group"))
            {
                XmlElement item = list.CreateElement("UserGroupItem");
                item.SetAttribute("GUID", group.GetAttribute("GUID"));
                item.SetAttribute("DisplayName", group.GetAttribute("DisplayName"));
                list.DocumentElement.AppendChild(item);
            }
            return list.OuterXml;
        }

        public object APIGetServerConfig(int Flags, object Param1, object Param2)
        {
            return data.SelectSingleNode("/TrafInsp/ServerConfig").OuterXml;
        }

        public object APIReadLogXML2(APILogType LogType, double DateFrom, double DateTo, string UserGUID, int Param)
        {
            DateTime from = DateTime.FromOADate(DateFrom);
            DateTime to = DateTime.FromOADate(DateTo);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Log/>");
            string log = LogType == APILogType.ltProxy ? "ProxyLog" : LogType == APILogType.ltBilling ? "BillingLog"
                       : LogType == APILogType.ApiLog_UserLog ? "UserLog" : "NetStatLog";
            lock (data)
            {
                List<XmlElement> rows = Rows(log, UserGUID, from, to);
                XmlElement max = doc.CreateElement("MaxValues");
                switch (LogType)
                {
                    case APILogType.ltProxy:
                    case APILogType.ltBilling:
                        max = null;
                        break;
                    case APILogType.ApiLog_UserLog:
                        rows = TrafficRows(rows, Param);
                        max.SetAttribute("MaxRx", Max(rows, "UserLog_RxIntBytes"));
                        max.SetAttribute("MaxTx", Max(rows, "UserLog_TxIntBytes"));
                        max.SetAttribute("SummRx", Sum(rows, "UserLog_RxIntBytes"));
                        max.SetAttribute("SummCache", Sum(rows, "UserLog_RxIntCache"));
                        max.SetAttribute("SummMail", Sum(rows, "UserLog_RxIntMailBytes"));
                        max.SetAttribute("SummTx", Sum(rows, "UserLog_TxIntBytes"));
                        break;
                    default:
                        string sortField = Param == 1 ? "NetStatLog_Tx" : "NetStatLog_Rx";
                        rows = rows.OrderByDescending(r => Number(r, sortField)).ToList();
                        max.SetAttribute("MaxRx", Max(rows, "NetStatLog_Rx"));
                        max.SetAttribute("MaxTx", Max(rows, "NetStatLog_Tx"));
                        break;
                }
                foreach (XmlElement r in rows) doc.DocumentElement.AppendChild(LogRow(doc, r, Dates(log)));
                if (max != null) doc.DocumentElement.AppendChild(max);
            }
            return Answer(doc);
        }

        public string APIGetNetStat(int Flags, string UserGUID)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<NetStat/>");
            lock (data)
            {
                List<XmlElement> rows = Rows("NetStat", UserGUID, DateTime.MinValue, DateTime.MaxValue);
                doc.DocumentElement.SetAttribute("MaxRxBytes", Max(rows, "NetStatLog_Rx"));
                doc.DocumentElement.SetAttribute("MaxTxBytes", Max(rows, "NetStatLog_Tx"));
                foreach (XmlElement r in rows) doc.DocumentElement.AppendChild(LogRow(doc, r, Dates("NetStat")));
            }
            return doc.OuterXml;
        }

        public void APISetUserState(string UserGUID, double Cash, int State, string AdminLogin, string Note)
        {
            lock (data)
            {
                XmlElement user = FindUser(UserGUID);
                object[] state = (object[])APIGetUserState(UserGUID);
                object[] bill = (object[])APIGetBillProp(APIObjectType.APIObject_User, UserGUID);
                double added = Cash - (double)state[8];
                double balance = (double)state[19] + added;
                SetState(user, 8, "double", Cash.ToString(Inv));
                SetState(user, 19, "double", balance.ToString(Inv));
                SetState(user, 4, "int", State.ToString(Inv));

                XmlElement log = (XmlElement)data.SelectSingleNode("/TrafInsp/BillingLog");
                int id = log.SelectNodes("Row").Cast<XmlElement>().Select(r => int.Parse(r.GetAttribute("Id"), Inv)).DefaultIfEmpty(0).Max() + 1;
                XmlElement row = data.CreateElement("Row");
                row.SetAttribute("User", user.GetAttribute("GUID"));
                row.SetAttribute("Id", id.ToString(Inv));
                row.SetAttribute("EventType", "6");
                row.SetAttribute("UserLog_Time", DateTime.Now.ToString(StoredDate, Inv));
                row.SetAttribute("UserLog_Active", (bool)state[9] ? "0" : "1");
                row.SetAttribute("UserLog_BillState", "0");
                row.SetAttribute("UserLog_BlockReason", ((int)state[11]).ToString(Inv));
                row.SetAttribute("UserLog_BillType", ((int)bill[4]).ToString(Inv));
                row.SetAttribute("UserLog_Price", ((double)bill[5]).ToString(Inv));
                row.SetAttribute("UserLog_PriceTime", ((double)bill[7]).ToString(Inv));
                row.SetAttribute("UserLog_TrafExclude", ((double)bill[6]).ToString(Inv));
                row.SetAttribute("UserLog_BillBall", balance.ToString(Inv));
                row.SetAttribute("UserLog_Cash", Cash.ToString(Inv));
                row.SetAttribute("UserLog_NewCash", added.ToString(Inv));
                row.SetAttribute("UserLog_Traffic", "0");
                row.SetAttribute("UserLog_AdminNote", Note);
                log.AppendChild(row);
            }
        }

        public string APIIPProtoAsString(int Proto)
        {
            switch (Proto)
            {
                case 1: return "ICMP";
                case 6: return "TCP";
                case 17: return "UDP";
                case 47: return "GRE";
                default: return Proto.ToString(Inv);
            }
        }

        #endregion
    }
}
