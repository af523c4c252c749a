namespace bid.bid
{
    public partial class Add_pay
    {
        protected global::System.Web.UI.WebControls.TextBox bidprice;

        protected global::System.Web.UI.WebControls.TextBox paymoney;

        protected global::System.Web.UI.WebControls.TextBox paydate;

        protected global::System.Web.UI.WebControls.TextBox reason;

        protected global::System.Web.UI.WebControls.TextBox note;

        protected global::System.Web.UI.WebControls.Button btn_add;
    }
}
