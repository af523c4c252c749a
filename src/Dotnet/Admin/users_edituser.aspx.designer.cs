namespace Dotnet.Admin {

    public partial class Users_EditUser {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox username;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.PlaceHolder pl_pwd;

        protected global::System.Web.UI.WebControls.TextBox password;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox image_small;

        protected global::System.Web.UI.WebControls.TextBox image_big;

        protected global::System.Web.UI.WebControls.TextBox email;

        protected global::System.Web.UI.WebControls.TextBox department;

        protected global::System.Web.UI.WebControls.TextBox displayname;

        protected global::System.Web.UI.WebControls.TextBox tel;

        protected global::System.Web.UI.WebControls.TextBox office;

        protected global::System.Web.UI.WebControls.TextBox title;

        protected global::System.Web.UI.WebControls.TextBox mobile;

        protected global::System.Web.UI.WebControls.TextBox staffcode;

        protected global::System.Web.UI.WebControls.DropDownList sex;

        protected global::System.Web.UI.WebControls.TextBox fax;

        protected global::System.Web.UI.WebControls.TextBox intro;

        protected global::System.Web.UI.WebControls.Button update;

        protected global::System.Web.UI.WebControls.Button add;

        protected global::System.Web.UI.WebControls.Button del;

        protected global::System.Web.UI.WebControls.CheckBox ismgr;

        protected global::System.Web.UI.WebControls.CheckBox issec;

        protected global::System.Web.UI.WebControls.CheckBox isstaff;
    }
}
