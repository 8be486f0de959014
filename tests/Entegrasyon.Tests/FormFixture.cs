using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AllaNia;
using AllaNia.Models;
using IDDAL.RemoteIngenico;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Entegrasyon.Tests
{
    [CollectionDefinition("Form")]
    public class FormCollection : ICollectionFixture<FormFixture>
    {
    }

    /// <summary>Runs FrmIngenico on its own UI thread, as the program does, and reaches it the way
    /// the master and the user do.</summary>
    public class FormFixture : IDisposable
    {
        public FrmIngenico Form;

        public FormFixture()
        {
            Start();
            Ui(() =>
            {
                Control<TextBox>("txtSicilNo").Text = "JI20123456";
                Control<TextBox>("txtTimeout").Text = "10000";
                Control<ComboBox>("txtModel").Text = "IWE280";
            });
        }

        public void Start()
        {
            FrmIngenico form = null;
            Thread thread = new Thread(() =>
            {
                // Mono's text boxes now and then throw inside their own layout when a window is
                // shown; with no handler Mono ends the whole program when it runs without a user.
                Application.ThreadException += (sender, e) => Console.WriteLine("Mono WinForms: " + e.Exception);
                form = new FrmIngenico();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(SpinWait.SpinUntil(() => form != null && form.IsHandleCreated && ParserClass.MainControls == form, 20000));
            Form = form;
            Assert.True(SpinWait.SpinUntil(() => Ui(() => Control<TextBox>("m_CurrentHandleDisplay").Text != ""), 20000));
        }

        public void Dispose()
        {
            if (!Form.IsDisposed) Ui(() => Form.Close());
        }

        /// <summary>Runs on the UI thread; a minute without an answer fails the test rather than hanging it.</summary>
        public T Ui<T>(Func<T> function)
        {
            IAsyncResult result = Form.BeginInvoke(function);
            if (!result.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("The UI thread did not answer.");
            return (T)Form.EndInvoke(result);
        }

        public void Ui(Action action)
        {
            Ui(() => { action(); return 0; });
        }

        public T Control<T>(string name)
        {
            return (T)typeof(FrmIngenico).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public void Call(string method, params object[] arguments)
        {
            Ui(() => typeof(FrmIngenico).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, arguments));
        }

        /// <summary>Sends the action through cTransfer at the address the master uses.</summary>
        public kResponse Send(kAction action)
        {
            cTransfer transfer = (cTransfer)Activator.GetObject(typeof(cTransfer), "tcp://localhost:5010/TestService");
            Task<kResponse> call = Task.Run(() => transfer.SlaveCall(action));
            if (!call.Wait(60000)) throw new TimeoutException("The program did not answer.");
            return call.Result;
        }

        /// <summary>Waits for a dialog that matches and answers it on its own thread; the task's
        /// result tells whether one came.</summary>
        public static Task<bool> Answer(Func<Form, bool> match, Action<Form> answer, int timeout = 15000)
        {
            return Task.Run(() =>
            {
                Form dialog = null;
                if (!SpinWait.SpinUntil(() => (dialog = OpenForms().FirstOrDefault(f => f.Visible && match(f))) != null, timeout)) return false;
                dialog.Invoke(new Action(() => answer(dialog)));
                return true;
            });
        }

        /// <summary>Answers the message box whose text holds the given words.</summary>
        public static Task<bool> AnswerMessage(string text, DialogResult result)
        {
            return Answer(f => f.GetType().Name == "MessageBoxForm" && ((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Contains(text), f => f.DialogResult = result);
        }

        private static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        /// <summary>Voids and closes what the device still holds open, and forgets the form's handle.</summary>
        public static void ClearDevice()
        {
            ST_TICKET ticket = new ST_TICKET();
            Json_GMPSmartDLL.FP3_VoidAll(FiscalDevice.InterfaceHandle, 0, ref ticket, 0);
            GMPSmartDLL.FP3_Close(FiscalDevice.InterfaceHandle, 0, 0);
            FrmIngenico.ActiveTransactionHandle = 0;
        }

        /// <summary>A receipt left open on the device, as after a restart of the program.</summary>
        public static ulong OpenReceipt(uint amount, uint paid)
        {
            ulong handle = 0;
            ST_TICKET ticket = new ST_TICKET();
            Assert.Equal(0u, GMPSmartDLL.FP3_Start(FiscalDevice.InterfaceHandle, ref handle, 0, new byte[24], 24, null, 0, null, 0, 0));
            GMPSmartDLL.FP3_TicketHeader(FiscalDevice.InterfaceHandle, handle, TTicketType.TProcessSale, 0);
            ST_ITEM item = new ST_ITEM { amount = amount, name = "ÇAY", count = 1 };
            Json_GMPSmartDLL.FP3_ItemSale(FiscalDevice.InterfaceHandle, handle, ref item, ref ticket, 0);
            ST_PAYMENT_REQUEST payment = new ST_PAYMENT_REQUEST { typeOfPayment = 1, payAmount = paid };
            if (paid != 0) Json_GMPSmartDLL.FP3_Payment(FiscalDevice.InterfaceHandle, handle, ref payment, ref ticket, 0);
            return handle;
        }

        public static DataTable Items(params object[][] rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("StokIsim", typeof(string));
            table.Columns.Add("Barkod", typeof(string));
            table.Columns.Add("Tutar", typeof(uint));
            table.Columns.Add("Kisim", typeof(int));
            table.Columns.Add("Miktar", typeof(uint));
            table.Columns.Add("Kdv", typeof(int));
            table.Columns.Add("Birim", typeof(byte));
            table.Columns.Add("Ondalik", typeof(byte));
            foreach (object[] row in rows) table.Rows.Add(row[0], "869000000001" + table.Rows.Count, row[1], row[2], 1u, row[3], (byte)0, (byte)0);
            return table;
        }

        public static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
