using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    /// <summary>
    /// Treats two departments as equal when their lowercased names match; two null names are also
    /// equal.
    /// </summary>
    internal class DeptComparer : IEqualityComparer<Dept> { 
        public bool Equals(Dept x, Dept y)
        {
            return x.Name?.ToLower() == y.Name?.ToLower() ;
        }

        //定义哈希算法

        public int GetHashCode(Dept dept)
        {
            return dept.Name == null ? 0 : dept.Name.GetHashCode();
        }

    }
    /// <summary>
    /// Wraps a department name so the comparer can apply to it during de-duplication.
    /// </summary>
    public class Dept
    {
        public Dept(string name)
        {
            this.Name = name;
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    public partial class Users_Imports_AD_Dept : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
                     
        }

        /// <summary>
        /// Reads AD users through ADHelper.SearchAdUsers(""), collects their departments and
        /// removes duplicates by name. Each department not already in users_dept is inserted as a
        /// top-level row with parentid 0. Re-running the import adds only names not yet present.
        /// </summary>
        protected void btn_import_Click(object sender, EventArgs e)
        {
            List<ADUserInfo> list = ADHelper.SearchAdUsers("");
           
            List<Dept> listDept = new List<Dept>();//不重复的
            
            foreach (var item in list) {
                //获取所有的部门，之后用LINQ方式去重
                listDept.Add(new Dept(item.Department ));            
            }
            // Distinct is lazy, so it is evaluated inside the loop below and keeps the first
            // occurrence of each name.
            var listNoDuplicates = listDept.Distinct(new DeptComparer());
            // One connection and command serve every insert. The finally block closes the
            // connection even if an insert throws partway through.
            SqlConnection conn=new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Gives each statement up to 900 seconds.
            cmd.CommandTimeout = 900;
            conn.Open();
            try
            {
                 foreach (var dept in listNoDuplicates)
                {
                    cmd.CommandText = @" 
                if(not exists( select * from users_dept where catname=@catname ))
                begin  
                   INSERT INTO users_dept(catname,parentid)
                   values(@catname,0) 
                end 
               ";
                    cmd.Parameters.AddWithValue("@catname", dept.Name);
                    cmd.ExecuteNonQuery();
                    // The command is reused, so the parameter must be cleared. Otherwise the next
                    // AddWithValue would add a second @catname.
                    cmd.Parameters.Clear();      

                }
            }
            finally
            {
                conn.Close();
            }
            Helper.Result(this, "操作成功，重新打开‘部门管理’链接可以看到效果");
        }
    }
}
