/*
 * Logs the identity off, then redirects to the Redirect parameter only if IsLocalUrl accepts it,
 * and to the default page otherwise.
 */
using System;
using TrafInsp;


public partial class Logoff : System.Web.UI.Page
{
  protected void Page_Load(object sender, EventArgs e)
  {
    TIIdentity.Logoff(true);
    
    String Redirect = Request.Params["Redirect"];
    if (Redirect == null || !IsLocalUrl(Redirect)) Redirect = "~/Default.aspx";

    Response.Redirect(Redirect);
  }

  private static bool IsLocalUrl(String url)
  {
    String path = url.TrimStart();
    if (path.StartsWith("~")) path = path.Substring(1);
    if (path.StartsWith("//") || path.StartsWith("/\\") || path.StartsWith("\\")) return false;
    foreach (char c in path)
      if (Char.IsControl(c)) return false;
    int end = path.IndexOfAny(new char[] { '/', '?', '#' });
    String head = end < 0 ? path : path.Substring(0, end);
    // Only a colon before the first '/', '?' or '#' rejects the path, so "http:x" fails while
    // "a/b?c=d:e" passes.
    return head.IndexOf(':') < 0;
  }
}
