namespace AllaNia.Controllers
{
    public partial class GmpIngenicoSale
    {
    }
}
