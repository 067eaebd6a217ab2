// Stand-in for the Traffic Inspector sign-in (see README). The real server signs users in through
// Windows authentication, which this host lacks: here HTTP Basic credentials are checked against
// the accounts of the stand-in's data file. Anonymous requests get a 401 challenge, and the page
// still renders its anonymous branch as the body.
using System;
using System.Text;
using System.Web;
using System.Xml;

namespace TrafInsp
{
    public class TIIdentity
    {
        public enum AdminLevels { None, Admin, SimpleAdmin, ManagerAdmin }

        private bool authenticated;
        private string loginName = "";
        private Guid userGUID = Guid.Empty;
        private AdminLevels adminLevel = AdminLevels.None;
        private string role = "";

        /// <returns>The identity of the current request, read once from its Authorization header</returns>
        public static TIIdentity Current
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                TIIdentity id = (TIIdentity)ctx.Items["TIIdentity"];
                if (id == null)
                {
                    id = new TIIdentity(ctx.Request.Headers["Authorization"]);
                    ctx.Items["TIIdentity"] = id;
                    if (!id.authenticated)
                    {
                        ctx.Response.StatusCode = 401;
                        ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"" + TIServer.Instance.ServerName + "\", charset=\"UTF-8\"");
                    }
                }
                return id;
            }
        }

        private TIIdentity(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return;
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return;
            }
            int colon = pair.IndexOf(':');
            if (colon < 0) return;

            XmlElement account = TIServer.Instance.FindAccount(pair.Substring(0, colon), pair.Substring(colon + 1));
            if (account == null) return;

            authenticated = true;
            loginName = account.GetAttribute("Login");
            role = account.GetAttribute("Role");
            if (account.HasAttribute("User")) userGUID = new Guid(account.GetAttribute("User"));
            if (account.HasAttribute("AdminLevel"))
                adminLevel = (AdminLevels)Enum.Parse(typeof(AdminLevels), account.GetAttribute("AdminLevel"));
        }

        public bool IsAuthenticated { get { return authenticated; } }

        public bool IsTIUser() { return userGUID != Guid.Empty; }

        public string LoginName { get { return loginName; } }

        public Guid UserGUID { get { return userGUID; } }

        public AdminLevels AdminLevel { get { return adminLevel; } }

        public string Role { get { return role; } }

        public string TIServerName { get { return TIServer.Instance.ServerName; } }

        /// <returns>The connection to the Traffic Inspector server</returns>
        public ITrafInspAdmin TIService() { return TIServer.Instance; }

        /// <summary>
        /// Ends the signed-in session
        /// </summary>
        public static void Logoff(bool abandonSession)
        {
            HttpContext.Current.Session.Abandon();
        }
    }
}
