namespace AllaNia
{
    public static class Localization
    {
        public const string IncompleteTransactionDesc = "ÖKC'de tamamlanmamış işlem var. Yüklemek için Tamam, iptal etmek için İptal seçiniz.";
        public const string ProcDate = "İşlem Tarihi";
        public const string ProcTime = "İşlem Saati";
        public const string Total = "Toplam";
        public const string TotalTax = "Toplam KDV";
        public const string ItemTable = "Ürün Sayısı";
        public const string Item = "Ürün ";
        public const string Name = "Adı";
        public const string Barcode = "Barkod";
        public const string Amount = "Tutar";
        public const string OriginalAmount = "Orijinal Tutar";
        public const string Discount = "İndirim";
        public const string Save = "Artırım";
        public const string Count = "Miktar";
        public const string PaymentTable = "Ödeme Sayısı";
    }
}
