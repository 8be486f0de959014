/*
 * Stand-in for the fiscal cash register with its card terminal (ÖKC) that the GMPSmartDLL SDK
 * drives. The device is not here: this in-memory register keeps its state (one interface, its
 * departments, tax rates and payment applications, a TLV store, at most one open transaction,
 * the finished receipts and the day's totals) and computes every answer from what the program
 * sent. What a real register prints goes to standard output, one line each, and to Paper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AllaNia.Models
{
    public static class FiscalDevice
    {
        public const uint InterfaceHandle = 0x00000001;
        public const string InterfaceId = "ECR1-USB";
        public const string DllVersion = "1706191200";
        public const string EcrSerialNumber = "JI20123456";

        // The device's own answers beside the ones the program names in GMPResponseCodes.
        public const uint ERR_INVALID_INTERFACE = 2060;
        public const uint ERR_NO_TRANSACTION = 2081;
        public const uint ERR_INVALID_HANDLE = 2082;
        public const uint ERR_INVALID_DEPARTMENT = 2083;
        public const uint ERR_INVALID_INDEX = 2084;
        public const uint ERR_PAYMENT_APP_NOT_FOUND = 2087;
        public const uint ERR_AMOUNT_EXCEEDS = 2088;
        public const uint ERR_PAYMENT_NOT_COMPLETED = 2089;
        public const uint ERR_RECEIPT_NOT_FINISHED = 2090;
        public const uint ERR_RECEIPT_CLOSED = 2091;
        public const uint ERR_TLV_NOT_FOUND = 2092;
        public const uint ERR_NO_Z_REPORT = 2093;
        public const uint ERR_INVALID_COMMAND = 2094;

        public static readonly Dictionary<uint, string> Messages = new Dictionary<uint, string>
        {
            { 0, "İşlem Başarılı" },
            { (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET, "Fiş başlığı zaten basıldı" },
            { (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE, "Tamamlanmamış işlem var" },
            { (uint)GMPResponseCodes.GMP_UNIQUEID_ALREADY_IN_LIST, "Bu fiş numarası ile işlem yapılmış" },
            { (uint)GMPResponseCodes.GMP_NOT_IMPLEMENTED_FEATURE, "Desteklenmeyen özellik" },
            { ERR_INVALID_INTERFACE, "Geçersiz bağlantı" },
            { ERR_NO_TRANSACTION, "Açık işlem yok" },
            { ERR_INVALID_HANDLE, "Geçersiz işlem numarası" },
            { ERR_INVALID_DEPARTMENT, "Geçersiz kısım" },
            { ERR_INVALID_INDEX, "Geçersiz satır" },
            { ERR_PAYMENT_APP_NOT_FOUND, "Ödeme uygulaması bulunamadı" },
            { ERR_AMOUNT_EXCEEDS, "Tutar kalan tutardan büyük" },
            { ERR_PAYMENT_NOT_COMPLETED, "Ödeme tamamlanmadı" },
            { ERR_RECEIPT_NOT_FINISHED, "Fiş tamamlanmadı" },
            { ERR_RECEIPT_CLOSED, "Fiş kapalı" },
            { ERR_TLV_NOT_FOUND, "Veri bulunamadı" },
            { ERR_NO_Z_REPORT, "Z raporu bulunamadı" },
            { ERR_INVALID_COMMAND, "Geçersiz komut" }
        };

        public class Transaction
        {
            public ulong Handle;
            public byte[] UniqueId;
            public TTicketType Type;
            public bool HeaderSet, Finished, Voided;
            public ulong OptionFlags;
            public uint Flags = 2;
            public DateTime Started = DateTime.Now;
            public List<ST_SALE_INFO> Items = new List<ST_SALE_INFO>();
            public List<ST_PAYMENT> Payments = new List<ST_PAYMENT>();
            public uint Discount, ItemCancel, KasaAvans, KasaPayment, Invoice, Reversed;
            public uint ZNo, FNo, EJNo;
            public string BankPaymentUniqueId;

            public uint Gross { get { return (uint)Items.Where(i => !i.Voided).Sum(i => i.ItemPrice - i.DecAmount); } }
            public uint Total { get { return Gross - Discount; } }
            public uint Paid { get { return (uint)Payments.Sum(p => p.payAmount); } }
            public uint Due { get { return KasaAvans != 0 ? KasaAvans : KasaPayment != 0 ? KasaPayment : Invoice != 0 ? Invoice : Total; } }
            public bool HasContent { get { return Items.Count > 0 || Payments.Count > 0 || KasaAvans + KasaPayment + Invoice > 0; } }
            public bool Closed { get { return Finished || Voided; } }

            public uint Tax
            {
                get
                {
                    uint gross = Gross;
                    if (gross == 0) return 0;
                    long tax = Items.Where(i => !i.Voided).Sum(i => (long)(i.ItemPrice - i.DecAmount) * Rate(i.DeptIndex) / (10000 + Rate(i.DeptIndex)));
                    return (uint)(tax * Total / gross);
                }
            }
        }

        public static readonly object Sync = new object();
        public static ST_DEPARTMENT[] Departments =
        {
            new ST_DEPARTMENT { szDeptName = "KISIM 1", u8TaxIndex = 0 },
            new ST_DEPARTMENT { szDeptName = "KISIM 2", u8TaxIndex = 1 },
            new ST_DEPARTMENT { szDeptName = "KISIM 3", u8TaxIndex = 2 },
            new ST_DEPARTMENT { szDeptName = "KISIM 4", u8TaxIndex = 3 }
        };
        public static ST_TAX_RATE[] TaxRates =
        {
            new ST_TAX_RATE { taxRate = 2000 }, new ST_TAX_RATE { taxRate = 1000 },
            new ST_TAX_RATE { taxRate = 100 }, new ST_TAX_RATE { taxRate = 0 }
        };
        public static ST_PAYMENT_APPLICATION_INFO[] Banks =
        {
            new ST_PAYMENT_APPLICATION_INFO { u16BKMId = 62, name = Bytes("BANKA A") },
            new ST_PAYMENT_APPLICATION_INFO { u16BKMId = 46, name = Bytes("BANKA B") }
        };
        public static ST_PAYMENT_APPLICATION_INFO[] VasApplications =
        {
            new ST_PAYMENT_APPLICATION_INFO { u16AppId = 0x1001, name = Bytes("YEMEK KARTI") }
        };
        public static Dictionary<int, byte[]> Tlv = new Dictionary<int, byte[]> { { 0xDFED06, new byte[] { 0x00, 0x12, 0x34, 0x56 } } };

        public static bool Paired;
        public static ST_GMP_PAIR PairedDevice;
        public static Transaction Open;
        public static Transaction Last;
        public static List<Transaction> Receipts = new List<Transaction>();
        public static List<byte[]> UniqueIds = new List<byte[]>();
        public static List<ST_Z_REPORT> ZReports = new List<ST_Z_REPORT>();
        public static List<string> Paper = new List<string>();
        public static uint LastZNo, LastFNo, LastEJNo, DayTotal, DayTax, DayCount;
        private static ulong lastHandle;

        public static byte[] Bytes(string text)
        {
            return Encoding.UTF8.GetBytes(text + "\0");
        }

        public static void WriteText(string text, byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0) return;
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            int len = Math.Min(bytes.Length, buffer.Length - 1);
            Array.Copy(bytes, buffer, len);
            buffer[len] = 0;
        }

        public static string Amount(long amount)
        {
            return string.Format("{0}.{1:00}", amount / 100, amount % 100);
        }

        public static int Rate(byte deptIndex)
        {
            return TaxRates[Departments[deptIndex].u8TaxIndex].taxRate;
        }

        public static void Print(string line)
        {
            lock (Sync) Paper.Add(line);
            Console.WriteLine("ÖKC | " + line);
        }

        public static uint Start(uint iface, ref ulong handle, byte[] uniqueId)
        {
            lock (Sync)
            {
                if (iface != InterfaceHandle) return ERR_INVALID_INTERFACE;
                if (Open != null)
                {
                    handle = Open.Handle;
                    return (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE;
                }
                byte[] id = new byte[24];
                if (uniqueId == null || uniqueId.All(b => b == 0) || uniqueId.All(b => b == 0xFF))
                {
                    Array.Copy(Guid.NewGuid().ToByteArray(), id, 16);
                    Array.Copy(BitConverter.GetBytes(DateTime.Now.Ticks), 0, id, 16, 8);
                    if (uniqueId != null) Array.Copy(id, uniqueId, Math.Min(24, uniqueId.Length));
                }
                else
                {
                    Array.Copy(uniqueId, id, Math.Min(24, uniqueId.Length));
                    if (UniqueIds.Any(u => u.SequenceEqual(id))) return (uint)GMPResponseCodes.GMP_UNIQUEID_ALREADY_IN_LIST;
                }
                Open = new Transaction { Handle = ++lastHandle, UniqueId = id };
                handle = Open.Handle;
                return 0;
            }
        }

        /// <summary>Handle 0 addresses the open transaction.</summary>
        public static uint Run(uint iface, ulong handle, ST_TICKET ticket, Func<Transaction, uint> operation)
        {
            lock (Sync)
            {
                Transaction t = null;
                uint retcode;
                if (iface != InterfaceHandle) retcode = ERR_INVALID_INTERFACE;
                else if (handle != 0 && (Open == null || Open.Handle != handle)) retcode = ERR_INVALID_HANDLE;
                else if (Open == null) retcode = ERR_NO_TRANSACTION;
                else
                {
                    t = Open;
                    retcode = operation(t);
                }
                if (t != null && ticket != null) Fill(t, ticket);
                return retcode;
            }
        }

        public static uint Close(uint iface, ulong handle)
        {
            return Run(iface, handle, null, t =>
            {
                if (t.HasContent && !t.Closed) return ERR_RECEIPT_NOT_FINISHED;
                Open = null;
                Last = t;
                return 0;
            });
        }

        public static uint Header(Transaction t, TTicketType type)
        {
            if (t.HeaderSet) return (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET;
            t.HeaderSet = true;
            t.Type = type;
            t.Flags |= 0x20000;
            Print("==== " + type + " ====  " + t.Started.ToString("dd.MM.yyyy HH:mm"));
            return 0;
        }

        public static uint OptionFlags(Transaction t, ref ulong flags, ulong set, ulong clear)
        {
            t.OptionFlags = (t.OptionFlags | set) & ~clear;
            flags = t.OptionFlags;
            return 0;
        }

        public static uint ItemSale(Transaction t, ST_ITEM item)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (item.deptIndex >= Departments.Length) return ERR_INVALID_DEPARTMENT;
            t.Items.Add(new ST_SALE_INFO
            {
                Name = item.name, Barcode = item.barcode, DeptIndex = item.deptIndex,
                ItemPrice = (int)item.amount, ItemCurrencyType = item.currency,
                OrigialItemAmount = item.amount, OriginalItemAmountCurrency = item.currency,
                ItemCount = (int)item.count, ItemCountPrecision = item.countPrecition, ItemUnitType = item.unitType
            });
            Print(string.Format("{0,-24} %{1,-3} {2,10}", item.name, Rate(item.deptIndex) / 100, Amount(item.amount)));
            return 0;
        }

        /// <summary>Index 65535 discounts the whole receipt, any other index one item.</summary>
        public static uint Minus(Transaction t, int amount, int index)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (index == 65535)
            {
                if (amount > t.Total) return ERR_AMOUNT_EXCEEDS;
                t.Discount += (uint)amount;
                Print(string.Format("{0,-29} {1,10}", "İNDİRİM", "-" + Amount(amount)));
                return 0;
            }
            if (index >= t.Items.Count || t.Items[index].Voided) return ERR_INVALID_INDEX;
            ST_SALE_INFO item = t.Items[index];
            if (amount > item.ItemPrice - item.DecAmount) return ERR_AMOUNT_EXCEEDS;
            item.DecAmount += amount;
            Print(string.Format("{0,-29} {1,10}", "İNDİRİM " + item.Name, "-" + Amount(amount)));
            return 0;
        }

        public static uint Percent(Transaction t, int percent, int index)
        {
            long amount = index == 65535 ? t.Total : index < t.Items.Count ? t.Items[index].ItemPrice - t.Items[index].DecAmount : 0;
            return Minus(t, (int)(amount * percent / 100), index);
        }

        public static uint VoidItem(Transaction t, int index)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (index >= t.Items.Count || t.Items[index].Voided) return ERR_INVALID_INDEX;
            ST_SALE_INFO item = t.Items[index];
            t.ItemCancel += (uint)(item.ItemPrice - item.DecAmount);
            item.Voided = true;
            Print(string.Format("{0,-29} {1,10}", "İPTAL " + item.Name, "-" + Amount(item.ItemPrice - item.DecAmount)));
            return 0;
        }

        public static uint Pretotal(Transaction t)
        {
            Print(string.Format("{0,-29} {1,10}", "ARA TOPLAM", Amount(t.Total)));
            return 0;
        }

        public static uint Invoice(Transaction t, ST_INVIOCE_INFO info)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            t.Invoice = (uint)info.amount;
            t.Flags |= 0x8000;
            Print("FATURA NO: " + GMP_Tools.GetStringFromBytes(info.no) + "  TCKN: " + GMP_Tools.GetStringFromBytes(info.tck_no) + "  VKN: " + GMP_Tools.GetStringFromBytes(info.vk_no));
            return 0;
        }

        public static uint Avans(Transaction t, int amount, bool kasaOdeme, string customer)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (kasaOdeme) t.KasaPayment += (uint)amount;
            else t.KasaAvans += (uint)amount;
            Print(string.Format("{0,-29} {1,10}", kasaOdeme ? "KASA ÖDEME" : customer == null ? "KASA AVANS" : "AVANS " + customer, Amount(amount)));
            return 0;
        }

        /// <summary>Card and VAS payments go through the application named by bankBkmId; a meal
        /// voucher without one is a paper voucher.</summary>
        public static uint Payment(Transaction t, ST_PAYMENT_REQUEST request)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            uint left = t.Due > t.Paid ? t.Due - t.Paid : 0;
            uint amount = request.payAmount;
            ST_PAYMENT payment = new ST_PAYMENT { typeOfPayment = request.typeOfPayment, payAmount = amount, orgAmount = amount };
            bool card = request.typeOfPayment == 3 || request.typeOfPayment == 4 || request.typeOfPayment == 16;
            if (card || (request.typeOfPayment == 8 && request.bankBkmId != 0))
            {
                ST_PAYMENT_APPLICATION_INFO application = card ? Banks.FirstOrDefault(b => b.u16BKMId == request.bankBkmId) : VasApplications.FirstOrDefault(a => a.u16AppId == request.bankBkmId);
                if (application.name == null) return ERR_PAYMENT_APP_NOT_FOUND;
                if (amount > left) return ERR_AMOUNT_EXCEEDS;
                payment.stBankPayment.bankName = GMP_Tools.GetStringFromBytes(application.name);
                payment.stBankPayment.authorizeCode = (100000 + (LastEJNo * 7919 + (uint)t.Payments.Count) % 900000).ToString();
                payment.stBankPayment.stCard.pan = "540061******" + (1000 + t.Handle % 9000);
                payment.stBankPayment.numberOfInstallments = request.numberOfinstallments;
                t.BankPaymentUniqueId = Guid.NewGuid().ToString("N").ToUpper();
            }
            t.Payments.Add(payment);
            Print(string.Format("{0,-29} {1,10}", ((EPaymentTypes)request.typeOfPayment).ToString().Replace("PAYMENT_", ""), Amount(amount)));
            if (payment.stBankPayment.bankName != null) Print(payment.stBankPayment.bankName + "  ONAY KODU: " + payment.stBankPayment.authorizeCode + "  " + payment.stBankPayment.stCard.pan);
            return 0;
        }

        public static uint VoidPayment(Transaction t, int index)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (index >= t.Payments.Count) return ERR_INVALID_INDEX;
            t.Reversed += t.Payments[index].payAmount;
            Print(string.Format("{0,-29} {1,10}", "ÖDEME İPTAL", "-" + Amount(t.Payments[index].payAmount)));
            t.Payments.RemoveAt(index);
            return 0;
        }

        public static uint PrintTotals(Transaction t)
        {
            t.Flags |= 0x40000;
            Print(string.Format("{0,-29} {1,10}", "TOPKDV", Amount(t.Tax)));
            Print(string.Format("{0,-29} {1,10}", "TOPLAM", Amount(t.Due)));
            if (t.Paid > t.Due) Print(string.Format("{0,-29} {1,10}", "PARA ÜSTÜ", Amount(t.Paid - t.Due)));
            return 0;
        }

        public static uint PrintBeforeMF(Transaction t)
        {
            t.Flags |= 0x80000;
            Print("SİCİL NO: " + EcrSerialNumber);
            return 0;
        }

        public static uint PrintMF(Transaction t)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            if (t.Paid < t.Due) return ERR_PAYMENT_NOT_COMPLETED;
            t.Flags |= 0x100000;
            Finish(t, false);
            Print(string.Format("Z NO: {0}  F NO: {1}  EKÜ NO: {2}  MF", t.ZNo, t.FNo, t.EJNo));
            return 0;
        }

        public static uint UserMessage(Transaction t, ST_USER_MESSAGE[] messages, int count)
        {
            for (int i = 0; i < count && i < messages.Length; i++)
            {
                if (messages[i] == null) continue;
                string text = (messages[i].flag & 0x400) != 0 ? "[" + messages[i].message + "]" : messages[i].message;
                Print((messages[i].flag & 0x2000) != 0 ? text.PadLeft((40 + text.Length) / 2) : text);
            }
            return 0;
        }

        public static uint VoidAll(Transaction t)
        {
            if (t.Closed) return ERR_RECEIPT_CLOSED;
            t.Voided = true;
            t.Flags |= 0x1000;
            if (t.HasContent)
            {
                Finish(t, true);
                Print(string.Format("*** FİŞ İPTAL ***  F NO: {0}", t.FNo));
            }
            return 0;
        }

        private static void Finish(Transaction t, bool voided)
        {
            t.Finished = !voided;
            t.ZNo = LastZNo + 1;
            t.FNo = ++LastFNo;
            t.EJNo = ++LastEJNo;
            UniqueIds.Add(t.UniqueId);
            Receipts.Add(t);
            if (voided) return;
            DayTotal += t.Due;
            DayTax += t.Tax;
            DayCount++;
        }

        public static void Fill(Transaction t, ST_TICKET ticket)
        {
            Array.Copy(t.UniqueId, ticket.uniqueId, 24);
            ticket.ticketType = t.Type;
            ticket.ZNo = t.ZNo != 0 ? t.ZNo : LastZNo + 1;
            ticket.FNo = t.FNo;
            ticket.EJNo = t.EJNo;
            ticket.TransactionFlags = t.Flags;
            ticket.OptionFlags = t.OptionFlags;
            ticket.szTicketDate = t.Started.ToString("yyMMdd");
            ticket.szTicketTime = t.Started.ToString("HHmmss");
            ticket.TotalReceiptAmount = t.Total;
            ticket.TotalReceiptTax = t.Tax;
            ticket.TotalReceiptDiscount = t.Discount;
            ticket.TotalReceiptItemCancel = t.ItemCancel;
            ticket.TotalReceiptPayment = t.Paid;
            ticket.TotalReceiptReversedPayment = t.Reversed;
            ticket.KasaAvansAmount = t.KasaAvans;
            ticket.KasaPaymentAmount = t.KasaPayment;
            ticket.invoiceAmount = t.Invoice;
            ticket.BankPaymentUniqueId = t.BankPaymentUniqueId;
            ticket.SaleInfo = t.Items.ToArray();
            ticket.totalNumberOfItems = ticket.numberOfItemsInThis = (ushort)t.Items.Count;
            ticket.stPayment = new ST_PAYMENT[Math.Max(24, t.Payments.Count)];
            t.Payments.CopyTo(ticket.stPayment);
            ticket.totalNumberOfPayments = ticket.numberOfPaymentsInThis = (byte)t.Payments.Count;
        }

        public static uint Report(uint iface, int function, ST_FUNCTION_PARAMETERS parameters)
        {
            lock (Sync)
            {
                if (iface != InterfaceHandle) return ERR_INVALID_INTERFACE;
                switch ((FunctionFlags)function)
                {
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_CEKMECE_AC:
                        Print("*** ÇEKMECE AÇILDI ***");
                        return 0;
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_X_RAPOR:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR:
                        bool z = function == (int)FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR;
                        Print(z ? "==== Z RAPORU ====" : "==== X RAPORU ====");
                        Print(string.Format("Z NO: {0}  FİŞ SAYISI: {1}", LastZNo + 1, DayCount));
                        Print(string.Format("{0,-29} {1,10}", "TOPKDV", Amount(DayTax)));
                        Print(string.Format("{0,-29} {1,10}", "TOPLAM", Amount(DayTotal)));
                        if (!z) return 0;
                        ZReports.Add(new ST_Z_REPORT { ZNo = ++LastZNo, numberOfReceipts = DayCount, totalAmount = DayTotal, totalTax = DayTax, szDate = DateTime.Now.ToString("yyMMdd") });
                        DayTotal = DayTax = DayCount = LastFNo = 0;
                        return 0;
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_PARAM_YUKLE:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_RAPOR:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_EKU_RAPOR:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_KUMULATIF:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_SON_KOPYA:
                    case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_IKI_TARIH_ARASI:
                        Print("==== " + ((FunctionFlags)function).ToString().Replace("GMP_EXT_DEVICE_FUNC_", "").Replace("BIT_", "") + " ====");
                        Print(string.Format("Z NO: {0} - {1}  F NO: {2} - {3}  EKÜ NO: {4}", parameters.start.ZNo, parameters.finish.ZNo, parameters.start.FNo, parameters.finish.FNo, parameters.EKUNo));
                        if (parameters.start.date.day != 0)
                            Print("TARİH: " + Date(parameters.start) + " - " + Date(parameters.finish));
                        return 0;
                }
                return (uint)GMPResponseCodes.GMP_NOT_IMPLEMENTED_FEATURE;
            }
        }

        private static string Date(ST_FUNCTION_PARAMETER_LIMIT limit)
        {
            return string.Format("{0:00}.{1:00}.{2:00} {3:00}:{4:00}:{5:00}", limit.date.day, limit.date.month, limit.date.year, limit.time.hour, limit.time.minute, limit.time.second);
        }

        public static uint Refund(uint iface, ST_PAYMENT_REQUEST request)
        {
            lock (Sync)
            {
                if (iface != InterfaceHandle) return ERR_INVALID_INTERFACE;
                ST_PAYMENT_APPLICATION_INFO bank = Banks.FirstOrDefault(b => b.u16BKMId == request.bankBkmId);
                if (bank.name == null) return ERR_PAYMENT_APP_NOT_FOUND;
                Print("==== BANKA İADE ====  " + GMP_Tools.GetStringFromBytes(bank.name));
                Print(string.Format("BATCH NO: {0}  STAN NO: {1}  TERMİNAL NO: {2}", request.batchNo, request.stanNo, GMP_Tools.GetStringFromBytes(request.terminalId)));
                Print(string.Format("{0,-29} {1,10}", "İADE TUTARI", Amount(request.payAmount)));
                return 0;
            }
        }

        /// <summary>Runs the commands of one batch block in order and stops at the first failure.</summary>
        public static uint MultipleCommand(uint iface, ref ulong handle, ST_MULTIPLE_RETURN_CODE[] returnCodes, ref ushort numberOfReturnCodes, byte[] data, int length, ST_TICKET ticket)
        {
            lock (Sync)
            {
                if (iface != InterfaceHandle) return ERR_INVALID_INTERFACE;
                if (handle != 0 && (Open == null || Open.Handle != handle)) return ERR_INVALID_HANDLE;
                uint retcode = 0;
                ushort count = 0;
                for (int offset = 0; offset + 3 <= length && retcode == 0; count++)
                {
                    byte command = data[offset];
                    string json = Encoding.UTF8.GetString(data, offset + 3, (data[offset + 1] << 8) | data[offset + 2]);
                    offset += 3 + ((data[offset + 1] << 8) | data[offset + 2]);
                    retcode = Execute(iface, command, json);
                    if (count < returnCodes.Length)
                        returnCodes[count] = new ST_MULTIPLE_RETURN_CODE { indexOfSubCommand = (ushort)(count + 1), subCommand = command, retcode = retcode };
                }
                numberOfReturnCodes = count;
                if ((Open ?? Last) != null) Fill(Open ?? Last, ticket);
                handle = Open != null ? Open.Handle : 0;
                return retcode;
            }
        }

        private static uint Execute(uint iface, byte command, string json)
        {
            ulong value = 0;
            switch (command)
            {
                case 1: return Start(iface, ref value, Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(json));
                case 2: return Run(iface, 0, null, t => Header(t, Newtonsoft.Json.JsonConvert.DeserializeObject<TTicketType>(json)));
                case 3:
                    ulong[] flags = Newtonsoft.Json.JsonConvert.DeserializeObject<ulong[]>(json);
                    return Run(iface, 0, null, t => OptionFlags(t, ref value, flags[0], flags[1]));
                case 4: return Run(iface, 0, null, t => ItemSale(t, Newtonsoft.Json.JsonConvert.DeserializeObject<ST_ITEM>(json)));
                case 5:
                case 6:
                    int[] arguments = Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(json);
                    return Run(iface, 0, null, t => command == 5 ? Minus(t, arguments[0], arguments[1]) : Percent(t, arguments[0], arguments[1]));
                case 7: return Run(iface, 0, null, Pretotal);
                case 8: return Run(iface, 0, null, t => Payment(t, Newtonsoft.Json.JsonConvert.DeserializeObject<ST_PAYMENT_REQUEST>(json)));
                case 9: return Run(iface, 0, null, PrintTotals);
                case 10: return Run(iface, 0, null, PrintBeforeMF);
                case 11: return Run(iface, 0, null, PrintMF);
                case 12: return Run(iface, 0, null, VoidAll);
                case 13: return Run(iface, 0, null, t => VoidPayment(t, Newtonsoft.Json.JsonConvert.DeserializeObject<int>(json)));
                case 14: return Close(iface, 0);
            }
            return ERR_INVALID_COMMAND;
        }
    }
}
