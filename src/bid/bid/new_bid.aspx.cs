/*
 * Runs the create-and-edit form for one bid row in bid_lists. On first load it fills the time and
 * parameter dropdowns and labels, and gives hf_randid a temporary id starting with a minus sign,
 * so files uploaded before the row exists can be tied to it. When the query string carries an id,
 * it looks up that project's folder id and loads the saved row into the form through Restore. Both
 * buttons call Edit when an id is present and Add otherwise: save stores a draft and returns to
 * the list, while submit stores a final version and moves on. Add inserts the row, moves documents
 * from the temporary id to the new id, and links them to a per-project folder under a fixed root
 * folder.
 */
using DNHelper;
using DNHelper.DbProvider;
using DNHelper.Security;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public partial class New_Bid : System.Web.UI.Page
    {
        /// <summary>
        /// Set again from UserHelper on every request, because page fields do not survive
        /// postbacks. Add writes it as the creator of a new row.
        /// </summary>
        public int opuid = 0;
        public string opusername = "";
        /// <summary>
        /// Overwritten on every load with the query-string id, which is null when the key is
        /// absent. The buttons test it for null to choose between Edit and Add.
        /// </summary>
        public string id = "0";
        /// <summary>
        /// Temporary project id. It is negative and random for a new record, or the query-string id
        /// when editing. It is reset on each request, so hf_randid is what carries it across
        /// postbacks.
        /// </summary>
        public string randMid = "0";
        /// <summary>
        /// Folder id from edoc_folder for the edited project, or "-1" when that lookup throws.
        /// </summary>
        public string treeid = "-1";

        /// <summary>
        /// The user and id are read before the IsPostBack check so that the button handlers, which
        /// run after Page_Load on a postback, can see them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            opuid = UserHelper.GetUserId;
            opusername = UserHelper.GetUserName;
            this.id = Request.QueryString["id"];
            if (!this.Page.IsPostBack)
            {
                // The leading minus sign marks the id as temporary. Add later rewrites edoc_docs
                // rows carrying this value to the real identity.
                this.randMid = "-" + Helper.GetRand(6);
                this.hf_randid.Value = this.randMid;
                Helper.FillTimes(ddl_starttime);
                Helper.FillTimes(ddl_endtime);
                Helper.FillTimes(ddl_bidtime);
                // FindByValue returns null for a missing value, so these defaults must be among
                // the items that FillTimes produces, or this line throws.
                ddl_starttime.Items.FindByValue("08:00:00").Selected = true;
                ddl_endtime.Items.FindByValue("16:00:00").Selected = true;

                // Both parameter dropdowns use "name" as text and value, so the name itself is
                // stored in bid_lists, and Restore reselects the item by that name.
                DataView dv = BidParam.GetBidParamByType("bidtypes");
                ddl_projtypes.DataSource = dv;
                this.ddl_projtypes.DataTextField = "name";
                this.ddl_projtypes.DataValueField = "name";
                this.ddl_projtypes.DataBind();

                dv = BidParam.GetBidParamByType("bidmethod");
                ddl_bidmethod.DataSource = dv;
                this.ddl_bidmethod.DataTextField = "name";
                this.ddl_bidmethod.DataValueField = "name";
                this.ddl_bidmethod.DataBind();

                this.lbl_bidarealimit.Text = BidParam.GetBidParamString("bidarealimit");
                this.lbl_bidcompany.Text = BidParam.GetBidParamString("bidcompany");
                this.lbl_projmgrcer.Text = BidParam.GetBidParamString("projmgrcer");
                this.lbl_projarea.Text = BidParam.GetBidParamString("projarea");
                this.lbl_stepname.Text = BidParam.GetBidParamString("stepname");

                if (Request.QueryString["id"] != null)
                {
                    // When editing, the real id replaces the temporary one, so uploads attach
                    // straight to the existing record. Add is never called in this case.
                    this.randMid = Request.QueryString["id"];
                    
                    //获取树ID
                    try
                    {
                        string sql = " select id from edoc_folder where projid=@projid";
                        this.treeid = DBHelper.Instance.ExeScalar(sql, new SqlParameter[] { new SqlParameter("@projid", Request.QueryString["id"]) }).ToString();
                    }
                    catch
                    {
                        this.treeid = "-1";
                    }


                    this.hf_randid.Value = Request.QueryString["id"];
                    // A DropDownList rejects having two items selected. The defaults chosen above
                    // are cleared so that Restore can mark the stored times.
                    this.ddl_starttime.SelectedIndex = -1;
                    this.ddl_endtime.SelectedIndex = -1;
                    this.ddl_bidtime.SelectedIndex = -1;
                    this.Restore(Request.QueryString["id"]);
                }
            }
        }
        #region 事件处理

        /// <summary>
        /// Saves as a draft (isdraft 1). The refresh calls come after the write and before
        /// Response.Redirect, which ends the request.
        /// </summary>
        protected void save_Click(object sender, EventArgs e)
        {
            //添加或修改
            if (this.id != null)
            {
                this.Edit(true);
            }
            else
            {
                this.Add(true);
            }
            Helper.Refresh("default_query_");
            Helper.Refresh("query_query_paging");
            Response.Redirect("BidList.aspx");
        }
        /// <summary>
        /// Submits as final (isdraft 0). An edit goes to the details page of the existing id, while
        /// an insert goes to nextstep with the identity that Add returns.
        /// </summary>
        protected void submits_Click(object sender, EventArgs e)
        {
            //添加或修改
            if (this.id != null)
            {
                this.Edit(false);
                Helper.Refresh("default_query_");
                Helper.Refresh("query_query_paging");
                Response.Redirect("../bid2/details.aspx?id=" + this.id);
            }
            else
            {
                object _id = this.Add(false);

                Helper.Refresh("default_query_");
                Helper.Refresh("query_query_paging");
                Response.Redirect("nextstep.aspx?id=" + _id);
            }

        }
        #endregion

        #region 增删改,还原等
        /// <summary>
        /// Inserts the row, returns SCOPE_IDENTITY (a decimal from SQL Server) as the new id, and
        /// then fixes up documents and folders in that order. projimg and projatta are always
        /// stored as empty strings here.
        /// </summary>
        public object Add( bool isdraft)
        {

            string projimg = "";
            string projatta = "";
            


            string sql = @"
            INSERT INTO [bid_lists]
           (

            [projname]
            ,is_bzj_give
           ,[bidbzjmoney]
           ,[maxmoney]
           ,days
           ,km


           ,[projtypes]
           ,[bidmethod]
           ,[bidarealimit]
           ,[starttime]
           ,[endtime]



           ,[bidcompany]
           ,[pcontactname]
           ,[pcontacttel]
           ,[pcontactemail]
           ,[biddate]
           ,bidplace
           

           ,[projarea]
           ,[address]
           ,companycer 
           ,projmgrcer
           ,projmgrname
           ,companyotherrequire


           ,link
           ,[projimg]
           ,[projatta]
           ,[note]

           ,[opuid]
           ,[opusername]
           ,[opdate]
           ,stepname  
           ,isdraft
        
          
          
           
)
     VALUES
           ( 
           
           @projname
            ,@is_bzj_give
           ,@bidbzjmoney
           ,@maxmoney
           ,@days
           ,@km


           ,@projtypes
           ,@bidmethod
           ,@bidarealimit
           ,@starttime
           ,@endtime



           ,@bidcompany
           ,@pcontactname
           ,@pcontacttel
           ,@pcontactemail
           ,@biddate
           ,@bidplace
           

           ,@projarea
           ,@address
           ,@companycer 
           ,@projmgrcer
           ,@projmgrname
           ,@companyotherrequire


           ,@link
           ,@projimg
           ,@projatta
           ,@note

           ,@opuid
           ,@opusername
           ,@opdate
           ,@stepname
           ,@isdraft

     )
select SCOPE_IDENTITY()
  ";
            // Empty numeric boxes are sent as "0". Date fields join the date box and the time
            // dropdown with a space, giving text such as "yyyy-MM-dd HH:mm:ss" for SQL Server to
            // convert. SelectedItem must be non-null for every dropdown.
            SqlParameter[] parms = new SqlParameter[] {
          
            new SqlParameter("@projname", txt_projname.Text),
            new SqlParameter("@is_bzj_give",this.cb_is_bzj_give.Checked?"1":"0"),
            new SqlParameter("@bidbzjmoney",  txt_bidbzjmoney.Text==""?"0":txt_bidbzjmoney.Text),
            new SqlParameter("@maxmoney", txt_maxmoney.Text==""?"0":txt_maxmoney.Text),
            new SqlParameter("@days", txt_days.Text==""?"0":txt_days.Text),
            new SqlParameter("@km", txt_km.Text==""?"0":txt_km.Text),

            
            new SqlParameter("@projtypes",ddl_projtypes.SelectedItem.Value),
            new SqlParameter("@bidmethod",ddl_bidmethod.SelectedItem.Value),
            new SqlParameter("@bidarealimit", txt_bidarealimit.Text),
            new SqlParameter("@starttime",txt_startdate.Text+" "+ddl_starttime.SelectedItem.Value),
            new SqlParameter("@endtime",txt_enddate.Text+" "+ddl_endtime.SelectedItem.Value),
            
            new SqlParameter("@bidcompany",txt_bidcompany.Text),
            new SqlParameter("@pcontactname",txt_pcontactname.Text),
            new SqlParameter("@pcontacttel",txt_pcontacttel.Text),
            new SqlParameter("@pcontactemail", txt_pcontactemail.Text),
            new SqlParameter("@biddate",txt_biddate.Text+" "+ddl_bidtime.SelectedItem.Value),
            
            new SqlParameter("@bidplace",txt_bidplace.Text),

            new SqlParameter("@projarea", txt_projarea.Text),
            new SqlParameter("@address",txt_address.Text),
            new SqlParameter("@companycer",txt_companycer.Text),
            new SqlParameter("@projmgrcer",txt_projmgrcer.Text),
            new SqlParameter("@projmgrname", txt_projmgrname.Text),
            new SqlParameter("@companyotherrequire", txt_companyotherrequire.Text),     
            
            new SqlParameter("@link",FormatLink()),
            new SqlParameter("@projimg", projimg),
            new SqlParameter("@projatta", projatta),
            new SqlParameter("@note",txt_note.Text),

            new SqlParameter("@opuid",opuid),
            new SqlParameter("@opusername",opusername),
            new SqlParameter("@opdate",DateTime.Now),
            new SqlParameter("@stepname", txt_stepname.Text),
             new SqlParameter("@isdraft", isdraft?"1":"0"),
            };

            // The statement's trailing SELECT SCOPE_IDENTITY() makes ExeScalar return the identity
            // of the row just inserted.
            object _id = DBHelper.Instance.ExeScalar(sql, parms);

            //处理edoc_docs表中的信息
            long randid;
            // If the hidden value is not a number, TryParse leaves randid at 0, and the update
            // then matches projid 0.
            long.TryParse(this.hf_randid.Value, out randid);
            // Documents uploaded under the temporary negative id now point at the new bid id.
            DBHelper.Instance.ExeNonquery(" update edoc_docs set projid=" + _id + " where projid=" + randid);

            //处理树 开始
            int tid = PageTreeHelper.isFolderExists("投标项目", 0);
            // A negative result means the root folder under parent 0 was not found, so it is
            // created and its new id is used.
            if (tid < 0)
            {
                tid = int.Parse(PageTreeHelper.InsertPage(0, "投标项目", "", -9, "", "", "", "").ToString());
            }
            int pid = PageTreeHelper.isFolderExists(this.txt_projname.Text, tid);
            // A new folder is created when no folder with the project name exists under the root,
            // or when the one found already has a projid. A same-named folder with a NULL projid
            // is reused, and one owned by another record is never shared.
            if (pid < 0 || !(DBHelper.Instance.ExeScalar(" select projid from edoc_folder where id=" + pid) is DBNull))
            {
                pid = int.Parse(PageTreeHelper.InsertPage(tid, this.txt_projname.Text, "", -9, "", "", "", "").ToString());
            }
            // Runs after the document update above, so that documents already carry the new id
            // when they receive their folder id.
            DBHelper.Instance.ExeNonquery(" update edoc_folder set projid=" + _id + " where id=" + pid + ";  update edoc_docs set treeid=" + pid + " where projid=" + _id);
            //处理树 结束

            return _id;



        }
        /// <summary>
        /// Updates the row with the matching id from the form. It leaves projimg, projatta, opuid,
        /// opdate, documents and folders unchanged. Callers ignore the returned value.
        /// </summary>
        public object Edit(bool isdraft)
        {
            string sql = @"
         update bid_lists  set 
             projname=@projname,
             is_bzj_give=@is_bzj_give,
             bidbzjmoney=@bidbzjmoney,
           maxmoney=@maxmoney,
days=@days,
km=@km,

projtypes=@projtypes,
bidmethod=@bidmethod,          
      

bidarealimit=@bidarealimit,
starttime=@starttime, 
endtime=@endtime,  
bidcompany=@bidcompany,
pcontactname=@pcontactname,  
pcontacttel=@pcontacttel,
 pcontactemail=@pcontactemail,       

 
          
biddate=@biddate,
 bidplace=@bidplace,       

 
          
projarea=@projarea,
 address=@address,       

   
companycer=@companycer,
 projmgrcer=@projmgrcer,  

  
projmgrname=@projmgrname,
 companyotherrequire=@companyotherrequire,  
 
  link=@link,
  stepname=@stepname,
  isdraft=@isdraft,
   note=@note   where id=@id    

   
  ";
            SqlParameter[] parms = new SqlParameter[] {
          
            new SqlParameter("@projname", txt_projname.Text),
            new SqlParameter("@is_bzj_give",this.cb_is_bzj_give.Checked?"1":"0"),
            new SqlParameter("@bidbzjmoney", txt_bidbzjmoney.Text==""?"0":txt_bidbzjmoney.Text),
            new SqlParameter("@maxmoney", txt_maxmoney.Text==""?"0":txt_maxmoney.Text),
            new SqlParameter("@days", txt_days.Text==""?"0":txt_days.Text),
            new SqlParameter("@km", txt_km.Text==""?"0":txt_km.Text),

            new SqlParameter("@projtypes",ddl_projtypes.SelectedItem.Value),
            new SqlParameter("@bidmethod",ddl_bidmethod.SelectedItem.Value),
            new SqlParameter("@bidarealimit", txt_bidarealimit.Text),
            new SqlParameter("@starttime",txt_startdate.Text+" "+ddl_starttime.SelectedItem.Value),
            new SqlParameter("@endtime",txt_enddate.Text+" "+ddl_endtime.SelectedItem.Value),
            
            new SqlParameter("@bidcompany",txt_bidcompany.Text),
            new SqlParameter("@pcontactname",txt_pcontactname.Text),
             new SqlParameter("@pcontacttel",txt_pcontacttel.Text),
            new SqlParameter("@pcontactemail", txt_pcontactemail.Text),
            new SqlParameter("@biddate",txt_biddate.Text+" "+ddl_bidtime.SelectedItem.Value),
            
            new SqlParameter("@bidplace",txt_bidplace.Text),

            new SqlParameter("@projarea", txt_projarea.Text),
            new SqlParameter("@address",txt_address.Text),
            new SqlParameter("@companycer",txt_companycer.Text),
            new SqlParameter("@projmgrcer",txt_projmgrcer.Text),
            new SqlParameter("@projmgrname", txt_projmgrname.Text),
            new SqlParameter("@companyotherrequire", txt_companyotherrequire.Text),     
            
            new SqlParameter("@link",FormatLink()),
            new SqlParameter("@note",txt_note.Text),
             new SqlParameter("@stepname", txt_stepname.Text),
             new SqlParameter("@isdraft", isdraft?"1":"0"),
             new SqlParameter("@id",id)

            };
            return DBHelper.Instance.ExeScalar(sql, parms);

        }
        
        public string FormatLink()
        {
            string str = this.txt_link.Text;
            if (str != "")
            {
                if ((!str.StartsWith("http://")) && (!str.StartsWith("https://")))
                {
                    //如果没有http开头的话自动添加
                    str = "http://" + str;
                }
            }
            return str;
        }
        /// <summary>
        /// Reads the bid row and its undeleted documents in one batch. It fills the form, warns if
        /// the bid is already audited, and hands the file list to a client-side restore function.
        /// </summary>
        public void Restore(string _id)
        {
            long rid;
            // A non-numeric id parses to 0, and the queries then search for id 0.
            long.TryParse(_id, out rid);
            string sql = @"select * from bid_lists where id=" + rid + ";"
                + " select  id, guid, filename from edoc_docs where isdelete=0 and  projid=" + rid + "";
            //生成文件json
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);


            string files_json = "";
            foreach (DataRow r in ds.Tables[1].Rows)
            {
                // Each document becomes "id|guid|filename$", so two files give something like
                // "5|g1|a.pdf$6|g2|b.doc$", with a trailing separator.
                files_json += r["id"] + "|" + r["guid"] + "|" + r["filename"] + "$";
            }

            // This throws when no row matches, since Rows[0] does not exist.
            DataRow d = ds.Tables[0].Rows[0];
            this.txt_projname.Text = d["projname"].ToString();

            // The "#.##" format drops trailing zeros and prints zero as an empty string: 1200.50
            // shows as "1200.5" and 0 as "". Add and Edit turn an empty box back into "0".
            this.txt_bidbzjmoney.Text = decimal.Parse(d["bidbzjmoney"].ToString()).ToString("#.##");
            this.txt_maxmoney.Text = decimal.Parse(d["maxmoney"].ToString()).ToString("#.##");

            this.txt_days.Text = d["days"].ToString();
            this.txt_km.Text = decimal.Parse(d["km"].ToString()).ToString("#.##");
            this.cb_is_bzj_give.Checked = d["is_bzj_give"].ToString() == "1" ? true : false;
            #region

            // If the stored name is no longer a parameter option, FindByValue returns null. The
            // exception is swallowed, and the list keeps its first item.
            try
            {
                this.ddl_projtypes.Items.FindByValue(d["projtypes"].ToString()).Selected = true;
            }
            catch
            {
            }
            try
            {
                this.ddl_bidmethod.Items.FindByValue(d["bidmethod"].ToString()).Selected = true;
            }
            catch
            {
            }

            this.txt_bidarealimit.Text = d["bidarealimit"].ToString();
            this.txt_startdate.Text = DateTime.Parse(d["starttime"].ToString()).ToString("yyyy-MM-dd");

            // The stored time, formatted HH:mm:ss, must match a FillTimes value. Unlike the
            // dropdowns above, a mismatch here is not caught.
            this.ddl_starttime.Items.FindByValue(DateTime.Parse(d["starttime"].ToString()).ToString("HH:mm:ss")).Selected = true;

            this.txt_enddate.Text = DateTime.Parse(d["endtime"].ToString()).ToString("yyyy-MM-dd");
            this.ddl_endtime.Items.FindByValue(DateTime.Parse(d["endtime"].ToString()).ToString("HH:mm:ss")).Selected = true;

            this.txt_bidcompany.Text = d["bidcompany"].ToString();

            this.txt_pcontactname.Text = d["pcontactname"].ToString();
            this.txt_pcontacttel.Text = d["pcontacttel"].ToString();
            this.txt_pcontactemail.Text = d["pcontactemail"].ToString();
            this.txt_biddate.Text = DateTime.Parse(d["biddate"].ToString()).ToString("yyyy-MM-dd");
            this.ddl_bidtime.Items.FindByValue(DateTime.Parse(d["biddate"].ToString()).ToString("HH:mm:ss")).Selected = true;

            this.txt_bidplace.Text = d["bidplace"].ToString();

            this.txt_projarea.Text = d["projarea"].ToString();
            this.txt_address.Text = d["address"].ToString();

            this.txt_companycer.Text = d["companycer"].ToString();
            this.txt_projmgrcer.Text = d["projmgrcer"].ToString();
            this.txt_projmgrname.Text = d["projmgrname"].ToString();
            this.txt_companyotherrequire.Text = d["companyotherrequire"].ToString();

            this.txt_link.Text = d["link"].ToString();

            this.txt_note.Text = d["note"].ToString();

            this.txt_stepname.Text = d["stepname"].ToString();

            // The warning appears only for submitted rows whose auditstatus is 1 or -1. Editing is
            // still allowed after it.
            if (d["isdraft"].ToString() != "1")//如果已经提交过
            {
                if (d["auditstatus"].ToString() == "1" || d["auditstatus"].ToString() == "-1")//如果已经审批完成
                {
                    Helper.Result(this, "该投标已经审批完成，强制修改可能导致数据失真");
                }
            }

            // JavaScriptStringEncode escapes the list so that it stays inside the single-quoted
            // argument passed to restore().
            this.Page.RegisterStartupScript("restore", "<script>restore('" + HttpUtility.JavaScriptStringEncode(files_json) + "')</script>");
            // Relabels the submit button to show that it now saves changes to an existing record.
            this.submits.Text = "保存修改";
            #endregion
        }
        #endregion

    }
}
