using System;
using System.Web.UI;
using System.Xml;
namespace LorvoNor
{
    /// <summary>
    /// Lang in singleton-like access manner for getting common terms translation
    /// </summary>
    public class Lang
    {

        /// <returns>Lang kept in Session, created and stored there on first access</returns>
        public static Lang lang 
        { 
            get 
            {
                // One Lang is kept per session, so lang.xml is loaded once per session rather than
                // on every request.
                Lang l=(Lang) System.Web.HttpContext.Current.Session["Lang"];
                
                if (l == null)	
            { 
                    l=new Lang();
                    System.Web.HttpContext.Current.Session.Add("Lang",l);
            }
                return l;	
            }
        }
    XmlDocument xmldoc;
    public XmlElement xml;
        public Lang(){
            string ConfigPath;
        xmldoc=new XmlDocument();
        ConfigPath=System.Web.HttpContext.Current.Server.MapPath("~/lang.xml"); 
				xmldoc.Load(ConfigPath);

        // lang.xml must have a Lang element under Root; otherwise construction throws and nothing
        // is stored in Session.
        xml=(XmlElement)xmldoc.SelectSingleNode("/Root/Lang");      
        if (xml==null){
          throw new Exception(string.Format("LANGXml - bad format in file {0}", ConfigPath));
        }
    }
    /// <returns>"Page" node with common terms and links to entire pages' terms</returns>
        public XmlElement GetPage(string pageName){
        // pageName is an XPath relative to the Lang element; only the first matching element is
        // returned.
        XmlElement page=(XmlElement)xml.SelectSingleNode(pageName);
        if (page==null){
            throw new Exception(string.Format("LANGXml - page {0} not found", pageName));
        }
        return page;
      }
  }
    public class LangPage
    {
        /// <returns>input unchanged</returns>
        public static string GetLangPage(string input){
              return(input);
        }
    }
}
