/*
 * Returns the plan_info rows of the project given by the pid request value as a JSON array of
 * rows, with columns named for a client-side Gantt chart. A missing or non-numeric pid becomes 0.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DNHelper;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace bid.bid.ajax_sln
{
    public partial class GanttData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int pid;
            int.TryParse(Request["pid"], out pid);
            // Rows with mid 0 become groups shown 100 percent complete; the others keep their own
            // per value and hang under the row whose id equals their mid.
            string sql = @" select 
id as pID,
milestone as pName,
 
 CONVERT(nvarchar(23),planstartdate,23) as pStart,
  CONVERT(nvarchar(23),planenddate,23) as pEnd,



(case  color
when  'gmilestone'  then 'gmilestone'
else 'gtask'+color
end
)   pColor,

'' as pLink,


ismilestone as pMile,


ISNULL(mgrname,'') as pRes,


(case  mid
when 0  then 100 
else per
end
)    pComp,



(case  mid
when 0 
then 1
else 0
end
)   pGroup
,

mid as pParent,
1 as pOpen,
'' as pDepend,
'' pCaption,
'' pNotes,

'g' as pGantt 

 from plan_info where pid=" + pid;

           DataSet ds=  DBHelper.Instance.ExeDataSet(sql);
            string jsonstr = JsonConvert.SerializeObject(ds.Tables[0]);
            Response.Clear();  
            Response.ContentType = "application/json";  
            Response.Write(jsonstr);  
          
        
        }
    }
}
