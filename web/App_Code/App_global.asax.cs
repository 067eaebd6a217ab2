using System;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;
using System.Threading;
using System.Globalization;

namespace ASP
{
    /// <summary>
    /// Sets a per-request culture; the other handlers are empty.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScope]
    public class global_asax : global::System.Web.HttpApplication
    {
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCode]
        public global_asax()
        {
            if (!@__initialized)
            {
                @__initialized = true;
            }
        }

        private void Application_Start(System.Object sender, EventArgs e)
        {
        }


        private void Application_End(System.Object sender, EventArgs e)
        {
        }

        private void Application_Error(System.Object sender, EventArgs e)
        {
        }

        private void Session_Start(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the session ends.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void Session_End(System.Object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Called when the application receives a request. Set culture and date format.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // A browser language may carry a weight such as "de-DE;q=0.8"; splitting on ';' leaves
            // "de-DE". An unknown tag throws ArgumentException and a copy of the thread's culture
            // is used instead.
            if (Request.UserLanguages != null && Request.UserLanguages.Length > 0)
            {
                // get first Language in Browser Languages, without its quality weight; an unknown one gives the default Culture
                CultureInfo ci;
                try { ci = CultureInfo.CreateSpecificCulture(Request.UserLanguages[0].Split(';')[0]); }
                catch (ArgumentException) { ci = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name); }

                // Whatever the culture, numbers use "." as the decimal separator (3.5 formats as
                // "3.5") and short dates use dd.MM.yyyy.
                ci.NumberFormat.NumberDecimalSeparator = ".";
                ci.DateTimeFormat.DateSeparator = ".";
                ci.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";

                // Only CurrentCulture is set. CurrentUICulture, which picks the resource strings,
                // is left as it is.
                Thread.CurrentThread.CurrentCulture = ci;
            }
            else // default Culture
            {
                // The culture is copied by name before editing because the thread's current
                // culture object can be read-only.
                CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

                // Defines propertys from another CultureInfo objekt
                CultureInfo newCi = new CultureInfo(currentCulture.Name);

                newCi.NumberFormat.NumberDecimalSeparator = ".";
                newCi.DateTimeFormat.DateSeparator = ".";
                newCi.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";

                Thread.CurrentThread.CurrentCulture = newCi;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
namespace __ASP
{
    using System;
    
    
    internal class FastObjectFactory_app_global_asax
    {
        
        private FastObjectFactory_app_global_asax()
        {
        }

        private static object Create_ASP_global_asax()
        {
            return new global::ASP.global_asax();
        }
    }
}
