namespace AllaNia.Models
{
    public class PosParametre
    {
        public bool IngenicoYazarkasaKullan { get; set; }
        public string ING_CihazMarkasi { get; set; }
        public string ING_CihazModeli { get; set; }
        public string ING_ECRKayitNumarasi { get; set; }
        public string ING_SeriNo { get; set; }
        public string ING_SiparisNo { get; set; }
    }
}
