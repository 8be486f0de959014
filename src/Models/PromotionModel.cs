namespace AllaNia.Models
{
    /// <summary>A promotion waiting for the next item sold; DepartmentSale attaches it and clears it.</summary>
    public class PromotionModel
    {
        public static PromotionModel Instance { get; } = new PromotionModel();

        public decimal Amount { get; set; }
        public string Message { get; set; }
        public int Type { get; set; }

        public void Clear()
        {
            Amount = 0;
            Message = null;
            Type = 0;
        }
    }
}
