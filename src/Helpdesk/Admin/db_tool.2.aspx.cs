namespace Helpdesk.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;

    public partial class DB_Tool : AdmBase {
        protected void Page_Load(object sender, EventArgs e) {
            if(!IsPostBack){
                txt_alwayto.Text = Helper.GetWebconfig("alwaysentto");
                
            }
        }
     
        
        protected void btn_clear_ext_Click(object sender, EventArgs e) {
            string pathtemp = Server.MapPath(AppHelper.GetAppPath() + "temp");
            if (Directory.Exists(pathtemp)) {
                Directory.Delete(pathtemp, true);
            }
            if (!Directory.Exists(pathtemp)) {
                Directory.CreateDirectory(pathtemp);
            }

            Helper.Result(this, "操作成功");
        }

        protected void btn_del_ext_Click(object sender, EventArgs e) {
            string sql = GetTable();
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Refresh();
        }

        public string GetTable(){
            string des = System.IO.File.ReadAllText(Server.MapPath("~/app_data/keep_db.txt"));
           
            String sql="";
            SqlDataReader rdr = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
            string tablename = "";
            while(rdr.Read()) {
                tablename = rdr["name"].ToString().ToLower();
                if (des.Contains(tablename))
                {
                    continue;
                }
                sql += " truncate table " + tablename + " ; ";

            }
            return sql;
        }

        protected void btn_back_ext_Click(object sender, EventArgs e) {
            if (!Directory.Exists(Server.MapPath("../dbback"))) { //判断目录是否存在
                Directory.CreateDirectory(Server.MapPath("../dbback")); //创建目录
            }
          
            string back_path = "../dbback/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            SqlConnection con=new SqlConnection(Helper.GetCon());
            string dbname=con.Database;
            //sqlserver数据库备份的代码，可以行
            string bak_sql = " use "+dbname+"; backup database "+dbname+" to disk='" + Server.MapPath(back_path) + "'";
            DBHelper.Instance.ExeNonquery(bak_sql);

            Helper.Result(this, "操作成功,请保存数据库,请到服务器dbback文件夹下查看bak文件");
        }

        protected void btn_install_ext_Click(object sender, EventArgs e) {
            SqlConnection con=new SqlConnection(Helper.GetCon());
           
            string sqlfile =con.Database+ ".sql";
          
            try
            {
                using (StreamReader sr = new StreamReader(Server.MapPath("~/app_data/" + sqlfile)))
                {
                    con.Open();

                    while (!sr.EndOfStream)
                    {
                        StringBuilder sqlBuilder = new StringBuilder();
                        SqlCommand cmd = con.CreateCommand();
                       
                        // Read entire command
                        string lin;
                        while (!sr.EndOfStream)
                        {
                            lin = sr.ReadLine();
                            if (lin != null && lin.ToUpper().Trim().Equals("GO"))
                                break;
                            sqlBuilder.AppendLine(lin);
                        }

                        // And exec
                        cmd.CommandText = sqlBuilder.ToString();
                        cmd.CommandTimeout = 3000;
                        cmd.ExecuteNonQuery();
                    }
                }
                
                Helper.Result(this, "操作成功");
            }
            catch (Exception ex)
            {
                Response.Write(string.Format("An error occured: {0}", ex.ToString()));
            }
            finally
            {
                if (con != null)
                {
                    try
                    {
                        con.Close();
                        con.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Response.Write(string.Format("Could not close the connection.  Error was {0}", ex.ToString()));
                    }
                }
            }
        }
        protected void btn_alwayto_Click(object sender, EventArgs e) {
            Helper.UpdateWebconfig("alwaysentto", txt_alwayto.Text);
            
            Helper.Result(this, "操作成功");
        }
    
        protected void btn_clear2_Click(object sender, EventArgs e) {
            //清除某个日子前的所有预定
            string sql = " delete from book_booklist where begintime<'" + DateTime.Now.AddYears(-int.Parse(txt_year.Text)) + "'    ";
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }
      
    }
}
