namespace bid.bid
{
    public partial class Add_target
    {
    }
}
