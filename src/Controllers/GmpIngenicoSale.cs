namespace AllaNia.Controllers
{
    public class GmpIngenicoSale
    {
    }
}
