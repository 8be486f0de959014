/*
 * Nests the enum in a class, so callers write GenelEnumlar2.CariTahsilatTipi.
 */
namespace AllaNia.Enums
{
    public class GenelEnumlar2
    {
        public enum CariTahsilatTipi
        {
            /// <summary>
            /// Explicit values fix each kind's integer, starting at zero.
            /// </summary>
            MusteriAvans = 0,
            KasaAvans = 1,
            KasaOdeme = 2,
            MusteriOdeme = 3,
            Atanmamıs = 4
        }
    }
}
