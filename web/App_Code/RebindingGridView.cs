using System.Web.UI;
using System.Web.UI.WebControls;

namespace LorvoNor
{
    /// <summary>
    /// GridView that takes the current data of its data source at each binding. Mono's GridView keeps
    /// the view of its first binding in a request, and Mono's XmlDataSourceView keeps the rows it first
    /// selected, so a page that binds again after changing the XmlDataSource's Data (a button after
    /// Page_Load) would show the old rows. web.config maps asp:GridView here.
    /// </summary>
    public class RebindingGridView : GridView
    {
        protected override DataSourceView GetData()
        {
            IDataSource source = GetDataSource();
            return source == null ? null : source.GetView(DataMember);
        }
    }
}
