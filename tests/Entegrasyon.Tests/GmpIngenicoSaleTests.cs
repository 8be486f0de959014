/*
 * Tests drive GmpIngenicoSale on the form's UI thread against FiscalDevice, then check what
 * FiscalDevice records: receipts, the open transaction, paper lines and pairing state. The
 * constructor runs for every test and empties the device, binds the interface handle and pairs.
 * Run starts a watcher for the expected message box before making the call, because the call
 * blocks the UI thread until that modal box is closed. It then asserts that the box really
 * appeared. All tests share the "Form" collection's FormFixture, and parallel runs are disabled,
 * so no two tests touch the device at once.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AllaNia;
using AllaNia.Controllers;
using AllaNia.Models;
using Xunit;

namespace Entegrasyon.Tests
{
    /// <summary>GmpIngenicoSale used directly, as a caller does: interface set, paired, then sold
    /// through; it runs on the window's UI thread and each dialog is answered by the test.</summary>
    [Collection("Form")]
    public class GmpIngenicoSaleTests
    {
        private readonly FormFixture fixture;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test starts with its own
        /// GmpIngenicoSale and its own m_uniqueId.
        /// </summary>
        private readonly GmpIngenicoSale sale = new GmpIngenicoSale();

        public GmpIngenicoSaleTests(FormFixture fixture)
        {
            this.fixture = fixture;
            // Voiding first means pairing finds no open transaction, so it shows the success box
            // rather than the "tamamlanmamış işlem var" prompt.
            FormFixture.ClearDevice();
            sale.CurrentInterfaceAndActiveInterFaceEsleme(FiscalDevice.InterfaceHandle, 0);
            // A plain pairing returns false and shows the success box, which Run answers with OK.
            Assert.False(Run(() => sale.IngenicopEslesme("INGENICO", "IWE280", "JI20123456", "20123456", "000001"), "Eşleme İşlemi Başarı"));
        }

        /// <summary>Runs the call on the UI thread and answers the message box that holds the text.</summary>
        private T Run<T>(Func<T> call, string message = null, DialogResult answer = DialogResult.OK)
        {
            // The watcher must start before the call, because fixture.Ui does not return until the
            // modal box is closed, and only this other thread can close it.
            Task<bool> dialog = message == null ? null : FormFixture.AnswerMessage(message, answer);
            T result = fixture.Ui(call);
            // Result waits for the watcher and is false when no matching box became visible within
            // Answer's 15-second default, which fails the test.
            Assert.True(dialog == null || dialog.Result);
            return result;
        }

        private void Run(Action call)
        {
            fixture.Ui(call);
        }

        private static DataTable Items()
        {
            // Two rows of 1500 and 1000, so the receipt totals 2500, the amount the table tests
            // pay; Kisim 1 and 2 come back as DeptIndex 0 and 1.
            return FormFixture.Items(new object[] { "EKMEK", 1500u, 1, 20 }, new object[] { "SU", 1000u, 2, 10 });
        }

        private static ST_ITEM Item(string name, uint amount)
        {
            // Currency 949 is CURRENCY_TL in ECurrency, and count 1 sells a single piece at the
            // given amount.
            return new ST_ITEM { type = 1, name = name, amount = amount, count = 1, currency = 949 };
        }

        private static string Payments(FiscalDevice.Transaction receipt)
        {
            // Writes each payment as type:amount, so one cash payment of 2500 reads "1:2500"; the
            // types are EPaymentTypes numbers, such as 4 for a credit card.
            return string.Join(",", receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount));
        }

        [Fact]
        public void IngenicopEslesme_PairsAndWritesTheProcessState()
        {
            FiscalDevice.Paired = false;
            // Clearing the flag and the tag means the asserts below see only what this pairing
            // writes.
            FiscalDevice.Tlv.Remove(0xDFED54);

            Assert.False(Run(() => sale.IngenicopEslesme("INGENICO", "IWE280", "JI20123456", "20123456", "000002"), "Eşleme İşlemi Başarı"));

            Assert.True(FiscalDevice.Paired);
            Assert.Equal("000002", FiscalDevice.PairedDevice.szProcOrderNumber);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x10, 0x00, 0x10, 0x00 }, FiscalDevice.Tlv[0xDFED54]);
            Assert.Equal(new byte[24], sale.m_uniqueId);
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void IngenicopEslesme_WithATransactionOpen_OkReloadsCancelVoids()
        {
            ulong handle = FormFixture.OpenReceipt(700, 0);
            Task<bool> success = FormFixture.AnswerMessage("Eşleme İşlemi Başarı", DialogResult.OK);
            // With a receipt of 700 left open and unpaid, OK on the prompt makes the call return
            // true and still show the success box, and the receipt is taken back under its old
            // handle.
            Assert.True(Run(() => sale.IngenicopEslesme("INGENICO", "IWE280", "JI20123456", "20123456", "000001"), "tamamlanmamış işlem var", DialogResult.OK));
            Assert.True(success.Result);
            Assert.Equal(handle, FiscalDevice.Open.Handle);

            // Cancel on the same prompt voids the receipt instead, and the call returns false.
            Assert.False(Run(() => sale.IngenicopEslesme("INGENICO", "IWE280", "JI20123456", "20123456", "000001"), "tamamlanmamış işlem var", DialogResult.Cancel));
            Assert.Null(FiscalDevice.Open);
            Assert.True(FiscalDevice.Receipts.Last().Voided);
        }

        [Fact]
        public void Satis_SellsAnItemPaidInCashOrByCard()
        {
            // The cash sale returns null and the card sale returns 0; the first receipt is in
            // department 1, paid as type 1, and the second is in department 0, paid as type 4
            // through "BANKA A".
            Assert.Null(Run(() => sale.Satis(1, "ÇAY", "", 500, 2)));
            FiscalDevice.Transaction cash = FiscalDevice.Receipts.Last();
            Assert.Equal(0u, Run(() => sale.Satis(2, "KAHVE", "", 900, 1)));
            FiscalDevice.Transaction card = FiscalDevice.Receipts.Last();

            Assert.True(cash.Finished && card.Finished);
            Assert.Equal("ÇAY:1:500 1:500", cash.Items.Single().Name + ":" + cash.Items.Single().DeptIndex + ":" + cash.Total + " " + Payments(cash));
            Assert.Equal("KAHVE:0:900 4:900 BANKA A", card.Items.Single().Name + ":" + card.Items.Single().DeptIndex + ":" + card.Total + " " + Payments(card) + " " + card.Payments[0].stBankPayment.bankName);
        }

        [Fact]
        public void OdemeAl_SellsTheCountInTheDepartmentAndPaysInCash()
        {
            // The change line traces the amounts: 1500 paid against a total of 1200 leaves 300,
            // printed in hundredths as 3.00.
            Run(() => sale.OdemeAl(1200, 2, 3, 1500));

            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal("Stok Isim:2:2:1200", receipt.Items.Single().Name + ":" + receipt.Items.Single().DeptIndex + ":" + receipt.Items.Single().ItemCount + ":" + receipt.Total);
            Assert.Equal("1:1500", Payments(receipt));
            Assert.Contains(FiscalDevice.Paper, l => l.StartsWith("PARA ÜSTÜ") && l.EndsWith("3.00"));
        }

        [Fact]
        public void Satis_TheFixedItemPaidInCash()
        {
            Run(() => sale.Satis());

            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal("UrunAdi:5 1:5", receipt.Items.Single().Name + ":" + receipt.Total + " " + Payments(receipt));
        }

        [Fact]
        public void Satis_TheTableThroughTheBatchPaidInCashOrByCard()
        {
            // The id made here goes into the cash sale and comes back as that receipt's UniqueId
            // in hex; the card sale passes no id.
            string uniqid = Run(() => sale.Create_UNIQ());
            Run(() => { uint? error; return sale.Satis(Items(), out error, 2500, 0, 0, uniqid); }, "Satış kısmı");
            FiscalDevice.Transaction cash = FiscalDevice.Receipts.Last();
            Run(() => { uint? error; return sale.Satis(Items(), out error, 0, 2500); }, "Satış kısmı");
            FiscalDevice.Transaction card = FiscalDevice.Receipts.Last();

            Assert.True(cash.Finished && card.Finished);
            Assert.Equal(uniqid, FormFixture.Hex(cash.UniqueId));
            Assert.Equal("EKMEK:0,SU:1", string.Join(",", cash.Items.Select(i => i.Name + ":" + i.DeptIndex)));
            Assert.Equal("1:2500", Payments(cash));
            Assert.Equal("4:2500", Payments(card));
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void Satis_TheTableThroughTheBatchAfterAShortOneIsVoided()
        {
            // Paying 1000 of 2500 returns ERR_PAYMENT_NOT_COMPLETED and leaves the receipt open;
            // FisIptal voids it, so the full payment of 2500 below starts a new receipt and
            // returns 0.
            Assert.Equal(FiscalDevice.ERR_PAYMENT_NOT_COMPLETED, Run(() => { uint? error; sale.Satis(Items(), out error, 1000, 0); return error; }, "Satış kısmı"));
            Run(() => sale.FisIptal());

            Assert.Equal(0u, Run(() => { uint? error; sale.Satis(Items(), out error, 2500, 0); return error; }, "Satış kısmı"));
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal("1:2500", Payments(receipt));
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void KisimClick_AraToplam_IslemIptal_KrediKarti_OnOneReceipt()
        {
            Run(() => sale.KisimClick(Item("ÇAY", 1000)));
            // The first KisimClick opens the receipt and stores the device's handle in the static
            // ActiveTransactionHandle.
            Assert.Equal(FiscalDevice.Open.Handle, GmpIngenicoSale.ActiveTransactionHandle);
            Run(() => sale.KisimClick(Item("SİMİT", 500)));
            // The subtotal is 1000 plus 500, printed as 15.00.
            Run(() => sale.AraToplam());
            Assert.EndsWith("15.00", FiscalDevice.Paper.Last());
            Assert.StartsWith("ARA TOPLAM", FiscalDevice.Paper.Last());
            // Cancelling the second item takes 500 off, so a card payment of 1000 closes the
            // receipt.
            Run(() => sale.IslemIptal(2));

            Assert.Equal(0u, Run(() => sale.KrediKartı(1000)));

            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal(500u, receipt.ItemCancel);
            Assert.Equal("4:1000", Payments(receipt));
        }

        [Fact]
        public void FisIptal_VoidsTheOpenReceipt()
        {
            Run(() => sale.KisimClick(Item("ÇAY", 1000)));

            Run(() => sale.FisIptal());

            Assert.Null(FiscalDevice.Open);
            Assert.True(FiscalDevice.Receipts.Last().Voided);
        }

        [Fact]
        public void DigerOdeme_PaysTheItemsWithTheGivenType()
        {
            // Both items, 2500 in all, are paid as type 8, PAYMENT_YEMEKCEKI.
            uint? error = Run(() => { uint? e; sale.DigerOdeme(EPaymentTypes.PAYMENT_YEMEKCEKI, Items(), 0, out e); return e; });

            Assert.Equal(0u, error);
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal("8:2500", Payments(receipt));
        }

        [Fact]
        public void BilgiFisi_InCashOrOnVeresiye()
        {
            // The first call gives an invoice receipt paid 1500 in cash; the second pays the full
            // 2500 as type 19, PAYMENT_ACIK_HESAP.
            Run(() => { uint? e; return sale.BilgiFisi(false, 1, 1000, 500, "F100", "12345678901", "", DateTime.Today, Items(), out e, 0, true, false); });
            FiscalDevice.Transaction cash = FiscalDevice.Receipts.Last();
            Run(() => { uint? e; return sale.BilgiFisi(false, 1, 0, 0, "F101", "", "1234567890", DateTime.Today, Items(), out e, 0, false, true); });
            FiscalDevice.Transaction veresiye = FiscalDevice.Receipts.Last();

            Assert.Equal("TInvoice 1500 1:1500", cash.Type + " " + cash.Invoice + " " + Payments(cash));
            Assert.Equal("TInvoice 2500 19:2500", veresiye.Type + " " + veresiye.Total + " " + Payments(veresiye));
            Assert.True(cash.Finished && veresiye.Finished);

            // Reusing the unique id of a finished receipt makes BilgiFisi return
            // ERR_NO_TRANSACTION and add no receipt.
            Array.Copy(cash.UniqueId, sale.m_uniqueId, 24);
            Assert.Equal(FiscalDevice.ERR_NO_TRANSACTION, Run(() => { uint? e; sale.BilgiFisi(false, 1, 1000, 0, "F102", "12345678901", "", DateTime.Today, Items(), out e, 0, true, false); return e; }));
            Assert.Equal(veresiye, FiscalDevice.Receipts.Last());
        }

        [Fact]
        public void KisimClick_BeforePairingStopsAtTheStart()
        {
            // A fresh instance has no interface handle or pairing set, and the call only writes a
            // log line ending in KisimClick 96.
            Run(() => new GmpIngenicoSale().KisimClick(Item("ÇAY", 1000)));

            Assert.EndsWith(" KisimClick 96", System.IO.File.ReadAllLines(LogWriter.Instance.DosyaYolu).Last());
        }

        [Fact]
        public void Fonksiyonlar_PrintsTheReportAndRefundsThroughTheChosenBank()
        {
            // Functions 3 and 28 match X_RAPOR and BANKA_IPTAL in FunctionFlags; the refund opens
            // FrmBankaIptal, and its three values are printed on the line before the last.
            Run(() => sale.Fonksiyonlar(3, DateTime.Today, DateTime.Today, "", "", "", "", "", false, "1234"));
            Assert.Contains("==== X RAPORU ====", FiscalDevice.Paper);

            // The watcher starts before the call, as in Run, because the refund dialog is modal.
            Task<bool> refund = FormFixture.Answer(f => f is FrmBankaIptal, f =>
            {
                FrmBankaIptal dialog = (FrmBankaIptal)f;
                dialog.txtBatchNo.Text = "7";
                dialog.txtStanNo.Text = "88";
                dialog.txtTerminalNo.Text = "T9";
                dialog.btnTamam.PerformClick();
            });
            Run(() => sale.Fonksiyonlar(28, DateTime.Today, DateTime.Today, "", "", "", "", "", false, "1234"));
            Assert.True(refund.Result);
            Assert.Equal("BATCH NO: 7  STAN NO: 88  TERMİNAL NO: T9", FiscalDevice.Paper[FiscalDevice.Paper.Count - 2]);
        }

        [Fact]
        public void UNIQ_GivesANewIdAndGETUniqIDListsTheFinishedReceipts()
        {
            // Each id is 48 hex digits, the 24 bytes of a unique id, and two calls give different
            // ids; GETUniqID then includes the id of the finished sale.
            string first = Run(() => sale.UNIQ(true));
            string second = Run(() => sale.Create_UNIQ());
            Run(() => sale.Satis(1, "ÇAY", "", 500, 1));

            Assert.Matches("^[0-9A-F]{48}$", first);
            Assert.NotEqual(first, second);
            Assert.Contains(FormFixture.Hex(FiscalDevice.Receipts.Last().UniqueId), Run(() => sale.GETUniqID()));
            Assert.Matches("^[0-9A-F]{48}$", Run(() => sale.Create_UNIQ()));
        }

        [Fact]
        public void GMP_AscToBcd_PacksTheDigits()
        {
            // Each byte holds two digits, the first in the high half, so "12" becomes 0x12; only
            // the first three bytes are checked.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, sale.GMP_AscToBcd("123456").Take(3));
        }

        [Fact]
        public void Satis_WithAnIdAlreadyInTheListSellsNothing()
        {
            Run(() => sale.Satis(1, "ÇAY", "", 500, 1));
            int receipts = FiscalDevice.Receipts.Count;
            // Copying the finished receipt's id into m_uniqueId makes the next sale reuse it, and
            // the device then opens and records nothing.
            Array.Copy(FiscalDevice.Receipts.Last().UniqueId, sale.m_uniqueId, 24);

            Run(() => sale.Satis(1, "ÇAY", "", 500, 1));

            Assert.Equal(receipts, FiscalDevice.Receipts.Count);
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void KrediKarti_OverTheAmountDueFailsAndLeavesTheReceiptOpen()
        {
            Run(() => sale.KisimClick(Item("ÇAY", 1000)));

            // 5000 is above the 1000 due, so the call returns ERR_AMOUNT_EXCEEDS and the receipt
            // stays open with nothing paid.
            Assert.Equal(FiscalDevice.ERR_AMOUNT_EXCEEDS, Run(() => sale.KrediKartı(5000)));

            Assert.NotNull(FiscalDevice.Open);
            Assert.Equal(0u, FiscalDevice.Open.Paid);
        }
    }
}
