/*
 * Drives the running form end to end through its remote jobs. Most tests build a kAction that
 * names a job in s_Islem, send it with fixture.Send, and check the returned kResponse against the
 * receipts, printed paper and pairing state that FiscalDevice records. All tests share one form
 * through the "Form" collection fixture, so xUnit runs them one at a time. A test that changes a
 * shared text box puts it back before it ends. Amounts are whole numbers in the smallest unit, and
 * most sale tests build on the Items() total of 1500 + 1000 = 2500. The last two tests stop and
 * restart the listener on port 5010, once in this process and once in a separately started
 * program.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using System.Xml.Linq;
using AllaNia.Enums;
using AllaNia.Models;
using IDDAL.RemoteIngenico;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Entegrasyon.Tests
{
    /// <summary>The master's jobs, sent through cTransfer to the running form.</summary>
    [Collection("Form")]
    public class RemoteJobsTests
    {
        private readonly FormFixture fixture;

        public RemoteJobsTests(FormFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new instance for every test, so device state left by an earlier test
            // is cleared before each one, while the form itself keeps running.
            FormFixture.ClearDevice();
        }

        private static kAction Action(string job)
        {
            return new kAction { s_Islem = job };
        }

        private static DataTable Items()
        {
            // Two rows, EKMEK at 1500 and SU at 1000, so a sale from this table totals 2500. The
            // receipts built from it are expected to put the rows, whose last column holds 20 and
            // 10, in departments 0 and 1.
            return FormFixture.Items(new object[] { "EKMEK", 1500u, 1, 20 }, new object[] { "SU", 1000u, 2, 10 });
        }

        [Fact]
        public void Load_PairsWritesThePaymentListAndGoesToTheTray()
        {
            // A fresh folder under the temp path, so the payment-list file read below can only
            // have come from this Load.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Cleared first, so the assertion below shows that this Load did the pairing.
            FiscalDevice.Paired = false;

            fixture.Send(new kAction { s_Islem = "Load", DosyaYolu = folder });

            Assert.True(FiscalDevice.Paired);
            Assert.Equal("IWE280", FiscalDevice.PairedDevice.szExternalDeviceModel);
            JArray list = JArray.Parse(File.ReadAllText(Path.Combine(folder, "İngenico Ödeme Listesi.json")));
            Assert.Equal(new[] { "62 BANKA A BANKA", "46 BANKA B BANKA", "4097 YEMEK KARTI APP" }, list.Select(o => o["ID"] + " " + o["Adi"] + " " + o["Tip"]));
            // The button is read on the UI thread and is expected to be enabled once pairing
            // succeeds.
            Assert.True(fixture.Ui(() => fixture.Control<DevExpress.XtraEditors.SimpleButton>("btnTamamla").Enabled));
            // Load leaves the window in the tray, so a double click on the tray icon brings it
            // back for the tests that follow.
            fixture.Call("notifyIcon1_DoubleClick", null, EventArgs.Empty);
        }

        [Fact]
        public void Load_IntoAMissingFolderLogsTheError()
        {
            // The folder is never created, so writing the payment list into it fails.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            fixture.Send(new kAction { s_Islem = "Load", DosyaYolu = folder });

            // The failure is not thrown back to the caller; instead the log file gets a line
            // naming GetAllBank together with the folder path.
            Assert.Contains(File.ReadAllLines(AllaNia.LogWriter.Instance.DosyaYolu), l => l.Contains("GetAllBank") && l.Contains(folder));
            fixture.Call("notifyIcon1_DoubleClick", null, EventArgs.Empty);
        }

        [Fact]
        public void Load_WithoutSicilNoDoesNotPair()
        {
            TextBox sicilNo = fixture.Control<TextBox>("txtSicilNo");
            // An empty Sicil No alone must keep Load from pairing.
            fixture.Ui(() => sicilNo.Text = "");
            FiscalDevice.Paired = false;
            try
            {
                fixture.Send(new kAction { s_Islem = "Load", DosyaYolu = Path.GetTempPath() });
                Assert.False(FiscalDevice.Paired);
            }
            finally
            {
                // Restored even when an assertion fails, because later pairing tests and the
                // restart test expect this value.
                fixture.Ui(() => sicilNo.Text = "JI20123456");
            }
        }

        [Fact]
        public void UNIQ_AnswersANewReceiptId()
        {
            kResponse first = fixture.Send(Action("UNIQ"));
            kResponse second = fixture.Send(Action("UNIQ"));

            Assert.Equal(0u, first.s_Result);
            // 48 upper-case hex characters, the hex form of 24 bytes; two calls must not give the
            // same id.
            Assert.Matches("^[0-9A-F]{48}$", first.uniqid);
            Assert.NotEqual(first.uniqid, second.uniqid);
            // Asking for an id opens no receipt on the device.
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void ParcaliOdeme_SellsTakesTheDiscountAndPaysCashAndCard()
        {
            // The id from UNIQ is passed in and must come back as the receipt's UniqueId.
            string uniqid = fixture.Send(Action("UNIQ")).uniqid;

            // Worked totals: 2500 of items minus the 50 discount gives 2450, paid as 1000 from
            // NakitToplam and 1450 from KrediToplam, so the payments exactly cover the total.
            kResponse response = fixture.Send(new kAction { s_Islem = "ParcaliOdeme", dataTable = Items(), ParcaliToplamIndirim = 50, NakitToplam = 1000, KrediToplam = 1450, uniqid = uniqid });

            Assert.Equal(0u, response.s_Result);
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.Equal(uniqid, FormFixture.Hex(receipt.UniqueId));
            Assert.True(receipt.Finished);
            Assert.Equal(new byte[] { 0, 1 }, receipt.Items.Select(i => i.DeptIndex));
            Assert.Equal(2450u, receipt.Total);
            // NakitToplam is recorded as payment type 1 and KrediToplam as type 4.
            Assert.Equal(new[] { "1:1000", "4:1450" }, receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount));
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void ParcaliOdeme_WithARowWithoutAnAmountAnswersTheError()
        {
            // The only row has a DBNull amount, and the job is expected to answer with an error
            // code rather than fail the program.
            kResponse response = fixture.Send(new kAction { s_Islem = "ParcaliOdeme", dataTable = FormFixture.Items(new object[] { "EKMEK", DBNull.Value, 1, 20 }), NakitToplam = 1500 });

            // s_Result is nullable, and a null would mean no result was set, so the test requires
            // both a value and a non-zero one.
            Assert.NotNull(response.s_Result);
            Assert.NotEqual(0u, response.s_Result);
        }

        [Fact]
        public void ParcaliOdemeBatch_PaysRowByRowThroughTheBatch()
        {
            // Load first, so that the device's payment applications, 46 and 4097 among them, are
            // known when OdemeID picks them.
            fixture.Send(new kAction { s_Islem = "Load", DosyaYolu = Path.GetTempPath() });
            DataTable payments = new DataTable();
            payments.Columns.Add("OdemeTuru", typeof(string));
            payments.Columns.Add("Tutar", typeof(uint));
            payments.Columns.Add("OdemeID", typeof(int));
            // Rows of 500 + 1000 + 600 + 400 = 2500, exactly the Items() total. OdemeTuru picks
            // the kind of payment and OdemeID the application, with 0 where none applies.
            payments.Rows.Add("Nakit", 500u, 0);
            payments.Rows.Add("Kredi Kartı", 1000u, 46);
            payments.Rows.Add("Yemek Çeki", 600u, 4097);
            payments.Rows.Add("Veresiye", 400u, 0);

            kResponse response = fixture.Send(new kAction { s_Islem = "ParcaliOdemeBatch", dataTable = Items(), IngenicoParcaliOdeme = payments });

            Assert.Equal(0u, response.s_Result);
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            // There is no UNIQ call here: the batch job answers its own id in uniqid, and that id
            // must match the receipt.
            Assert.Equal(response.uniqid, FormFixture.Hex(receipt.UniqueId));
            Assert.Equal(new byte[] { 0, 1 }, receipt.Items.Select(i => i.DeptIndex));
            // Expected mapping: Nakit to type 1, Kredi Kartı to 3 with application 46's bank name,
            // Yemek Çeki to 8 with 4097's name, and Veresiye to 19. Rows with OdemeID 0 leave
            // bankName empty.
            Assert.Equal(new[] { "1:500:", "3:1000:BANKA B", "8:600:YEMEK KARTI", "19:400:" }, receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount + ":" + p.stBankPayment.bankName));
            ListView batch = fixture.Control<ListView>("m_listBatchCommand");
            ListBox ticket = fixture.Control<ListBox>("m_listTransaction");
            // The form's batch list and ticket list, read on the UI thread, show that the payments
            // went through the batch commands and that the printed ticket carries the answered id.
            Assert.Contains("prepare_Payment", fixture.Ui(() => batch.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));
            Assert.Contains("UNIQUE ID        : " + response.uniqid, fixture.Ui(() => ticket.Items.Cast<string>().ToArray()));
        }

        [Fact]
        public void ParcaliOdemeBatch_VoidsTheReceiptWhenACommandFails()
        {
            DataTable payments = new DataTable();
            payments.Columns.Add("OdemeTuru", typeof(string));
            payments.Columns.Add("Tutar", typeof(uint));
            payments.Columns.Add("OdemeID", typeof(int));
            // 999 is not in the payment list, and this single row covers the whole 2500.
            payments.Rows.Add("Yemek Çeki", 2500u, 999);

            kResponse response = fixture.Send(new kAction { s_Islem = "ParcaliOdemeBatch", dataTable = Items(), IngenicoParcaliOdeme = payments });

            // The device's error code and message come back in the response, and the half-built
            // receipt is voided instead of left open.
            Assert.Equal(FiscalDevice.ERR_PAYMENT_APP_NOT_FOUND, response.s_Result);
            Assert.Contains("Ödeme uygulaması bulunamadı", response.errorMessage);
            Assert.True(FiscalDevice.Receipts.Last().Voided);
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void BilgiFisi_IssuesAnInvoicePaidInCashAndByCard()
        {
            // Tip "1" with a TCKN and tahsilat set gives a 2500 invoice, paid 1000 from
            // NakitToplam and 1500 from KrediToplam.
            kResponse response = fixture.Send(new kAction { s_Islem = "BilgiFisi", Tip = "1", FaturaNo = "A123", tckNo = "12345678901", dataTable = Items(), NakitToplam = 1000, KrediToplam = 1500, tahsilat = true });

            // Unlike the other sale jobs, BilgiFisi leaves s_Result unset when it succeeds.
            Assert.Null(response.s_Result);
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal(TTicketType.TInvoice, receipt.Type);
            Assert.Equal(2500u, receipt.Invoice);
            Assert.Equal(new[] { "1:1000", "4:1500" }, receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount));
            Assert.Equal(response.uniqid, FormFixture.Hex(receipt.UniqueId));
            // The invoice number and the TCKN are printed together on one line of the paper
            // record.
            Assert.Contains(FiscalDevice.Paper, l => l.StartsWith("FATURA NO: A123  TCKN: 12345678901"));
        }

        [Fact]
        public void BilgiFisi_OnVeresiyeSellsOnOpenAccount()
        {
            // Tip "0" with a VKN and veresiye set, and no cash or card totals given.
            fixture.Send(new kAction { s_Islem = "BilgiFisi", Tip = "0", FaturaNo = "A124", vknNo = "1234567890", dataTable = Items(), veresiye = true });

            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.True(receipt.Finished);
            Assert.Equal(TTicketType.TInvoice, receipt.Type);
            // The whole 2500 goes to payment type 19, the same type the batch test expects for
            // Veresiye.
            Assert.Equal(new[] { "19:2500" }, receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount));
        }

        [Fact]
        public void DigerOdeme_SellsTheItemsOnOpenAccount()
        {
            string uniqid = fixture.Send(Action("UNIQ")).uniqid;

            // No cash or card totals are given, so the 2450 left after the 50 discount goes wholly
            // to type 19.
            kResponse response = fixture.Send(new kAction { s_Islem = "DigerOdeme", dataTable = Items(), ParcaliToplamIndirim = 50, uniqid = uniqid });

            Assert.Equal(0u, response.s_Result);
            FiscalDevice.Transaction receipt = FiscalDevice.Receipts.Last();
            Assert.Equal(uniqid, FormFixture.Hex(receipt.UniqueId));
            Assert.True(receipt.Finished);
            Assert.Equal(new[] { "19:2450" }, receipt.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount));
        }

        [Fact]
        public void CariHesapTahsilati_KasaAvansMusteriAvansAndKasaOdeme()
        {
            // Each of the three jobs finishes its own receipt, so Receipts.Last() is read right
            // after each send, before the next send adds another.
            fixture.Send(new kAction { s_Islem = "CariHesapTahsilati", cariTahsilatTipi = GenelEnumlar2.CariTahsilatTipi.KasaAvans, CariTahsilatToplami = 1000 });
            FiscalDevice.Transaction kasaAvans = FiscalDevice.Receipts.Last();
            // With NakitOrKredi true this advance is paid as type 4; the name and TCKN are printed
            // on the paper.
            fixture.Send(new kAction { s_Islem = "CariHesapTahsilati", cariTahsilatTipi = GenelEnumlar2.CariTahsilatTipi.MusteriAvans, CariTahsilatToplami = 2000, NakitOrKredi = true, MusteriAdSoyadUnvan = "AYŞE YILMAZ", tckNo = "12345678901", vknNo = "" });
            FiscalDevice.Transaction musteriAvans = FiscalDevice.Receipts.Last();
            kResponse response = fixture.Send(new kAction { s_Islem = "CariHesapTahsilati", cariTahsilatTipi = GenelEnumlar2.CariTahsilatTipi.KasaOdeme, CariTahsilatToplami = 300 });
            FiscalDevice.Transaction kasaOdeme = FiscalDevice.Receipts.Last();

            Assert.Equal(0u, response.s_Result);
            // Each string reads Type, KasaAvans, KasaPayment and then the payments. KasaAvans is
            // set only by the first job and KasaPayment only by the third, and each job is paid in
            // full.
            Assert.Equal("TKasaAvans 1000 0 1:1000", kasaAvans.Type + " " + kasaAvans.KasaAvans + " " + kasaAvans.KasaPayment + " " + string.Join(",", kasaAvans.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount)));
            Assert.Equal("TAvans 2000 0 4:2000", musteriAvans.Type + " " + musteriAvans.KasaAvans + " " + musteriAvans.KasaPayment + " " + string.Join(",", musteriAvans.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount)));
            Assert.Equal("TPayment 0 300 1:300", kasaOdeme.Type + " " + kasaOdeme.KasaAvans + " " + kasaOdeme.KasaPayment + " " + string.Join(",", kasaOdeme.Payments.Select(p => p.typeOfPayment + ":" + p.payAmount)));
            Assert.True(kasaAvans.Finished && musteriAvans.Finished && kasaOdeme.Finished);
            Assert.Contains(FiscalDevice.Paper, l => l.Contains("AVANS AYŞE YILMAZ TCKN: 12345678901"));
        }

        [Fact]
        public void InvalidHandleStart_TakesOverTheOpenReceiptAndFisKapatClosesIt()
        {
            // A receipt opened directly on the device with 1200 and 1200, so the form does not yet
            // hold its handle.
            ulong handle = FormFixture.OpenReceipt(1200, 1200);

            fixture.Send(Action("InvalidHandleStart"));
            // After InvalidHandleStart the form holds the device's handle in the static
            // ActiveTransactionHandle.
            Assert.Equal(handle, AllaNia.FrmIngenico.ActiveTransactionHandle);
            kResponse response = fixture.Send(Action("FisKapat"));

            Assert.Equal(0u, response.s_Result);
            Assert.Null(FiscalDevice.Open);
            Assert.True(FiscalDevice.Receipts.Last().Finished);
            // Closing the receipt puts the held handle back to 0.
            Assert.Equal(0ul, AllaNia.FrmIngenico.ActiveTransactionHandle);
        }

        [Fact]
        public void HandleYenileme_TakesOverTheOpenReceiptAndFisIptalVoidsIt()
        {
            // Opened with 800 and 0 and left unfinished, for HandleYenileme to take over.
            ulong handle = FormFixture.OpenReceipt(800, 0);

            fixture.Send(Action("HandleYenileme"));
            Assert.Equal(handle, AllaNia.FrmIngenico.ActiveTransactionHandle);
            fixture.Send(Action("FisIptal"));

            Assert.Null(FiscalDevice.Open);
            Assert.True(FiscalDevice.Receipts.Last().Voided);
            Assert.Contains(FiscalDevice.Paper, l => l.StartsWith("*** FİŞ İPTAL ***"));
        }

        [Fact]
        public void HarmlessMistakes_AnswerTheDeviceCodeAndTheProgramGoesOn()
        {
            // With no receipt open, FisIptal answers the device's ERR_NO_TRANSACTION code and the
            // program keeps running.
            Assert.Equal(FiscalDevice.ERR_NO_TRANSACTION, fixture.Send(Action("FisIptal")).s_Result);

            // Opened with 1200 and 500 instead of 1200 and 1200, so FisKapat answers
            // ERR_PAYMENT_NOT_COMPLETED and the receipt stays open.
            FormFixture.OpenReceipt(1200, 500);
            fixture.Send(Action("InvalidHandleStart"));
            Assert.Equal(FiscalDevice.ERR_PAYMENT_NOT_COMPLETED, fixture.Send(Action("FisKapat")).s_Result);
            Assert.NotNull(FiscalDevice.Open);

            // The same receipt can still be voided afterwards, which leaves nothing open.
            Assert.Equal(0u, fixture.Send(Action("FisIptal")).s_Result);
            Assert.Null(FiscalDevice.Open);
        }

        [Fact]
        public void CloseEntegration_SavesTheSettingsAndStopsListening()
        {
            // A changed value that only the save on close can carry over to the next start.
            fixture.Ui(() => fixture.Control<TextBox>("txtTimeout").Text = "12000");

            fixture.Send(Action("CloseEntegration"));
            // CloseEntegration disposes the form by itself; the test polls for up to 10 seconds.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => fixture.Form.IsDisposed, 10000));
            // Nothing accepts connections on port 5010 any more.
            Assert.Throws<SocketException>(() => new TcpClient("localhost", 5010));
            // A fresh instance of the program's internal Settings class (nonPublic is true) reads
            // what was saved to disk, not what the old form held in memory.
            System.Configuration.ApplicationSettingsBase saved = (System.Configuration.ApplicationSettingsBase)Activator.CreateInstance(typeof(AllaNia.FrmIngenico).Assembly.GetType("AllaNia.Properties.Settings"), true);
            Assert.Equal("12000", saved["Timeout"]);
            // Starts a new form. The checks below show that it read back Timeout and Sicil No and
            // answers jobs again.
            fixture.Start();

            Assert.Equal("12000", fixture.Ui(() => fixture.Control<TextBox>("txtTimeout").Text));
            Assert.Equal("JI20123456", fixture.Ui(() => fixture.Control<TextBox>("txtSicilNo").Text));
            Assert.Equal(0u, fixture.Send(Action("UNIQ")).s_Result);
        }

        [Fact]
        public void CloseEntegration_AfterTheTray_EndsTheProgramsOwnProcess()
        {
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Dictionary<string, string> values = new Dictionary<string, string> { ["Model"] = "IWE280", ["SicilNo"] = "JI20123456", ["Timeout"] = "10000" };
            Process program = null;
            // The in-process form stops listening so that the separate program can take port 5010.
            fixture.Ui(() => fixture.Form.StopListen());
            try
            {
                // The first start and close leaves the settings file in the program's own data folder.
                program = Start(data);
                fixture.Send(Action("CloseEntegration"));
                Assert.True(program.WaitForExit(10000));
                // Single() requires exactly one user.config under the data folder.
                string config = Directory.GetFiles(data, "user.config", SearchOption.AllDirectories).Single();
                XDocument settings = XDocument.Load(config);
                // Each saved setting gets the dictionary value under its name, which throws for
                // any name not in the dictionary; with these values the next start can pair.
                foreach (XElement setting in settings.Descendants("setting")) setting.Element("value").Value = values[(string)setting.Attribute("name")];
                settings.Save(config);

                program = Start(data);
                // With Model, SicilNo and Timeout filled in, Load succeeds in the separate program
                // as well.
                Assert.Equal(0u, fixture.Send(new kAction { s_Islem = "Load", DosyaYolu = data }).s_Result);
                fixture.Send(Action("CloseEntegration"));
                Assert.True(program.WaitForExit(10000), "The program did not end after the tray.");
                // Exit code 0 shows that the program ended by itself after going to the tray,
                // rather than being killed.
                Assert.Equal(0, program.ExitCode);
            }
            finally
            {
                // A program still running is killed, so that it cannot keep port 5010 from the
                // in-process form.
                if (program != null && !program.HasExited) program.Kill();
                // The sends above left a client channel in this process; the form's own takes its name again.
                foreach (IChannel channel in ChannelServices.RegisteredChannels) ChannelServices.UnregisterChannel(channel);
                // The in-process form listens again, as it did before, for the tests that follow.
                fixture.Ui(() => fixture.Form.StartListen());
            }
        }

        /// <summary>
        /// Starts the built program under mono and returns only once something accepts connections
        /// on port 5010.
        /// </summary>
        private static Process Start(string data)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Entegrasyon.exe")) { UseShellExecute = false };
            // XDG_DATA_HOME points the child's per-user data, and so its user.config, at the given
            // folder, away from this process's settings.
            start.EnvironmentVariables["XDG_DATA_HOME"] = data;
            Process program = Process.Start(start);
            // Probes for up to 20 seconds; each probe connection that succeeds is closed at once.
            Assert.True(System.Threading.SpinWait.SpinUntil(() =>
            {
                try
                {
                    new TcpClient("localhost", 5010).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }, 20000));
            return program;
        }
    }
}
