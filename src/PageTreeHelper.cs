/// PageTreeHelper 不提供页面树，用于获取下层节点树
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;


/// <summary>
/// Reads folders from v_folder and maintains edoc_folder rows. Each row's path column lists the ids
/// from the root down, dot-separated with leading and trailing dots: root 5 is ".5.", and its child
/// 12 is ".5.12.". The subtree and ancestor operations below rely on that format, and each write
/// removes the "edoc_folder" and "v_folder" cache entries so cached copies are reloaded.
/// </summary>
public class PageTreeHelper
{

    /// <summary>
    /// All folder rows, ordered by orderid then path; this table is what the tree and drop-down
    /// builders take as dataSource.
    /// </summary>
    public static DataTable GetPageTreeDataTable()
    {
        string sql = @"  select * from v_folder order by orderid ,path      ";
        return DBHelper.Instance.ExeDataSet(sql).Tables[0];
    }


    /// <summary>
    /// Adds the children of parentid as top-level nodes, with their descendants beneath them; pass
    /// 0 to start from root folders, the same root marker CreateLevelDropDown and InsertPage use.
    /// </summary>
    public static void CreateTreeViewRecursive(TreeView tv, DataTable dataSource, int parentid, string url)
    {


        CreateTreeViewRecursive(tv.Nodes, dataSource, parentid, url);
    }



    /// <summary>
    /// 递归添加
    /// </summary>
    /// <param name="nodes"></param>
    /// <param name="dataSource"></param>
    /// <param name="parentid"></param>
    private static void CreateTreeViewRecursive(TreeNodeCollection nodes, DataTable dataSource, int parentid, string url)
    {
        // Only direct children of parentid match; recursion ends at a folder whose id is no row's
        // parentid.
        string flt = string.Format("parentid={0}", parentid);
        //生成筛选好的记录集
        DataRow[] rows = dataSource.Select(flt);

        //访问筛选到的所有记录
        foreach (DataRow row in rows)
        {
            string types = row["types"].ToString();  
            
            TreeNode node = new TreeNode();
            node.Text = row["foldername"].ToString();
            node.Value = row["id"].ToString();
            // With url "list.aspx" and id 7 the link becomes "list.aspx?treeid=7".
            node.NavigateUrl = url + "?treeid=" + row["id"].ToString() ;

            nodes.Add(node);

            // Depth-first: the whole subtree of this node is built before its next sibling is
            // added.
            CreateTreeViewRecursive(node.ChildNodes, dataSource, int.Parse(node.Value), url);

            

        }
    }


    /// <summary>
    /// Fills the list with every folder reachable from a parentid 0 row, each indented under its
    /// parent by box-drawing prefixes. Rows are deleted from dt as they are emitted, so the
    /// caller's table is changed by this call.
    /// </summary>
    public static void CreateLevelDropDown(DropDownList ddlst, DataTable dt)
    {
        ArrayList items = new ArrayList();
        // Rows whose parent is missing from dt are never reached and do not appear.
        DataRow[] rows = dt.Select("parentid=0");
        foreach (DataRow row in rows)
        {
            CreateLevelDropDownAssistant(dt, ref items, row, string.Empty);
        }
        ListItem[] itemArray = new ListItem[items.Count];
        items.CopyTo(itemArray);
        ddlst.Items.AddRange(itemArray);
    }

    /// <summary>
    /// Emits parentRow, then recurses into its children in Select order. Every child except the
    /// last gets a prefix ending in "├", and the last one gets a prefix ending in "└".
    /// </summary>
    public static void CreateLevelDropDownAssistant(DataTable dt, ref ArrayList items,
                                                    DataRow parentRow, string curHeader)
    {
        ListItem item =
            new ListItem(curHeader + parentRow["foldername"], parentRow["id"].ToString());

        items.Add(item);
        // A deleted row is skipped by later Select calls, so each row is emitted at most once.
        parentRow.Delete();
        DataRow[] childRows = dt.Select("parentid='" + item.Value + "'");

        // Prefix trace: a root has "" and its non-last child gets "├". That child's non-last child
        // turns "├" into "│" and gets "│├". Under a last child, "└" becomes "├", giving "├├".
        for (int i = 0; i < childRows.Length - 1; i++)
        {
            CreateLevelDropDownAssistant(dt, ref items, childRows[i],
                                         curHeader.Replace("├", "│").Replace("└", "├") + "├");
        }
        if (childRows.Length > 0)
            CreateLevelDropDownAssistant(dt, ref items, childRows[childRows.Length - 1],
                                         curHeader.Replace("├", "│").Replace("└", "├") + "└");
    }


    /// <summary>
    /// 取子节点数量
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public static int GetPageChildCount(int pid)
    {
        string sql = " select count(*) from v_folder where parentid=" + pid;
        return int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
    }

    /// <summary>
    /// 彻底删除页面
    /// </summary>
    /// <param name="id"></param>
    public static void DelPageLong(int id)
    {
        // Removes the folder and every descendant, because descendant paths start with this
        // folder's path; the trailing dot keeps ".5." from matching ".51.". An unknown id leaves
        // @path NULL, so nothing matches.
        string sql = " declare @path nvarchar(500) select @path=path from edoc_folder where id=" + id
        + "; delete from edoc_folder  where path like @path+'%'  ";
        DBHelper.Instance.ExeNonquery(sql);
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
    }
    /// <summary>
    /// 删除页面
    /// </summary>
    /// <param name="id"></param>
    public static void DelPage(int id)
    {
        // Soft delete of the same subtree: rows stay but get isdelete=1.
        string sql = " declare @path nvarchar(500) select @path=path from edoc_folder where id=" + id
        +"; update edoc_folder set isdelete=1 where path like @path+'%'  ";
        DBHelper.Instance.ExeNonquery(sql);
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
    }

    /// <summary>
    /// 恢复目录
    /// </summary>
    /// <param name="id"></param>
    public static void RestorePage(int id)
    {
        //把path里 . 替换成,  然后加.-1 ...-2. 
        string psql = " declare @path nvarchar(500) select @path=path from edoc_folder where id=" + id +@"
set @path=replace(@path,'.',',')  set @path= '(-1'+@path+'-2)' select @path ";
        // Path ".5.12." becomes "(-1,5,12,-2)", an IN list holding the folder and each of its
        // ancestors. This restores the chain up to the root rather than the subtree.
        string str = DBHelper.Instance.ExeScalar(psql) + "";
        


        string sql = "  update edoc_folder set isdelete=0 where id  in "+str;
        DBHelper.Instance.ExeNonquery(sql);
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
    }

    /// <summary>
    /// Restores the folder and all of its descendants, matching by path prefix as DelPage does.
    /// </summary>
    public static void RestorePageSub(int id)
    {
        string sql = " declare @path nvarchar(500) select @path=path from edoc_folder where id=" + id
        +" update edoc_folder set isdelete=0 where path like @path+'%'  ";
        DBHelper.Instance.ExeNonquery(sql);
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
    }

    public static void UpdateFoldername(string foldername, int treeid,string note)
    {
        // A null name or note is stored as an empty string.
        SqlParameter[] prams =
        {
            new SqlParameter("@note", note ?? ""),
            new SqlParameter("@foldername", foldername ?? "")
        };
        DBHelper.Instance.ExeNonquery("update  edoc_folder set note=@note, foldername=@foldername where id=" + treeid, prams);
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
    }


    public static object InsertPage(int parentId, string foldername, string pageurl, int orderid,string types,string mid,string tabid,string note)
    {
        SqlParameter pout = new SqlParameter("@id", System.Data.SqlDbType.Int);
        pout.Direction = ParameterDirection.Output;

        string sql = @"
insert into edoc_folder (foldername,parentid,orderid,note,types,tabid)
values(@foldername, @parentid,@orderid,@note,@types,@tabid
)  select scope_identity();
";
        SqlParameter[] prams =
        {
            new SqlParameter("@foldername",foldername),
            new SqlParameter("@ParentID",parentId),
            new SqlParameter("@orderid",orderid),
            new SqlParameter("@pageurl",pageurl),
            new SqlParameter("@note",note),
            new SqlParameter("@types",types),
            new SqlParameter("@tabid",tabid),            
            pout   
                                   };
        
        // ExeScalar returns the scope_identity of the insert, which becomes the new folder's id
        // and is returned to the caller.
        object newid = DBHelper.Instance.ExeScalar(sql, prams);

        // The path is set after the insert because it contains the new id: ".id." for a root, or
        // the parent's path plus "id." for a child.
        if (parentId == 0)
        {
            DBHelper.Instance.ExeNonquery(" update edoc_folder set path='." + newid + ".' where id=" + newid);

        }
        else
        {
            DBHelper.Instance.ExeNonquery(" declare @path nvarchar(200)  select @path=path from edoc_folder where id=" + parentId + " ; update edoc_folder set path=@path+'" + newid + ".' where id=" + newid);

        }
        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
        return newid;


    }


    public static object UpdatePage(int id, int parentId, string foldername, string pageurl, int orderid , string types,string note)
    {
        // An empty types defaults to "pages"; an empty pageurl takes the folder name, while a null
        // one is left unchanged.
        if (string.IsNullOrEmpty(types)) types = "pages";
        if (pageurl=="") pageurl = foldername;

        //调用存储过程
        string procedureName = "sp_movepage";
        SqlParameter op = new SqlParameter("@CataPath", System.Data.SqlDbType.NVarChar, 200);
        op.Direction = ParameterDirection.Output;

        SqlParameter[] prams =  
        {
            new SqlParameter("@ParentID", parentId),
            new SqlParameter("@id",id),
            new SqlParameter("@orderid",orderid),
            new SqlParameter("@note",note),
            new SqlParameter("@types",types),
            new SqlParameter("@foldername",foldername),
            new SqlParameter("@pageurl",pageurl),
            op
        };
        DBHelper.Instance.ExeNonquery(procedureName, prams, CommandType.StoredProcedure);

        System.Web.HttpContext.Current.Cache.Remove("edoc_folder");
        System.Web.HttpContext.Current.Cache.Remove("v_folder");
        // The value comes from the @CataPath output parameter, which is filled once sp_movepage
        // has run.
        return op.Value;
    }


    /// <summary>
    /// Returns the id of a non-deleted folder with this name under parentId, or -1 when none
    /// exists; if several match, the first row ExeScalar sees wins.
    /// </summary>
    public static int isFolderExists(string folderName = "投标项目",int parentId = 0)
    {
        //判断是否存在文件夹
        
        string sql = " select  id from edoc_folder where foldername=@foldername and parentid=" + parentId +" and isdelete=0 ";        
        SqlParameter[] prams = { new SqlParameter("@foldername", folderName ?? "") };
        var fid = DBHelper.Instance.ExeScalar(sql, prams);
        if (fid == null || fid == DBNull.Value)
        {
           return -1;
        }

        return int.Parse(fid.ToString());
    }
   
}
