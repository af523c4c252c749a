namespace bid.bid
{
    public partial class process
    {
    }
}
