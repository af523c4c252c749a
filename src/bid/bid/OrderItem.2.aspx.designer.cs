namespace bid.bid
{
    public partial class OrderItem
    {
    }
}
