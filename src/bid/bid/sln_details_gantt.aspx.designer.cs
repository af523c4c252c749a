namespace bid.bid
{
    public partial class sln_details_gantt
    {
    }
}
