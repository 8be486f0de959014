using System.Data.SqlClient;

namespace AllaNia
{
    /// <summary>Records an error that a catch block caught. The form's SqlCommand has no connection
    /// in this program, so the record goes to the log; it never throws.</summary>
    public static class YKHata
    {
        public static void Kaydet(SqlCommand sorgu, string tarih, string form, string metod, string versiyon, string mesaj, string detay)
        {
            try
            {
                LogWriter.Instance.LogInfo("HATA " + tarih + " | " + form + " | " + metod + " | " + versiyon + " | " + mesaj + " | " + detay);
            }
            catch
            {
            }
        }
    }
}
