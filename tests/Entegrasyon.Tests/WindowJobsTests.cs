/*
 * Drives the form through its own controls as a user would, setting and reading each control on
 * the UI thread through fixture.Ui. Every test starts with the device paired and the window
 * brought back from the tray, because the constructor pairs when btnTamamla is disabled and then
 * restores the window. Dialogs the form opens are answered by tasks that are set up before the
 * click that opens them, and a test waits on their Result before checking what the device printed
 * or recorded.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AllaNia;
using AllaNia.Models;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace Entegrasyon.Tests
{
    /// <summary>The window's own jobs, run by clicking as the user does.</summary>
    [Collection("Form")]
    public class WindowJobsTests
    {
        private readonly FormFixture fixture;

        public WindowJobsTests(FormFixture fixture)
        {
            this.fixture = fixture;
            FormFixture.ClearDevice();
            // A disabled btnTamamla is taken to mean not paired, and only then is pairing run
            // again.
            if (!fixture.Ui(() => fixture.Control<SimpleButton>("btnTamamla").Enabled)) Pair();
            Restore();
        }

        /// <summary>Brings the window back from the tray with a double click on its icon; under Mono
        /// a window that the window manager has just iconified may need a second one.</summary>
        private void Restore()
        {
            // Retries for up to 10 seconds, allowing 1 second after each double click for the
            // window to become visible at normal size.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                fixture.Call("notifyIcon1_DoubleClick", null, EventArgs.Empty);
                return SpinWait.SpinUntil(() => fixture.Ui(() => fixture.Form.Visible && fixture.Form.WindowState == FormWindowState.Normal), 1000);
            }, 10000));
        }

        /// <summary>Pairs with the button and waits until the window has gone to the tray.</summary>
        private void Pair()
        {
            SimpleButton tamamla = fixture.Control<SimpleButton>("btnTamamla");
            // Disabled first, so the wait below can only end when this pairing enables the button
            // again.
            fixture.Ui(() => tamamla.Enabled = false);
            fixture.Ui(() => fixture.Control<SimpleButton>("btnEslesmeBaslat").PerformClick());
            Assert.True(SpinWait.SpinUntil(() => fixture.Ui(() => tamamla.Enabled), 15000));
            // The button can be enabled before the worker has finished, and waiting for it here
            // keeps the next step from meeting a busy worker.
            WaitForTheWorker();
            // Pairing ends with the window hidden to the tray.
            Assert.True(SpinWait.SpinUntil(() => !fixture.Ui(() => fixture.Form.Visible), 5000));
        }

        private void WaitForTheWorker()
        {
            System.ComponentModel.BackgroundWorker worker = fixture.Control<System.ComponentModel.BackgroundWorker>("wrkEslesmeBaslat");
            // Polls IsBusy on the UI thread for up to 15 seconds.
            Assert.True(SpinWait.SpinUntil(() => !fixture.Ui(() => worker.IsBusy), 15000));
        }

        /// <summary>Chooses a function and sends it with the password typed in FrmBilgiAl.</summary>
        private bool RunFunction(string radioButton, string password, Action<Form> answerRefund = null)
        {
            fixture.Ui(() => fixture.Control<RadioButton>(radioButton).Checked = true);
            // Both answerers exist before the click, so they are waiting when the dialogs appear;
            // the refund one is set up only when a refund answer is given.
            Task<bool> refund = answerRefund == null ? null : FormFixture.Answer(f => f is FrmBankaIptal, answerRefund);
            Task<bool> dialog = FormFixture.Answer(f => f is FrmBilgiAl, f =>
            {
                ((FrmBilgiAl)f).txtBilgi.Text = password;
                ((FrmBilgiAl)f).btnTamam.PerformClick();
            });
            fixture.Ui(() => fixture.Control<SimpleButton>("btnTamamla").PerformClick());
            // Blocks until the answer tasks finish, and returns true only if the password task
            // and, when there is one, the refund task both report true.
            return dialog.Result && (refund == null || refund.Result);
        }

        [Fact]
        public void EslesmeBaslat_PairsFillsTheStateAndTheKdvListAndGoesToTheTray()
        {
            // Cleared so the checks below show that this pairing set it.
            FiscalDevice.Paired = false;

            Pair();

            Assert.True(FiscalDevice.Paired);
            Assert.Equal("20123456", FiscalDevice.PairedDevice.szExternalDeviceSerialNumber);
            // The state tree is read two levels deep: the text of every child of every top node.
            string[] state = fixture.Ui(() => fixture.Form.m_tvEcho.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray());
            Assert.Contains("Sicil No : " + FiscalDevice.EcrSerialNumber, state);
            Assert.Contains("Eşleşme : Başarılı", state);
            GridControl grid = fixture.Control<GridControl>("grKdv");
            Assert.Equal(new[] { "Kısım Adı", "Kdv Oranı" }, fixture.Ui(() => grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray()));
            // Four department rows, each read as name and rate.
            Assert.Equal(new[] { "KISIM 1:20", "KISIM 2:10", "KISIM 3:1", "KISIM 4:0" }, fixture.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ":" + r.Cells[1].Value).ToArray()));

            Restore();
        }

        [Fact]
        public void EslesmeBaslat_WithAFieldEmptySaysTheSettingsAreMissing()
        {
            TextBox sicilNo = fixture.Control<TextBox>("txtSicilNo");
            fixture.Ui(() => sicilNo.Text = "");
            FiscalDevice.Paired = false;
            try
            {
                Task<bool> message = FormFixture.AnswerMessage("Eşleşme Ayarları Yapılmadığından", DialogResult.OK);
                fixture.Ui(() => fixture.Control<SimpleButton>("btnEslesmeBaslat").PerformClick());

                Assert.True(message.Result);
                WaitForTheWorker();
                Assert.False(FiscalDevice.Paired);
            }
            finally
            {
                fixture.Ui(() => sicilNo.Text = "JI20123456");
            }
        }

        [Fact]
        public void EslesmeBaslat_AsksAboutAnUnfinishedTransaction_OkReloadsCancelVoids()
        {
            // An unfinished receipt opened on the device with 900 and 0, for pairing to find.
            ulong handle = FormFixture.OpenReceipt(900, 0);
            Task<bool> question = FormFixture.AnswerMessage(Localization.IncompleteTransactionDesc, DialogResult.OK);
            // Answering OK keeps the receipt open on the device, and the form takes over its
            // handle.
            Pair();
            Assert.True(question.Result);
            Assert.Equal(handle, FiscalDevice.Open.Handle);
            Assert.Equal(handle, FrmIngenico.ActiveTransactionHandle);
            Restore();

            // The same receipt is still open, so the second pairing asks again; this time Cancel
            // voids it.
            question = FormFixture.AnswerMessage(Localization.IncompleteTransactionDesc, DialogResult.Cancel);
            Pair();
            Assert.True(question.Result);
            Assert.Null(FiscalDevice.Open);
            Assert.True(FiscalDevice.Receipts.Last().Voided);
            Restore();
        }

        [Fact]
        public void Fonksiyonlar_PrintsTheChosenReportAfterThePassword()
        {
            // The number of lines already printed, so Paper[printed] is the first line of this
            // report.
            int printed = FiscalDevice.Paper.Count;
            fixture.Ui(() => fixture.Control<TextBox>("m_ZNo_Start").Text = "3");

            Assert.True(RunFunction("radioButton03", "1234"));
            Assert.Equal("==== X RAPORU ====", FiscalDevice.Paper[printed]);

            uint zNo = FiscalDevice.LastZNo;
            // radioButton02 raises the last Z number by exactly one.
            Assert.True(RunFunction("radioButton02", "1234"));
            Assert.Equal(zNo + 1, FiscalDevice.LastZNo);
        }

        [Fact]
        public void Fonksiyonlar_TwoDatesReportCarriesTheDatesWhenTheBoxIsTicked()
        {
            fixture.Ui(() =>
            {
                fixture.Control<DateTimePicker>("m_Date_Start").Value = new DateTime(2026, 12, 1);
                fixture.Control<DateTimePicker>("m_Date_Finish").Value = new DateTime(2026, 12, 17);
                fixture.Control<TimeEdit>("timeStart").EditValue = new DateTime(2026, 12, 1, 8, 30, 0);
                fixture.Control<TimeEdit>("timeFinish").EditValue = new DateTime(2026, 12, 17, 18, 45, 0);
                fixture.Control<TextBox>("m_EkuNo").Text = "2";
                fixture.Control<CheckBox>("checkBox1").Checked = false;
            });
            int printed = FiscalDevice.Paper.Count;
            Assert.True(RunFunction("radioButton022", "1234"));
            Assert.Equal(new[] { "==== EKU_RAPOR_IKI_TARIH_ARASI ====", "Z NO: 0 - 0  F NO: 0 - 0  EKÜ NO: 2" }, FiscalDevice.Paper.Skip(printed).Take(2));
            // With checkBox1 unticked the report has no date line, and the Z and F ranges print as
            // 0 - 0.
            Assert.DoesNotContain(FiscalDevice.Paper.Skip(printed), l => l.StartsWith("TARİH"));

            fixture.Ui(() => fixture.Control<CheckBox>("checkBox1").Checked = true);
            printed = FiscalDevice.Paper.Count;
            Assert.True(RunFunction("radioButton022", "1234"));
            // With the box ticked, the last line carries day, month and two-digit year from the
            // date pickers, with the times from the time editors.
            Assert.Equal("TARİH: 01.12.26 08:30:00 - 17.12.26 18:45:00", FiscalDevice.Paper.Last());
            // Unticked again, so later tests start from the same state.
            fixture.Ui(() => fixture.Control<CheckBox>("checkBox1").Checked = false);
        }

        [Fact]
        public void Fonksiyonlar_WithoutAPasswordRunsNothing()
        {
            int printed = FiscalDevice.Paper.Count;

            // The dialog is still answered, with an empty password, so RunFunction returns true
            // even though nothing runs.
            Assert.True(RunFunction("radioButton03", ""));

            Assert.Equal(printed, FiscalDevice.Paper.Count);
        }

        [Fact]
        public void CekmeceAc_OpensTheDrawer()
        {
            Assert.True(RunFunction("radioButton14", "1234"));

            Assert.Equal("*** ÇEKMECE AÇILDI ***", FiscalDevice.Paper.Last());
        }

        [Fact]
        public void BankaIptal_RefundsThroughTheChosenApplication()
        {
            fixture.Ui(() =>
            {
                fixture.Control<RadioButton>("radioButton028").Checked = true;
                // The amount 2500 is printed below as 25.00, with two implied decimals.
                fixture.Control<TextBox>("txtTutar").Text = "2500";
            });
            int printed = FiscalDevice.Paper.Count;

            Assert.True(RunFunction("radioButton028", "1234", f =>
            {
                FrmBankaIptal refund = (FrmBankaIptal)f;
                // The refund dialog lists the two bank applications, and index 1 picks BANKA B,
                // which the header line then shows.
                Assert.Equal(new[] { "BANKA A", "BANKA B" }, refund.lstUygulama.Items.Cast<string>());
                refund.lstUygulama.SelectedIndex = 1;
                refund.txtBatchNo.Text = "12";
                refund.txtStanNo.Text = "345";
                refund.txtTerminalNo.Text = "T0001";
                refund.btnTamam.PerformClick();
            }));

            Assert.Equal(new[] { "==== BANKA İADE ====  BANKA B", "BATCH NO: 12  STAN NO: 345  TERMİNAL NO: T0001" }, FiscalDevice.Paper.Skip(printed).Take(2));
            // Runs of spaces are collapsed before the comparison, so the padding between label and
            // amount does not matter.
            Assert.Equal("İADE TUTARI 25.00", string.Join(" ", FiscalDevice.Paper[printed + 2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        [Fact]
        public void BankaIptal_WithoutAnAmountAsksForIt()
        {
            fixture.Ui(() =>
            {
                fixture.Control<RadioButton>("radioButton028").Checked = true;
                fixture.Control<TextBox>("txtTutar").Text = "";
            });
            int printed = FiscalDevice.Paper.Count;
            // The message answerer is set up before the click, so it is already waiting when the
            // message appears.
            Task<bool> message = FormFixture.AnswerMessage("İşlem Tutarı Giriniz!", DialogResult.OK);

            fixture.Ui(() => fixture.Control<SimpleButton>("btnTamamla").PerformClick());

            Assert.True(message.Result);
            // No refund lines were printed.
            Assert.Equal(printed, FiscalDevice.Paper.Count);
        }

        [Fact]
        public void Minimizing_HidesToTheTray()
        {
            // Minimizing alone is enough: the form hides itself without any tray click.
            fixture.Ui(() => fixture.Form.WindowState = FormWindowState.Minimized);
            Assert.True(SpinWait.SpinUntil(() => !fixture.Ui(() => fixture.Form.Visible), 5000));

            Restore();
        }
    }
}
