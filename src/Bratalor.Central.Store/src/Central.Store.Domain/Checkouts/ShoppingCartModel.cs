namespace Bratalor.Central.Store.Domain.Checkouts
{
    public class ShoppingCartModel
    {
        /// <summary>
        /// The ISO code of the currency the cart is priced in
        /// </summary>
        public string Currency { get; set; }
        public List<ShoppingCartItemModel> Items { get; set; } = new();
        public decimal Total => Items.Sum(item => item.Total);
    }

    public class ShoppingCartItemModel
    {
        public string ProductId { get; set; }
        public string Name { get; set; }
        public decimal UnitPrice { get; set; }
        public int Quantity { get; set; }
        public decimal Total => UnitPrice * Quantity;
    }
}
