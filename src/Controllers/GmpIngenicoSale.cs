/*
 * Drives a fiscal printer with a built-in card terminal through the GMPSmartDLL and
 * Json_GMPSmartDLL wrappers, using two routes. The direct route opens a transaction, sells items,
 * takes payment, prints totals and the fiscal footer, then closes. The batch route queues framed
 * commands in an in-memory ListView, packs them into TLV blocks and sends them with one
 * FP3_MultipleCommand. Every call shares the static CurrentInterface and ActiveTransactionHandle,
 * which CurrentInterfaceAndActiveInterFaceEsleme sets, and the 24-byte m_uniqueId buffer, which
 * IngenicopEslesme allocates. Nonzero device codes flow into HandleErrorCode, which can restart or
 * reload an interrupted transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AllaNia.Models;
using System.Data;

namespace AllaNia.Controllers
{
    public class GmpIngenicoSale
    {
        /// <summary>
        /// Items that Satis() replays onto the invoice when a receipt overflows its limit; Satis()
        /// clears the list after replaying, so each overflow starts from whatever has been added
        /// since.
        /// </summary>
        List<ST_ITEM> stItemList = new List<ST_ITEM>();
        /// <summary>
        /// Passed as the background-mode byte to every FP3_Start call and to nothing else, so
        /// changing it affects every transaction this class opens.
        /// </summary>
        public byte isBackground = 1;
        /// <summary>
        /// Per-interface 24-byte unique IDs keyed by interface handle. GetUniqueIdByInterface hands
        /// out copies and ClearTransactionUniqueId zeroes an entry in place, so neither replaces
        /// the stored array.
        /// </summary>
        private Dictionary<uint, byte[]> TransactionUniqueIdList = new Dictionary<uint, byte[]>();
        /// <summary>
        /// Static, so every instance talks to the same interface; set through
        /// CurrentInterfaceAndActiveInterFaceEsleme before any device call.
        /// </summary>
        public static uint CurrentInterface;
        /// <summary>
        /// Stays null here, so every FP3_Start gets a null signature with length 0 through the
        /// TsmSign == null checks.
        /// </summary>
        private byte[] TsmSign = null;
        /// <summary>
        /// Static and shared by all instances; every call site reads it through
        /// GetTransactionHandle. A start stores its handle here through AddTrxHandlesM, closing
        /// the receipt sets it back to 0, and YazarkasayaVeriGonder overwrites it with the handle
        /// FP3_MultipleCommand returns.
        /// </summary>
        public static ulong ActiveTransactionHandle = 0;
        /// <summary>
        /// Allocated as 24 bytes only in IngenicopEslesme; methods that clear, hex-dump or pass
        /// this buffer throw a NullReferenceException if pairing has not run on this instance.
        /// </summary>
        public byte[] m_uniqueId;
        /// <summary>
        /// Cached receipt ID as uppercase hex, two characters per byte; filled by UNIQ and by
        /// GetPayment after a successful payment.
        /// </summary>
        string uniqid = "";
        /// <summary>
        /// Used as an in-memory queue for batch commands. Each row holds a running number, the
        /// command name and the framed command as a hex string, and GetBatchCommand reads that hex
        /// back from SubItems[2].
        /// </summary>
        System.Windows.Forms.ListView listBatchCommand = new System.Windows.Forms.ListView();
        /// <summary>
        /// Collects the device's receipt unique IDs as hex strings by paging
        /// FP3_FunctionGetUniqueIdList until the reported maximum is reached or a call fails.
        /// </summary>
        public List<string> GETUniqID()
        {
            List<string> uniqIDList = new List<string>();

            uint nErrorCode;
            ushort maxNumberOfUniqueIdInReturn = 0;
            ushort numberOfUniqueIdListInThis = 0;
            // Reused as the receive buffer for every page; each element must exist before the
            // call, hence the loop that creates them.
            ST_UNIQUE_ID[] uniqueIdList = new ST_UNIQUE_ID[256];

            for (int i = 0; i < uniqueIdList.Length; i++)
            {
                uniqueIdList[i] = new ST_UNIQUE_ID();
            }

            // Read offset into the device's list. Each page asks for the room left in the 256-slot
            // buffer starting at this offset and advances by the count actually returned.
            ushort indexOfUniqueIdListToBeGet = 0;
            do
            {
                nErrorCode = Json_GMPSmartDLL.FP3_FunctionGetUniqueIdList(
                    CurrentInterface, ref uniqueIdList, (ushort)(256 - indexOfUniqueIdListToBeGet), indexOfUniqueIdListToBeGet,
                    ref maxNumberOfUniqueIdInReturn, ref numberOfUniqueIdListInThis, 50000);

                // A failed page ends paging; IDs gathered from earlier pages are still returned,
                // and the failing code reaches HandleErrorCode below.
                if (nErrorCode != 0)
                    break;
                for (int i = 0; i < numberOfUniqueIdListInThis; i++)
                {
                    string uniqueIdString = "";
                    // The width comes from m_uniqueId.Length, so pairing must have allocated it.
                    // With 24 bytes each ID becomes 48 hex characters, e.g. bytes 0x0A,0xFF give
                    // "0AFF".
                    for (int j = 0; j < m_uniqueId.Length; j++)
                    {
                        uniqueIdString += uniqueIdList[i].uniqueId[j].ToString("X2");
                    }

                    uniqIDList.Add(uniqueIdString);
                }
                indexOfUniqueIdListToBeGet += numberOfUniqueIdListInThis;
            } while (indexOfUniqueIdListToBeGet < maxNumberOfUniqueIdInReturn);

            // Called even on success; with code 0 it only looks up the message text.
            HandleErrorCode(nErrorCode);
            return uniqIDList;
        }

        /// <summary>
        /// Returns the cached receipt ID. When the cache is empty or yeni is true, it opens and
        /// immediately closes a transaction with a zeroed m_uniqueId, then hex-encodes whatever
        /// m_uniqueId holds afterwards.
        /// </summary>
        public string UNIQ(bool yeni)
        {
            if (uniqid == "" | yeni)
            {
                ulong hTrx = 0;
                // The cache is reset before the handle check, so when a transaction is already
                // active the method returns an empty string rather than the old ID.
                uniqid = "";
                if (GetTransactionHandle(CurrentInterface) == 0)
                {
                    // Zeroing first means a failed FP3_Start yields 48 '0' characters rather than
                    // bytes from an earlier receipt.
                    System.Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                    uint nErrorCode = GMPSmartDLL.FP3_Start(CurrentInterface, ref hTrx, isBackground, m_uniqueId, m_uniqueId.Length, TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);
                    if (nErrorCode == 0)
                    {
                        // Closing the probe's own handle right away keeps it from leaving an open
                        // transaction that would block the next StartTicket.
                        nErrorCode = GMPSmartDLL.FP3_Close(CurrentInterface, hTrx, 10000);
                    }
                    for (int j = 0; j < m_uniqueId.Length; j++)
                    {
                        uniqid += m_uniqueId[j].ToString("X2");
                    }
                    // Reports the start error when FP3_Start failed, otherwise the close result.
                    HandleErrorCode(nErrorCode);
                }
            }
            return uniqid;
        }
        /// <summary>
        /// Returns the shared static handle whatever interface is passed, so all call sites act on
        /// the same transaction.
        /// </summary>
        private ulong GetTransactionHandle(uint InterfaceHandle)
        {
            return ActiveTransactionHandle;
        }
        /// <summary>
        /// Sells one fixed department item and pays the same amount in cash. If the device reports
        /// the receipt limit exceeded and the user agrees, it voids the receipt and reissues the
        /// sale as an invoice before paying.
        /// </summary>
        public void Satis()
        {
            uint nErrorCode = 0;
            string sStokIsim = "UrunAdi";
            string sBarcode = "";
            // The same value 5 is used as the item amount, the invoice amount and the cash
            // payment, so all three stay equal.
            int iTutar = 5;
            UInt16 iCurrency = 949;
            byte iUnitValue = 0;
            uint iMiktar = 1;
            byte iFractNumber = 0;
            ST_TICKET stTicket = new ST_TICKET();
            ST_ITEM stItem = new ST_ITEM();
            stItem.type = 1;// Department Sale
            stItem.subType = 0;
            stItem.deptIndex = 0;
            stItem.amount = (uint)iTutar;
            stItem.currency = iCurrency;
            stItem.count = iMiktar;
            stItem.unitType = iUnitValue;
            stItem.pluPriceIndex = 0;
            stItem.countPrecition = iFractNumber;
            stItem.name = sStokIsim;
            stItem.barcode = sBarcode;
            // Aborts when no transaction could be opened; StartTicket has already reported the
            // error and closed the handle.
            nErrorCode = StartTicket(TTicketType.TProcessSale);
            if (nErrorCode != 0)
                return;

            nErrorCode = Json_GMPSmartDLL.FP3_ItemSale(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
                ref stItem, ref stTicket,
                10000);


            // Only the limit-exceeded code leads to the invoice path; any other item-sale error
            // falls through to the payment step unchanged.
            if (nErrorCode == (uint)GMPResponseCodes.GMP_LIMIT_EXCEDED)
            {
                System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Fiş limiti aşıldı. Faturalı işleme geçmek ister misiniz?", "Warning!", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The item that hit the limit is kept for the replay on the invoice.
                    stItemList.Add(stItem);
                    ST_TICKET stTicketreturn = new ST_TICKET();
                    // Reads the current ticket state into stTicket before voiding, so the copy
                    // made next still holds the pre-void ticket for replaying items.
                    nErrorCode = Json_GMPSmartDLL.FP3_GetTicket(
                        CurrentInterface, GetTransactionHandle(CurrentInterface),
                        ref stTicket,
                        10000);

                    if (nErrorCode != 0)
                    {
                        HandleErrorCode(nErrorCode);
                        return;
                    }

                    stTicketreturn = stTicket;
                    // Voids everything and closes the handle; the cleared per-interface ID then
                    // makes the next FP3_Start begin a new transaction.
                    OnBnClickedButtonVoidAll();
                    ClearTransactionUniqueId(CurrentInterface);

                    ST_INVIOCE_INFO st_invoice_info = new ST_INVIOCE_INFO();
                    ulong activeFlags = 0;
                    st_invoice_info.source = 0;
                    st_invoice_info.amount = 5;
                    st_invoice_info.currency = iCurrency;
                    // The invoice number, TCK and VKN fields are fixed buffers of 25, 12 and 12
                    // bytes, and ConvertAscToBcdArray copies the text's encoded bytes into them
                    // from offset 0.
                    st_invoice_info.no = new byte[25];
                    ConvertAscToBcdArray("123123123", ref st_invoice_info.no,
                        st_invoice_info.no.Length);

                    st_invoice_info.tck_no = new byte[12];
                    ConvertAscToBcdArray("987987897",
                        ref st_invoice_info.tck_no,    /*TCK No              */
                        st_invoice_info.tck_no.Length);

                    st_invoice_info.vk_no = new byte[12];
                    ConvertAscToBcdArray(
                          "005225545",
                        ref st_invoice_info.vk_no,    /*VKN No              */
                        st_invoice_info.vk_no.Length);


                    st_invoice_info.date = new byte[3];
                    string sFisTarihi;
                    // Builds DDMMYY from today's date. For 14 March 2024 this gives "140324",
                    // ConvertStringToHexArray packs it as 0x14,0x03,0x24, and the reverse below
                    // stores 0x24,0x03,0x14.
                    sFisTarihi = DateTime.Now.Day.ToString().PadLeft(2, '0') +
                    DateTime.Now.Month.ToString().PadLeft(2, '0') +
                    DateTime.Now.Year.ToString().Substring(2, 2).PadLeft(2, '0');
                    ConvertStringToHexArray(
                        sFisTarihi,
                        ref st_invoice_info.date,    /*050908              */
                        st_invoice_info.date.Length);
                    Array.Reverse(st_invoice_info.date);
                    // A new transaction is started only when the shared handle reads 0; otherwise
                    // the invoice is set on the transaction that handle names.
                    if (GetTransactionHandle(CurrentInterface) == 0)
                    {
                        ulong trx_handle = 0;
                        nErrorCode = GMPSmartDLL.FP3_Start(
                            CurrentInterface, ref trx_handle, isBackground,
                            GetUniqueIdByInterface(CurrentInterface), 24,
                            null, 0,
                            null, 0, 10000);
                        AddTrxHandlesM(CurrentInterface, trx_handle, isBackground);
                        // A start or option-flag failure is reported but does not stop the flow;
                        // FP3_SetInvoice still runs and its own error ends the method.
                        if (nErrorCode != 0)
                            HandleErrorCode(nErrorCode);
                        // The option value 7 matches the one used by every other start path in
                        // this class.
                        nErrorCode = GMPSmartDLL.FP3_OptionFlags(
                            CurrentInterface,
                            GetTransactionHandle(CurrentInterface),
                            ref activeFlags,
                            7, 0, 10000);
                        if (nErrorCode != 0)
                            HandleErrorCode(nErrorCode);
                    }


                    nErrorCode = Json_GMPSmartDLL.FP3_SetInvoice(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref st_invoice_info, ref stTicket,
                   10000
                    );

                    if (nErrorCode != 0)
                    {
                        HandleErrorCode(nErrorCode);
                        return;
                    }

                    nErrorCode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface),
               TTicketType.TInvoice, 10000);
                    // A header that is already set is accepted, so the replay can go on when the
                    // transaction already carries one.
                    if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET)
                    {
                        HandleErrorCode(nErrorCode);
                        return;
                    }

                    // Each stored item is copied into a local so it can be passed by ref; all
                    // replays write into stTicketreturn, and the first failure stops the replay
                    // and the method.
                    foreach (var item in stItemList)
                    {
                        var stIt = item;
                        nErrorCode = Json_GMPSmartDLL.FP3_ItemSale(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
                 ref   stIt, ref   stTicketreturn,
            10000);

                        if (nErrorCode != 0)
                        {
                            HandleErrorCode(nErrorCode);
                            return;
                        }
                    }
                    stItemList.Clear();
                    HandleErrorCode(nErrorCode);
                }
            }

            //Ödeme Yazdırma
            // The cash payment below runs whether or not the invoice branch ran, and also when the
            // user cancelled the invoice prompt.
            ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
            for (int i = 0; i < stPaymentRequest.Length; i++)
            {
                stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
            }

            stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
            stPaymentRequest[0].subtypeOfPayment = 0;
            stPaymentRequest[0].payAmount = (uint)iTutar;
            stPaymentRequest[0].payAmountCurrencyCode = iCurrency;
            // GetPayment finalizes and closes the receipt only when the paid total covers the
            // amount due.
            GetPayment(stPaymentRequest, 1);
        }


        /// <summary>
        /// Takes one payment and builds a summary text of installments, totals, remaining amount or
        /// cash-back and card details. When the receipt is fully paid it prints totals, the
        /// pre-footer, a thank-you line with a bitmap and the fiscal footer, then closes.
        /// </summary>
        private uint GetPaymentM(ST_PAYMENT_REQUEST[] stPaymentRequest, int numberOfPayments)
        {
            uint nErrorCode;
            ST_TICKET stTicket = new ST_TICKET();
            String info = "";

            nErrorCode = Json_GMPSmartDLL.FP3_Payment(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
               ref  stPaymentRequest[0],
                ref stTicket,
               5000);

            // Default amount due is the receipt total plus the contribution amount; a cash-advance
            // or invoice amount replaces it below.
            uint totalAmount = stTicket.TotalReceiptAmount + stTicket.KatkiPayiAmount;

            switch (nErrorCode)
            {
                case 0:
                    {
                        if (stPaymentRequest[0].numberOfinstallments != 0)
                            info += (string.Format("TAKSIT SAYISI : {0}", stPaymentRequest[0].numberOfinstallments));

                        // Precedence: a nonzero cash-advance amount wins, then a nonzero invoice
                        // amount, otherwise the plain receipt total is shown.
                        if (stTicket.KasaAvansAmount != 0) 
                        {
                            info += (string.Format("KASA AVANS TOTAL: {0}", formatAmountM(stTicket.KasaAvansAmount, ECurrency.CURRENCY_TL)));
                            totalAmount = stTicket.KasaAvansAmount;
                        }
                        else if (stTicket.invoiceAmount != 0)
                        {
                            info += (string.Format("INVOICE TOTAL : {0}", formatAmountM(stTicket.invoiceAmount, ECurrency.CURRENCY_TL)));
                            totalAmount = stTicket.invoiceAmount;
                        }
                        else
                            info += (string.Format("TOTAL : {0}", formatAmountM(stTicket.TotalReceiptAmount, ECurrency.CURRENCY_TL)));

                        // When there is no cash-back, the remainder is the cash-desk amount minus
                        // the first payment, or else due minus paid. For example, due 1500 and
                        // paid 1000 show "5.00 TL".
                        if (stTicket.CashBackAmount != 0)
                            info += (string.Format(Environment.NewLine + "CASHBACK : {0}", formatAmountM(stTicket.CashBackAmount, ECurrency.CURRENCY_TL)));
                        else
                            info += (string.Format(Environment.NewLine + "REMAIN : {0}", formatAmountM(stTicket.KasaPaymentAmount != 0 ? stTicket.KasaPaymentAmount - stTicket.stPayment[0].payAmount : totalAmount - stTicket.TotalReceiptPayment, ECurrency.CURRENCY_TL)));

                        // For card payments the last payment entry, index totalNumberOfPayments -
                        // 1, supplies bank name, approval code and PAN, so at least one payment
                        // must be in the ticket.
                        if (stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_CREDIT_CARD || stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_COMMERCIAL_CARD)
                        {
                            info += (string.Format(Environment.NewLine + "{0}", stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.bankName));
                            info += (string.Format(Environment.NewLine + "ONAY KODU : {0}", stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.authorizeCode));
                            info += (string.Format(Environment.NewLine + "{0}", stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.stCard.pan));
                        }


                        // Partial payments skip this block and leave the receipt open for another
                        // payment call.
                        if (stTicket.TotalReceiptPayment>=totalAmount)
                        {
                            nErrorCode = GMPSmartDLL.FP3_PrintTotalsAndPayments(
                                CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                            // Each print step goes on when the handle is reported as already in
                            // use; any other error breaks out and is reported below without
                            // closing.
                            if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                                break;

                            nErrorCode = GMPSmartDLL.FP3_PrintBeforeMF(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                            if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                                break;
                            ST_USER_MESSAGE[] stUserMessage = new ST_USER_MESSAGE[2];
                            for (int i = 0; i < stUserMessage.Length; i++)
                            {
                                stUserMessage[i] = new ST_USER_MESSAGE();
                            }

                            // The first line is centred text; its length byte is the string's
                            // character count.
                            stUserMessage[0].flag = (int)GMPResponseCodes.SET_MSG_ALIGN_CENTER | (int)GMPResponseCodes.TAG_PRT_MSG_TEXT;
                            stUserMessage[0].message = "Teşekkur Ederiz";
                            stUserMessage[0].len = (byte)"Teşekkur Ederiz".Length;
                            // The second entry carries a bitmap path instead of text, with its
                            // length byte again set from the string.
                            stUserMessage[1].flag = 0x410; //USE_BITMAP_FLAG | TAG_PRT_MSG_TEXT
                            stUserMessage[1].message = "/Bitmap/INGEW.bmp";
                            stUserMessage[1].len = (byte)"/Bitmap/INGEW.bmp".Length;

                            nErrorCode = Json_GMPSmartDLL.FP3_PrintUserMessage(
                                CurrentInterface, GetTransactionHandle(CurrentInterface),
                                ref stUserMessage, 2,
                                ref stTicket, //Use a dummy ticket
                                10000);
                            nErrorCode = GMPSmartDLL.FP3_PrintMF(
                                CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                            if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                                break;

                            // The per-interface ID is cleared before closing, so the next
                            // transaction does not reuse this receipt's ID.
                            ClearTransactionUniqueId(CurrentInterface);
                            ulong trx_handle = GetTransactionHandle(CurrentInterface);
                            nErrorCode = GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                            if (nErrorCode != 0)
                            {
                                break;
                            }
                        }
                        break;
                    }
                // A bank error needs nothing extra here; the code is passed to HandleErrorCode
                // below.
                case (uint)GMPResponseCodes.GMP_BANK_APPLICATION_INTERRUPTED_BANK_ERROR:
                    {
                        break;
                    }
                case (uint)GMPResponseCodes.GMP_BANK_APPLICATION_INTERRUPTED_TIMEOUT:
                    {

                        // On a bank timeout the error and application-error texts of the last
                        // payment are appended, but only for card payments with at least one
                        // payment recorded.
                        if (stTicket.totalNumberOfPayments != 0)
                        {
                            if (stTicket.stPayment[0] != null)
                            {
                                if (stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_CREDIT_CARD || stPaymentRequest[0].typeOfPayment == (uint)EPaymentTypes.PAYMENT_COMMERCIAL_CARD)
                                {
                                    info += (string.Format(Environment.NewLine + "{0}({1})", stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.ErrorMsg, stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.ErrorCode));
                                    info += (string.Format(Environment.NewLine + "{0}({1})", stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.AppErrorMsg, stTicket.stPayment[stTicket.totalNumberOfPayments - 1].stBankPayment.stPaymentErrMessage.AppErrorCode));
                                }
                            }
                        }

                        break;
                    }
                default:
                    break;
            }

            HandleErrorCode(nErrorCode);
            return nErrorCode;
        }

        private void AddTrxHandlesM(uint hInt, ulong hTrx, Byte IsBackGround)
        {
            ACTIVE_TRX_HANDLE = hTrx;
        }

        /// <summary>
        /// When the device reports a unique ID already in its list, asks the user whether to load
        /// that receipt. On yes it restarts with the interface's stored ID, and a handle-in-use
        /// reply triggers ReloadTransaction to read the open ticket back.
        /// </summary>
        public void HandleErrorCodeM(uint errorCode)
        {
            ulong hTrx = 0;

            if (errorCode == (uint)GMPResponseCodes.GMP_UNIQUEID_ALREADY_IN_LIST)
            {
                if (System.Windows.Forms.MessageBox.Show("ÖKC Fisi Yenilenmis. Yüklemek ister misiniz?", "UYARI", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    uint error = GMPSmartDLL.FP3_Start(CurrentInterface, ref hTrx, isBackground, GetUniqueIdByInterface(CurrentInterface), 24, TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);
                    AddTrxHandlesM(CurrentInterface, hTrx, isBackground);
                    if (error == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                        error = ReloadTransaction();
                }
            }
       }

        /// <summary>
        /// Reapplies option flags 7 to the shared handle and reads the current ticket once.
        /// </summary>
        private uint ReloadTransactionM()
        {
            uint nErrorCode;

            ST_TICKET stTicket = new ST_TICKET();
            ulong activeFlags = 0;

            UpdateTrxHandlesM(CurrentInterface);

            nErrorCode = GMPSmartDLL.FP3_OptionFlags(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
                ref activeFlags,
                7, 0,
                10000);

            nErrorCode = Json_GMPSmartDLL.FP3_GetTicket(
                            CurrentInterface, GetTransactionHandle(CurrentInterface),
                            ref stTicket,
                            10000);
            for (int i = 0; i < stTicket.numberOfPaymentsInThis; i++)
                if (nErrorCode != 0)
                {
                    return nErrorCode;
                }
            return 0;
        }

        private void UpdateTrxHandlesM(uint hInt)
        {
        }

        /// <summary>
        /// Returns a new 24-byte copy of the stored ID for the interface, or a fresh zeroed array
        /// when the interface has no entry, so callers never alias the stored array.
        /// </summary>
        private byte[] GetUniqueIdByInterfaceM(uint InterfaceHandle)
        {
            byte[] uniqueId = new byte[24];
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
                Array.Copy(TransactionUniqueIdList[InterfaceHandle], uniqueId, 24);

            return uniqueId;
        }

        /// <summary>
        /// Splits an amount in hundredths into whole and fractional parts and adds a currency
        /// suffix. For example, 1234 in TL gives "12.34 TL", 5 gives "0.05 TL", CURRENCY_NONE adds
        /// nothing, and an unknown currency adds " ?".
        /// </summary>
        public string formatAmountM(uint amount, ECurrency currency)
        {
            string strAmount = "";
            strAmount = string.Format("{0}.{1:00}", amount / 100, amount % 100);
            switch (currency)
            {
                case ECurrency.CURRENCY_NONE:
                    break;
                case ECurrency.CURRENCY_DOLAR:
                    {
                        strAmount += " $";
                    }
                    break;
                case ECurrency.CURRENCY_EU:
                    {
                        strAmount += " €";
                    }
                    break;
                case ECurrency.CURRENCY_TL:
                    {
                        strAmount += " TL";
                    }
                    break;
                default:
                    {
                        strAmount += " ?";
                    }
                    break;
            }

            return strAmount;
        }



        /// <summary>
        /// Returns the shared static handle whatever interface is passed.
        /// </summary>
        private ulong GetTransactionHandleM(uint InterfaceHandle)
        {
            return ActiveTransactionHandle;
        }




        /// <summary>
        /// Opens a transaction when none is active and loops on a handle-in-use reply. OK on the
        /// prompt reloads the unfinished ticket and returns, while Cancel voids it and tries the
        /// start again; success goes on to the header and option flags.
        /// </summary>
        private uint StartTicketM(TTicketType ticketType)
        {
            ulong hTrx = 0;
            uint nErrorCode = 0;

            while (true)
            {
                if (GetTransactionHandle(CurrentInterface) == 0)
                {
                    // Sales keep the stored ID so an interrupted sale can resume; other ticket
                    // types clear it first so the device starts a new receipt.
                    if (ticketType != TTicketType.TProcessSale)
                        ClearTransactionUniqueId(CurrentInterface);

                    // Seven bytes of extra data; the length argument 7 passed with it must match
                    // the array length.
                    byte[] userData =
                    new byte[]{0x54, 0x54, 0x54, 0x54, 0x54, 0x54, 0x54};
                    nErrorCode = GMPSmartDLL.FP3_Start(
                                                          CurrentInterface, ref hTrx, isBackground,
                        GetUniqueIdByInterface(CurrentInterface), 24,
                        TsmSign, TsmSign == null ? 0 : TsmSign.Length,
                       userData, 7, 10000);

                    AddTrxHandlesM(CurrentInterface, hTrx, isBackground);

                    if (nErrorCode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Tamamlanmamış İşlem", "Tamamlanmamış işlem var ", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                        {
                            return ReloadTransaction();
                        }
                        else
                        {
                            OnBnClickedButtonVoidAll();
                            continue;
                        }
                    }
                    else if (nErrorCode == 0)
                        nErrorCode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), ticketType, 10000);

                    if (nErrorCode == 0)
                    {
                        ulong activeFlags = 0;
                        nErrorCode = GMPSmartDLL.FP3_OptionFlags(
                            CurrentInterface, GetTransactionHandle(CurrentInterface),
                            ref activeFlags, 7, 0, 10000);
                    }
                }

                // Any failure is reported and the handle is closed, so the device is not left with
                // a half-opened transaction.
                if (nErrorCode != 0)
                {
                    HandleErrorCode(nErrorCode);
                    ulong trx_handle = GetTransactionHandle(CurrentInterface);
                    GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                }
                return nErrorCode;
            }
        }

        /// <summary>
        /// Voids the whole receipt; only after a successful void does it close the handle and clear
        /// the per-interface ID. A failed void leaves the transaction open.
        /// </summary>
        private void OnBnClickedButtonVoidAllM()
        {
            uint nErrorCode;
            ST_TICKET stTicket = new ST_TICKET();

            nErrorCode = Json_GMPSmartDLL.FP3_VoidAll(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
                ref stTicket,
                10000);

            if (nErrorCode != 0)
            {
                HandleErrorCode(nErrorCode);
            }
            else
            {
                ulong trx_handle = GetTransactionHandle(CurrentInterface);
                GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                ClearTransactionUniqueId(CurrentInterface);
                HandleErrorCode(nErrorCode);
            }
        }


        /// <summary>
        /// Sells a table of items through the batch route. The queueing calls follow the device's
        /// order: start, header, option flags, items, payment, totals, pre-footer, footer, close.
        /// YazarkasayaVeriGonder then sends the queue and its code comes back in error; any
        /// exception is logged rather than thrown.
        /// </summary>
        public string Satis(DataTable dt, out uint? error, uint NakitToplam = 0, uint KrediToplam = 0,int basamak=0,string uniqid="")
        {
            error = null;
            try
            {
                // Blocks the caller until the user dismisses this box.
                System.Windows.Forms.MessageBox.Show("Satış kısmı");

                // A nonempty uniqid (the parameter, not the field) is loaded into m_uniqueId as
                // hex pairs. It must have an even length and at most 48 digits, otherwise the copy
                // throws and the whole sale is skipped and logged.
                if (uniqid != "")
                {
                    ConvertStringToHexArray(uniqid, ref m_uniqueId, m_uniqueId.Length);
                }
 
                HandleAc();
                FisBasligiYazdir();
                OptionFlags();
                DepartmentSale(dt);
                OdemeSekliYazdir(NakitToplam, KrediToplam);
                ToplamYazdir();
                MFOnceYazdir();
                MFYazdir();
                HandleKapat();
                error = YazarkasayaVeriGonder();

            }
            catch (Exception e )
            {
                LogWriter.Instance.LogInfo(e.ToString());
            }

            // Returns the cached ID; with the cache empty this opens and closes a probe
            // transaction through UNIQ.
            return UNIQ(false);
        }
        public string Create_UNIQ()
        {
            // Forces UNIQ to drop the cached ID and probe the device again.
            return UNIQ(true);
        }
        /// <summary>
        /// Sells one department item, then pays it: 1 means cash and the result is discarded, so
        /// null is returned; 2 means credit card and the payment code is returned; any other value
        /// leaves the receipt unpaid and returns null.
        /// </summary>
        public uint? Satis(int nakitKredi,string urunAdi, string barkod, uint tutar, int kisim)
        {
            try
            {
                UInt16 sCurrency = 949;
                uint iFirstAmount = 0;
                byte ubyFlags = 0;
                byte ubyFirstFlags = 0;


                ST_ITEM stItem = new ST_ITEM();
                stItem.type = 1;// Department Sale
                stItem.subType = 0;
                // Departments are numbered from 1 on the caller's side; kisim 1 becomes index 0,
                // while kisim 0 wraps to 255 in the byte cast.
                stItem.deptIndex = (byte)(kisim - 1);
                stItem.amount = tutar;
                stItem.currency = sCurrency;
                stItem.count = iFirstAmount;
                stItem.unitType = ubyFlags;
                stItem.pluPriceIndex = 0;
                stItem.countPrecition = ubyFirstFlags;
                stItem.name = urunAdi;
                stItem.barcode = barkod;
                KisimClick(stItem);
                if (nakitKredi == 1)
                {
                    NakitClick(tutar);
                }
                else  if(nakitKredi == 2)
                {
                    return KrediKartı(tutar);
                }
              
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogInfo(ex.ToString());
            }
            
            return null;
        }

        /// <summary>
        /// Adds one item to the current receipt, opening a transaction through StartTicket when
        /// none is active, and repeats the whole start-and-sell cycle on device code 2077.
        /// </summary>
        public void KisimClick(ST_ITEM stItem)
        {
            ST_TICKET stTicket = new ST_TICKET();
            ulong activeFlags = 0;

            uint nErrorCode;

            while (true)
            {
                // StartTicket returns 0 without starting anything when a transaction is already
                // open, so successive calls add items to the same receipt.
                nErrorCode = StartTicket(TTicketType.TProcessSale);

                if (nErrorCode != 0)
                {
                    LogWriter.Instance.LogInfo(nErrorCode.ToString() + " KisimClick 96");
                    return;
                }

                if (nErrorCode == 0)
                    nErrorCode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref activeFlags, 15, 0, 10000);

                nErrorCode = Json_GMPSmartDLL.FP3_ItemSale(
                     CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref  stItem, ref   stTicket,
                    10000);

                // On 2077 the local ID buffer is zeroed and the handle closed before looping, so
                // the retry starts a new transaction instead of resuming the old one.
                if (nErrorCode == 2077u)
                {
                    LogWriter.Instance.LogInfo(nErrorCode.ToString() + " KisimClick 107");
                    Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                    ulong trx_handle = GetTransactionHandle(CurrentInterface);
                    GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                    continue;
                }
                break;
            }

            // Both branches report the code; a failure is also logged.
            if (nErrorCode != 0)
            {
                LogWriter.Instance.LogInfo(nErrorCode.ToString() + " KisimClick 114");
                HandleErrorCode(nErrorCode);
            }
            else
                HandleErrorCode(nErrorCode);
        }

        //Nakit Ödeme
        private uint? NakitClick(uint amount)
        {
            // Pays the given amount as a single cash TL payment through GetPayment and returns the
            // device code.
            UInt16 sCurrency = 949;
            ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
            for (int i = 0; i < stPaymentRequest.Length; i++)
            {
                stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
            }
            stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
            stPaymentRequest[0].subtypeOfPayment = 0;
            stPaymentRequest[0].payAmount = amount;
            stPaymentRequest[0].payAmountCurrencyCode = sCurrency;
            return GetPayment(stPaymentRequest, 1);
        }



        /// <summary>
        /// Ensures a transaction with a header and option flags is open. It asks the library
        /// whether a handle exists rather than reading the shared static, and returns 0 at once
        /// when one does.
        /// </summary>
        private uint StartTicket(TTicketType ticketType)
        {
       
            try
            {
                uint nErrorCode = 0;
                ulong hTrx = GMPSmartDLL.FiscalPrinter_GetHandle();
                if (hTrx == 0)
                {
                    // Non-sale tickets start with a zeroed m_uniqueId; sales reuse the current ID.
                    if (ticketType != TTicketType.TProcessSale)
                        Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                   
                    nErrorCode = GMPSmartDLL.FP3_Start(
                                                                 CurrentInterface, ref hTrx, isBackground,
                       m_uniqueId, m_uniqueId.Length,
                       TsmSign, TsmSign == null ? 0 : TsmSign.Length,
                       null, 0, 10000);
                    AddTrxHandlesM(CurrentInterface, hTrx, isBackground);

                    // An unfinished transaction is voided and closed through FisIptal. The code
                    // stays nonzero, so the block below still reports it and this call returns the
                    // failure.
                    if (nErrorCode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                    {
                        FisIptal();
                    }
                    else if (nErrorCode == 0)
                        nErrorCode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface), ticketType, 10000);

                    if (nErrorCode == 0)
                    {
                        ulong activeFlags = 0;
                        nErrorCode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface),
                                        ref activeFlags, 7, 0, 10000);
                    }
                }

                // Any failure is reported and the shared handle is closed and cleared, so callers
                // can simply return on a nonzero result.
                if (nErrorCode != 0)
                {
                    HandleErrorCode(nErrorCode);
                    ulong trx_handle = GetTransactionHandle(CurrentInterface);
                    GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                    ACTIVE_TRX_HANDLE = 0;
                }
                return nErrorCode;
            }
            catch (Exception e)
            {
                // An exception yields its own code, so callers stop as on any failed start.
                return (uint)e.HResult;
            }
        }


        /// <summary>
        /// Looks up the message text for every code. For a unique ID already in the list it
        /// restarts with the same m_uniqueId, and when that transaction is still in use it reloads
        /// it and looks up the reload result too.
        /// </summary>
        public void HandleErrorCode(uint errorCode)
        {
            DisplayErrorMessage(errorCode);
            ulong trx_handle = 0;

            if (errorCode == (uint)GMPResponseCodes.GMP_UNIQUEID_ALREADY_IN_LIST)
            {
                uint error = GMPSmartDLL.FP3_Start(CurrentInterface, ref trx_handle, isBackground, m_uniqueId, m_uniqueId.Length,
                    TsmSign, TsmSign == null ? 0 : TsmSign.Length, null, 0, 10000);

                if (error == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                    error = ReloadTransaction();
                DisplayErrorMessage(error);
            }
        }

        /// <summary>
        /// Fills a local 256-byte buffer with the library's text for the code.
        /// </summary>
        public void DisplayErrorMessage(uint errorCode)
        {
            byte[] Message = new byte[256];

            GMPSmartDLL.GetErrorMessage(errorCode, Message);
        }



        /// <summary>
        /// Reapplies option flags to the shared handle, then reads the ticket repeatedly until one
        /// reply holds all printer lines, items and payments; the first read error is returned.
        /// </summary>
        private uint ReloadTransaction()
        {
            uint nErrorCode;

            ST_TICKET stTicket = new ST_TICKET();
            ulong activeFlags = 0;

      
            nErrorCode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface),
                                            ref activeFlags, 7, 0, 10000);

            while (true)
            {
                nErrorCode = Json_GMPSmartDLL.FP3_GetTicket(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref stTicket,
                    10000);
                if (nErrorCode != 0)
                {
                    return nErrorCode;
                }
                // Each condition compares the reply's counts with the totals, so a reply that
                // holds everything reaches the break.
                if (stTicket.totalNumberOfPrinterLines > stTicket.numberOfPrinterLinesInThis)
                {

                    continue;

                }
                else if (stTicket.totalNumberOfItems > stTicket.numberOfItemsInThis)
                {

                    continue;

                }
                else if (stTicket.totalNumberOfPayments > stTicket.numberOfPaymentsInThis)
                {
                    continue;

                }
                break;
            }
            return 0;

        }

        /// <summary>
        /// Sends one payment for the active receipt and, when paid covers due, prints totals,
        /// pre-footer, thank-you message and fiscal footer, then closes. On any successful payment
        /// the receipt ID from the reply is cached in uniqid.
        /// </summary>
        private uint GetPayment(ST_PAYMENT_REQUEST[] stPaymentRequest, int numberOfPayments)
        {
            uint nErrorCode;
            ST_TICKET stTicket = new ST_TICKET();
            ulong activeFlags = 0;

            nErrorCode = GMPSmartDLL.FP3_OptionFlags(CurrentInterface, GetTransactionHandle(CurrentInterface),
                                ref activeFlags, 7, 0, 10000);
            if (nErrorCode != 0)
                HandleErrorCode(nErrorCode);


            // The payment call gets a timeout ten times longer than the 10000 used elsewhere,
            // leaving room for card processing on the terminal.
            nErrorCode = Json_GMPSmartDLL.FP3_Payment(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
               ref  stPaymentRequest[0],
                ref  stTicket,
                100000);
            // Due is receipt total plus contribution, replaced by a nonzero cash-advance amount or
            // else a nonzero invoice amount.
            uint totalAmount = stTicket.TotalReceiptAmount + stTicket.KatkiPayiAmount;

            if (stTicket.KasaAvansAmount != 0)
                totalAmount = stTicket.KasaAvansAmount;
            else if (stTicket.invoiceAmount != 0)
                totalAmount = stTicket.invoiceAmount;

            switch (nErrorCode)
            {
                case (uint)GMPResponseCodes.GMP_OK:
                    // For example, with total 1000 and a first payment of 600 the receipt stays
                    // open; a second payment of 400 brings paid to 1000 and finalizes it.
                    if (stTicket.TotalReceiptPayment >= totalAmount)
                    {
                        nErrorCode = GMPSmartDLL.FP3_PrintTotalsAndPayments(
                            CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                        // Handle-in-use is tolerated at each print step; any other error skips the
                        // remaining steps and the close and is reported below.
                        if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                            break;

                        nErrorCode = GMPSmartDLL.FP3_PrintBeforeMF(CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                        if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                            break;


                        ST_USER_MESSAGE[] stUserMessage = new ST_USER_MESSAGE[2];
                        for (int i = 0; i < stUserMessage.Length; i++)
                        {
                            stUserMessage[i] = new ST_USER_MESSAGE();
                        }
                        stUserMessage[0].flag = (int)GMPResponseCodes.SET_MSG_ALIGN_CENTER | (int)GMPResponseCodes.TAG_PRT_MSG_TEXT;
                        stUserMessage[0].message = "Teşekkur Ederiz";
                        stUserMessage[0].len = (byte)"Teşekkur Ederiz".Length;
                        stUserMessage[1].flag = 0x410;//USE_BITMAP_FLAG | TAG_PRT_MSG_TEXT
                        stUserMessage[1].message = "/Bitmap/INGEW.bmp";
                        stUserMessage[1].len = (byte)"/Bitmap/INGEW.bmp".Length;

                        nErrorCode = Json_GMPSmartDLL.FP3_PrintUserMessage(
                            CurrentInterface, GetTransactionHandle(CurrentInterface),
                            ref stUserMessage, 2,
                            ref stTicket, //Use a dummy ticket
                            10000);
                        nErrorCode = GMPSmartDLL.FP3_PrintMF(
                            CurrentInterface, GetTransactionHandle(CurrentInterface), 10000);
                        if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                            break;


                        // Zeroing the ID before closing makes the next StartTicket begin a new
                        // receipt; a closed receipt no longer holds the shared handle.
                        Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                        ulong trx_handle = GetTransactionHandle(CurrentInterface);
                        nErrorCode = GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                        if (nErrorCode == 0)
                            ACTIVE_TRX_HANDLE = 0;
                    }
                    String MessageFis = "";
                    // Runs also after a partial payment; 24 bytes give a 48-character hex string.
                    for (int i = 0; i < 24; i++)
                    {
                        MessageFis += stTicket.uniqueId[i].ToString("X2");
                    }
                    uniqid = MessageFis;
                    break;
                default:
                    break;
            }

            HandleErrorCode(nErrorCode);
            return nErrorCode;
        }

        /// <summary>
        /// Pays by credit card through the first payment application the device lists. Returns null
        /// when the list cannot be read or no BKM application exists, an exception's own code when
        /// one occurs, otherwise the GetPayment code.
        /// </summary>
        public uint? KrediKartı(uint amount)
        {
            try
            {
                UInt16 currency = 949;
                byte numberOfTotalRecords = 0;
                byte numberOfRecordsReceived = 0;
                ST_PAYMENT_APPLICATION_INFO[] stPaymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];

                uint getApplicationInfoResult = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(
                    CurrentInterface, ref numberOfTotalRecords,
                    ref numberOfRecordsReceived, ref stPaymentApplicationInfo,
                    24);
                // A read error is reported before returning null; a zero BKM count returns null
                // silently.
                if (getApplicationInfoResult != 0)
                {
                    HandleErrorCode(getApplicationInfoResult);
                    return null;
                }
                else
                    if (numberOfRecordsReceived == 0)
                    return null;

                int ins = 0;
                UInt16 dCurrency = currency;
                ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
                for (int i = 0; i < stPaymentRequest.Length; i++)
                {
                    stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
                }
                // The request's currency is set from dCurrency while it still holds 949; dCurrency
                // is then reused to carry the BKM ID.
                stPaymentRequest[0].typeOfPayment = (int)EPaymentTypes.PAYMENT_CREDIT_CARD;
                stPaymentRequest[0].subtypeOfPayment = 0;
                stPaymentRequest[0].payAmount = amount;
                stPaymentRequest[0].payAmountCurrencyCode = dCurrency;

                if (numberOfRecordsReceived > 0)
                    dCurrency = stPaymentApplicationInfo[0].u16BKMId;
                else
                    dCurrency = 0;

                if (dCurrency.Equals(null))
                    stPaymentRequest[0].bankBkmId = 0;
                else
                    stPaymentRequest[0].bankBkmId = dCurrency;

                // Zero installments is the single-payment request.
                stPaymentRequest[0].numberOfinstallments = (UInt16)ins;
                // Raw data is sent as the default-encoding bytes of a fixed text, and its length
                // field is set from the byte count.
                stPaymentRequest[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                stPaymentRequest[0].rawDataLen = (UInt16)stPaymentRequest[0].rawData.Length;

                return GetPayment(stPaymentRequest, 1);
            }
            catch (Exception er)
            {
                return (uint)er.HResult;
            }
        }

        /// <summary>
        /// Asks the device for a subtotal of the active receipt and reports any error; exceptions
        /// are swallowed.
        /// </summary>
        public void AraToplam()
        {
            try
            {
                uint error;

                ST_TICKET stTicket = new ST_TICKET();
                error = Json_GMPSmartDLL.FP3_Pretotal(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref stTicket,
                    10000);

                if (error != 0)
                {
                    HandleErrorCode(error);
                    return;
                }

            }
            catch (Exception)
            { }
        }

        public void IslemIptal(int urunIndex)
        {
            try
            {
                uint nErrorCode;

                ulong hTrx = 1;
                ST_TICKET stTicket = new ST_TICKET();
                nErrorCode = Json_GMPSmartDLL.FP3_VoidItem(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    (UInt16)(urunIndex - 1),//0 dan başlıyor
                    hTrx,
                    0,
                    ref stTicket,
                    10000);

                if (nErrorCode != 0)
                {
                    HandleErrorCode(nErrorCode);
                    return;
                }

            }
            catch (Exception)
            { }
        }//iptal Fonksiyonu

        /// <summary>
        /// Voids the whole active receipt; on success closes the handle and zeroes m_uniqueId. A
        /// failed void is reported and leaves the transaction open, and exceptions are swallowed.
        /// </summary>
        public void FisIptal()
        {
            try
            {
                uint nErrorCode;
                ST_TICKET stTicket = new ST_TICKET();

                nErrorCode = Json_GMPSmartDLL.FP3_VoidAll(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref stTicket,
                    10000);
                if (nErrorCode != 0)
                {
                    HandleErrorCode(nErrorCode);
                    return;
                }

                ulong trx_handle = GetTransactionHandle(CurrentInterface);
                GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                ACTIVE_TRX_HANDLE = 0;
                Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                HandleErrorCode(nErrorCode);
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Encodes Value with the default encoding and passes it to Utility.GMP_AscToBcd, asking
        /// for half as many output bytes as input characters (a 6-character value asks for 3) into
        /// a fixed 16-byte result.
        /// </summary>
        public byte[] GMP_AscToBcd(string Value)
        {
            byte[] AccBytes = new byte[32];
            byte[] BccBytes = new byte[16];
            var enc = System.Text.Encoding.Default;
            ushort AccLen = (ushort)Value.Length;

            AccBytes = enc.GetBytes(Value);
            Utility.GMP_AscToBcd(ref BccBytes, (ushort)(AccLen / 2), ref AccBytes, AccLen);

            return BccBytes;
        }

        /// <summary>
        /// Pairs with the device and checks for an unfinished transaction. It returns true only
        /// when the user chose to resume that transaction; every exception is rethrown to the
        /// caller.
        /// </summary>
        public bool IngenicopEslesme(string In_DeviceBrand, string In_DeviceModel, string In_DeviceEcrRegisterNo, string In_DeviceSerialNum, string In_ProcOrderNum)
        {
            bool UzantiliMI = false;
            try
            {
                uint nErrorCode;
                ST_ECHO echo = new ST_ECHO();
                // The echo result is overwritten by the pairing call and never checked.
                nErrorCode = Json_GMPSmartDLL.FP3_Echo(CurrentInterface, ref echo, 10000);
                ST_GMP_PAIR stGmpPair = new ST_GMP_PAIR();

                stGmpPair.szExternalDeviceBrand = In_DeviceBrand;
                stGmpPair.szExternalDeviceModel = In_DeviceModel;
                stGmpPair.szEcrSerialNumber = In_DeviceEcrRegisterNo;
                stGmpPair.szExternalDeviceSerialNumber = In_DeviceSerialNum;
                stGmpPair.szProcOrderNumber = In_ProcOrderNum;

                // This is the only place m_uniqueId is created; pairing must run before any method
                // that reads or clears it.
                m_uniqueId = new byte[24];
                ST_GMP_PAIR_RESP stGmpPairResp = new ST_GMP_PAIR_RESP();

                nErrorCode = Json_GMPSmartDLL.FP3_StartPairingInit(CurrentInterface, ref stGmpPair, ref stGmpPairResp, 10000);

                // A failed pairing is reported and ends the method with false before any TLV
                // access.
                if(nErrorCode!=0)
                {
                    HandleErrorCode(nErrorCode);
                    return false;
                }
  
                System.Threading.Thread.Sleep(100);

                byte[] buffer = new byte[100];
                short iReceivedDataLen = 0;
                nErrorCode = GMPSmartDLL.FP3_GetTlvData(CurrentInterface, 0xDFED06, buffer, (short)buffer.Length, out iReceivedDataLen);


                // The received bytes are written as hex digits after a leading "0" and then parsed
                // as a decimal number. Bytes 0x12,0x34 give "01234" and 1234; a byte with a digit
                // A–F throws a FormatException, which reaches the caller.
                string sIngenicoKasaNo = "0";
                for (int i = 0; i < iReceivedDataLen; i++)
                {
                    sIngenicoKasaNo += buffer[i].ToString("X2");
                }

                int iIngenicoKasaNo = Convert.ToInt32(sIngenicoKasaNo);

                HandleErrorCode(nErrorCode);


                //******************************************************GenericVasData*********************************************
                byte[] buffer1 = new byte[100];
                // Reads the same tag before and after the write below, so each read result is
                // reported separately.
                short iReceivedDataLen1 = 0;
                nErrorCode = GMPSmartDLL.FP3_GetTlvData(CurrentInterface, 0xDFED54, buffer1, (short)buffer1.Length, out iReceivedDataLen1);
                HandleErrorCode(nErrorCode);

                //******************************************************ProcessStateData*********************************************
                byte[] buffer2 = new byte[100];

                // Writes a fixed six-byte value to the same tag; bufferLen must match the number
                // of bytes set.
                buffer2[0] = 0x00;
                buffer2[1] = 0x00;
                buffer2[2] = 0x10;
                buffer2[3] = 0x00;
                buffer2[4] = 0x10;
                buffer2[5] = 0x00;
                short bufferLen = 6;
                nErrorCode = GMPSmartDLL.FP3_SetTlvData(
                    CurrentInterface,
                    0xDFED54,
                    buffer2,
                    (UInt16)bufferLen);

                byte[] buffer3 = new byte[100];

                short iReceivedDataLen3 = 0;
                nErrorCode = GMPSmartDLL.FP3_GetTlvData(CurrentInterface, 0xDFED54, buffer3, (short)buffer3.Length, out iReceivedDataLen3);
                HandleErrorCode(nErrorCode);


                // Starting with an ID of all 0xFF bytes is used here to find out whether the
                // device still holds an unfinished transaction.
                byte[] unqId = new byte[24];

                for (int i = 0; i < unqId.Length; i++)
                    unqId[i] = 0xFF;

                ulong trx = 0;
                //Start trx
                nErrorCode = GMPSmartDLL.FP3_Start(CurrentInterface, ref trx, isBackground, unqId, unqId.Length, null, 0, null, 0, 10000);
                if (nErrorCode == (uint)GMPResponseCodes.GMP_HANDLE_ALREADY_IN_USE)
                {
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Sistemde tamamlanmamış işlem var İptal Etmek İstermisiniz \n İptal Etmek için \"İptal\" seçiniz!", "Uyarı", System.Windows.Forms.MessageBoxButtons.OKCancel);
                    switch (result)
                    {
                        // OK reloads the open ticket and keeps the transaction open, Cancel voids
                        // it; the result of the void is reported inside that call.
                        case System.Windows.Forms.DialogResult.OK:
                            nErrorCode = OnBnClickedButtonStatus();
                            UzantiliMI = true;
                            break;
                        case System.Windows.Forms.DialogResult.Cancel:
                            OnBnClickedButtonVoidAll();
                            break;
                        default:
                            break;
                    }
                }
                // When the transaction is not resumed, the probe's handle is closed and m_uniqueId
                // zeroed, so the next sale starts clean.
                if (!UzantiliMI)
                {
                    nErrorCode = GMPSmartDLL.FP3_Close(CurrentInterface, trx, 10000);
                    Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                    UzantiliMI = false;
                }

                // The success box appears only when the last step (close or reload) returned 0.
                if (nErrorCode == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Eşleme İşlemi Başarı ile Gerçekleştirilidi");
                }

                HandleErrorCode(nErrorCode);

            }
            catch (Exception err)
            {
                throw err;
            }

            return UzantiliMI;

        }

        /// <summary>
        /// Voids the whole active receipt; on success closes the handle and zeroes m_uniqueId,
        /// while a failed void leaves it open.
        /// </summary>
        private void OnBnClickedButtonVoidAll()
        {
            uint nErrorCode;
            ST_TICKET stTicket = new ST_TICKET();

            nErrorCode = Json_GMPSmartDLL.FP3_VoidAll(CurrentInterface, GetTransactionHandle(CurrentInterface), ref stTicket, 10000);

            if (nErrorCode != 0)
            {
                HandleErrorCode(nErrorCode);
            }
            else
            {
                ulong trx_handle = GetTransactionHandle(CurrentInterface);
                GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                ACTIVE_TRX_HANDLE = 0;
                Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                HandleErrorCode(nErrorCode);
            }
        }

        /// <summary>
        /// Reloads the open ticket from the device and reports a failure; returns the reload code.
        /// </summary>
        private uint OnBnClickedButtonStatus()
        {
            uint nErrorCode = ReloadTransaction();

            if (nErrorCode != 0)
            {
                HandleErrorCode(nErrorCode);
            }
            return nErrorCode;
        }

        /// <summary>
        /// Builds one item per table row and adds each through KisimClick, so the first row opens
        /// the receipt and later rows join it. For the listed non-card types it then sends one
        /// payment; other types return null with the receipt unpaid.
        /// </summary>
        public uint? DigerOdeme(EPaymentTypes paymentType, DataTable dt,int basamak,out uint? error)
        {
            uint amount = 0;
            UInt16 sCurrency = 949;
            error = null;
            string stokIsim = "";
            string barkod = "";
            uint tutar = 0;
            int kisim = 1;
            UInt16 currency = 949;
            uint miktar = 0;
            byte iUnitValue = 0;
            // basamak becomes each item's count precision; a value above 255 throws an
            // OverflowException.
            byte ubyFirstFlags = System.Convert.ToByte(basamak);
            List<ST_ITEM> st_item_list = new List<ST_ITEM>();
            // Every row must have StokIsim, Barkod, Tutar, Kisim and Miktar columns; a missing
            // column throws, and a DBNull amount throws InvalidCastException.
            foreach (DataRow item in dt.Rows)
            {
                stokIsim = item["StokIsim"].ToString();
                barkod = item["Barkod"].ToString();
                tutar = Convert.ToUInt32(item["Tutar"]);
                amount += tutar;
                kisim = Convert.ToInt32(item["Kisim"]);
                miktar = Convert.ToUInt32(item["Miktar"]);
                ST_ITEM stItem = new ST_ITEM();
                iUnitValue = 0;
                stItem.type = 1;// Department Sale
                stItem.subType = 0;
                stItem.deptIndex = (byte)(kisim - 1);
                stItem.amount = tutar;
                stItem.currency = currency;
                stItem.count = miktar;
                stItem.unitType = iUnitValue;
                stItem.pluPriceIndex = 0;
                stItem.countPrecition = ubyFirstFlags;
                stItem.name = stokIsim;
                stItem.barcode = barkod;
                st_item_list.Add(stItem);
            }

            foreach (var item in st_item_list)
            {
                KisimClick(item);
            }

            switch (paymentType)
            {
                case EPaymentTypes.PAYMENT_CASH_TL:
                case EPaymentTypes.PAYMENT_CASH_CURRENCY:
                case EPaymentTypes.PAYMENT_YEMEKCEKI:
                case EPaymentTypes.PAYMENT_MOBILE:
                case EPaymentTypes.PAYMENT_HEDIYE_CEKI:
                case EPaymentTypes.PAYMENT_IKRAM:
                case EPaymentTypes.PAYMENT_ODEMESIZ:
                case EPaymentTypes.PAYMENT_KAPORA:
                case EPaymentTypes.PAYMENT_PUAN:
                case EPaymentTypes.PAYMENT_GIDER_PUSULASI:
                case EPaymentTypes.PAYMENT_BANKA_TRANSFERI:
                case EPaymentTypes.PAYMENT_CEK:
                case EPaymentTypes.PAYMENT_ACIK_HESAP:
                    // The payment type is sent as its enum value cast to uint.
                    ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
                    for (int i = 0; i < stPaymentRequest.Length; i++)
                    {
                        stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
                    }
                    stPaymentRequest[0].typeOfPayment =(uint) paymentType;
                    stPaymentRequest[0].subtypeOfPayment = 0;
                    stPaymentRequest[0].payAmount = amount;
                    stPaymentRequest[0].payAmountCurrencyCode = sCurrency;
                    error = GetPayment(stPaymentRequest, 1);
                    break;
            }
            return error;
        }

        /// <summary>
        /// Copies the default-encoded bytes of str into arr from index 0; arr must hold at least
        /// str.Length bytes, or Array.Copy throws.
        /// </summary>
        public static void ConvertAscToBcdArray(string str, ref byte[] arr, int arrLen)
        {
            arrLen = str.Length;

            Array.Copy(Encoding.Default.GetBytes(str), 0, arr, 0, str.Length);
        }
        /// <summary>
        /// Writes the first byteArrayLen bytes as uppercase hex; any exception, such as a length
        /// past the array end, returns "0".
        /// </summary>
        public static string ConvertByteArrayToString(byte[] byteArray, int byteArrayLen)
        {
            try
            {
                StringBuilder hex = new StringBuilder();
                for (int i = 0; i < byteArrayLen; i++)
                { hex.Append(byteArray[i].ToString("X2")); }
                return hex.ToString();
            }
            catch { return "0"; }
        }

        /// <summary>
        /// Reads hex digit pairs into bytes in order, e.g. "0A1B" gives 0x0A,0x1B; an odd trailing
        /// digit is ignored, and Out_byteArr must have room for s.Length / 2 bytes.
        /// </summary>
        public void ConvertStringToHexArray(string s, ref byte[] Out_byteArr, int byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string bin = s.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(bin, 16);
            }

            byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }

        /// <summary>
        /// Issues an invoice-type receipt. It fills invoice details, opens a transaction when the
        /// library reports none, sets the invoice and header, and then either sells the table's
        /// items on open account or takes a single cash payment of cash plus credit. Errors are
        /// reported without stopping later steps; the payment's code, or an exception's, comes back
        /// in error, and the cached receipt ID is returned.
        /// </summary>
        public String BilgiFisi(bool irsaliye, int faturaTipi, uint NakitToplam, uint KrediToplam, string faturaNo, string tckNo, string vknNo, DateTime faturaTarihi, DataTable dt, out uint? error, int basamak, bool tahsilat, bool veresiye)
        {
            error = null;
            try {
                ST_TICKET stTicket = new ST_TICKET();
                ST_INVIOCE_INFO st_invoice_info = new ST_INVIOCE_INFO();
                ulong activeFlags = 0;

                st_invoice_info.source = (byte)faturaTipi;
                // For a collection the invoice amount is cash plus credit, e.g. 1500 + 2500 gives
                // 4000; otherwise it is 0.
                if (tahsilat)
                    st_invoice_info.amount = NakitToplam + KrediToplam;
                else
                    st_invoice_info.amount = 0;

                st_invoice_info.currency = 949;
                st_invoice_info.no = new byte[25];
                ConvertAscToBcdArray(
                        faturaNo,
                        ref st_invoice_info.no, 
                        st_invoice_info.no.Length);
                st_invoice_info.tck_no = new byte[12];
                ConvertAscToBcdArray(
                        tckNo,
                        ref st_invoice_info.tck_no,    /*TCK No              */
                        st_invoice_info.tck_no.Length);

                st_invoice_info.vk_no = new byte[12];
                ConvertAscToBcdArray(
                        vknNo,
                        ref st_invoice_info.vk_no,    /*VKN No              */
                        st_invoice_info.vk_no.Length);

                st_invoice_info.date = new byte[3];
                string sFatTarihi;
                // Same DDMMYY packing as the fixed sale: 14 March 2024 gives "140324", then
                // 0x14,0x03,0x24, stored reversed.
                sFatTarihi = faturaTarihi.Day.ToString().PadLeft(2, '0') +
                        faturaTarihi.Month.ToString().PadLeft(2, '0') +
                        faturaTarihi.Year.ToString().Substring(2, 2).PadLeft(2, '0');
                ConvertStringToHexArray(
                    sFatTarihi,
                    ref st_invoice_info.date,    /*050908              */
                    st_invoice_info.date.Length);
                Array.Reverse(st_invoice_info.date);
                // A dispatch note sets bit 0 of the invoice flag.
                if (irsaliye)
                    st_invoice_info.flag |= 0x01;


                uint nErrorCode = 0;
                if (GMPSmartDLL.FiscalPrinter_GetHandle() == 0)
                {
                    ulong trx_handle = 0;
                    nErrorCode = GMPSmartDLL.FP3_Start(
                        CurrentInterface, ref trx_handle, isBackground,
                        m_uniqueId, m_uniqueId.Length,
                        TsmSign, TsmSign == null ? 0 : TsmSign.Length,
                        null, 0, 10000);
                    AddTrxHandlesM(CurrentInterface, trx_handle, isBackground);
                    if (nErrorCode != 0)
                        HandleErrorCode(nErrorCode);
                    nErrorCode = GMPSmartDLL.FP3_OptionFlags(
                        CurrentInterface, GetTransactionHandle(CurrentInterface),
                        ref activeFlags,
                        0x07, 0, 10000);
                    if (nErrorCode != 0)
                        HandleErrorCode(nErrorCode);
                }

                nErrorCode = Json_GMPSmartDLL.FP3_SetInvoice(
                CurrentInterface, GetTransactionHandle(CurrentInterface),
                ref st_invoice_info, ref stTicket,
               10000
                );

                if (nErrorCode != 0)
                {
                    HandleErrorCode(nErrorCode);
                }

                nErrorCode = GMPSmartDLL.FP3_TicketHeader(CurrentInterface, GetTransactionHandle(CurrentInterface),
           TTicketType.TInvoice, 10000);
                if (nErrorCode != 0 && nErrorCode != (uint)GMPResponseCodes.GMP_RECEIPT_HEADER_ALREADY_SET)
                {
                    HandleErrorCode(nErrorCode);
                }

                // Only the open-account branch sells the table's rows; the cash branch pays
                // NakitToplam + KrediToplam on whatever is already on the receipt.
                if(veresiye)
                {
                    DigerOdeme(EPaymentTypes.PAYMENT_ACIK_HESAP, dt, basamak, out error);
                }
                else
                {
                    UInt16 currency = 949;
                    ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
                    for (int i = 0; i < stPaymentRequest.Length; i++)
                    {
                        stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
                    }
                    stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
                    stPaymentRequest[0].subtypeOfPayment = 0;
                    stPaymentRequest[0].payAmount = NakitToplam + KrediToplam;
                    stPaymentRequest[0].payAmountCurrencyCode = currency;
                    error = GetPayment(stPaymentRequest, 1);
                }
            }catch (Exception e) { error = (uint)e.HResult; }
            return UNIQ(false);
        }

        /// <summary>
        /// Runs a device function selected by Islem: one of the listed fiscal reports or a bank
        /// refund. Any other value only reports code 0.
        /// </summary>
        public void Fonksiyonlar(int Islem, DateTime start, DateTime finish, string m_ZNo_Start, string m_ZNo_Finish, string m_FNo_Start, string m_FNo_Finish, string m_EkuNo, bool tarihchecked, string sifre)
        {
            uint nErrorCode = 0;
            ST_FUNCTION_PARAMETERS stFunctionParameters = new ST_FUNCTION_PARAMETERS();

            ST_PAYMENT_REQUEST stPaymentRequest = new ST_PAYMENT_REQUEST();

            byte numberOfTotalRecords = 0, numberOfRecordsReceived = 0;
            ST_PAYMENT_APPLICATION_INFO[] stPaymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];

            switch ((FunctionFlags)Islem)
            {
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_X_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_EKU_RAPOR:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_MALI_KUMULATIF:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR_GONDER:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_SON_KOPYA:
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_EKU_RAPOR_IKI_TARIH_ARASI:
                    {
                        // Empty strings leave a field at its default; non-numeric text throws a
                        // FormatException that is not caught here.
                        if (m_ZNo_Start != "")
                            stFunctionParameters.start.ZNo = Convert.ToUInt32(m_ZNo_Start);
                        if (m_ZNo_Finish != "")
                            stFunctionParameters.finish.ZNo = Convert.ToUInt32(m_ZNo_Finish);
                        if (m_FNo_Start != "")
                            stFunctionParameters.start.FNo = Convert.ToUInt32(m_FNo_Start);
                        if (m_FNo_Finish != "")
                            stFunctionParameters.finish.FNo = Convert.ToUInt32(m_FNo_Finish);
                        if (m_EkuNo != "")
                            stFunctionParameters.EKUNo = Convert.ToUInt32(m_EkuNo);

                        stFunctionParameters.Password.supervisor = "";
                        if (sifre != "")
                            stFunctionParameters.Password.supervisor = sifre;

                        // Dates are sent as day, month, two-digit year and time, e.g. year 2024
                        // becomes 24.
                        if (tarihchecked)
                        {
                            stFunctionParameters.start.date.day = (Byte)start.Day;
                            stFunctionParameters.start.date.month = (Byte)start.Month;
                            stFunctionParameters.start.date.year = Convert.ToByte(start.Year.ToString().Substring(2, 2));
                            stFunctionParameters.start.time.hour = (Byte)start.Hour;
                            stFunctionParameters.start.time.minute = (Byte)start.Minute;
                            stFunctionParameters.start.time.second = (Byte)start.Second;

                            stFunctionParameters.finish.date.day = (Byte)finish.Day;
                            stFunctionParameters.finish.date.month = (Byte)finish.Month;
                            stFunctionParameters.finish.date.year = Convert.ToByte(finish.Year.ToString().Substring(2, 2));
                            stFunctionParameters.finish.time.hour = (Byte)finish.Hour;
                            stFunctionParameters.finish.time.minute = (Byte)finish.Minute;
                            stFunctionParameters.finish.time.second = (Byte)finish.Second;
                        }

                        // Sending a Z report reads it back into stZreport; the other reports run
                        // only when a password is given, otherwise the code stays 0.
                        if ((FunctionFlags)Islem == FunctionFlags.GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR_GONDER)
                        {
                            ST_Z_REPORT stZreport = new ST_Z_REPORT();
                            nErrorCode = Json_GMPSmartDLL.FP3_FunctionReadZReport(CurrentInterface, ref stFunctionParameters, ref stZreport, 120000);
                        }
                        else
                        {
                            if (sifre != "")
                                nErrorCode = Json_GMPSmartDLL.FP3_FunctionReports(CurrentInterface, Islem, ref stFunctionParameters, 120000);
                        }
                    }
                    break;
                case FunctionFlags.GMP_EXT_DEVICE_FUNC_BANKA_IPTAL:
                    uint batchNo=0, stanNo=0 ;
                    string terminalNo = "";
               
                    UInt16 currency = 949;


                    stPaymentRequest.typeOfPayment = (int)EPaymentTypes.PAYMENT_REFUND;
                    stPaymentRequest.subtypeOfPayment = 0;
                    stPaymentRequest.payAmountCurrencyCode = currency;

                    // A read error is reported and ends the method; with no payment application a
                    // box is shown and the method returns.
                    nErrorCode=Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived,
                        ref stPaymentApplicationInfo, 24);

                     if (nErrorCode != 0)
                 {
                     HandleErrorCode(nErrorCode);
                     return;
                 }

                 if (numberOfRecordsReceived == 0)
                 {
                     System.Windows.Forms.MessageBox.Show("ÖKC Üzerinde Ödeme Uygulanaması Bulunamadı", "HATA",
                         System.Windows.Forms.MessageBoxButtons.OK);
                     return;
                 }

                 // The dialog supplies the chosen application and the batch, STAN and terminal
                 // numbers for the refund request.
                 FrmBankaIptal frm = new FrmBankaIptal(numberOfRecordsReceived, stPaymentApplicationInfo);
                 frm.ShowDialog();
                 batchNo = frm.batchno;
                 stanNo = frm.stanno;
                 terminalNo = frm.TerminalNo;

                 if (frm.pstPaymentApplicationInfoSelected.u16BKMId.Equals(null))
                     stPaymentRequest.bankBkmId = 0;
                 else
                     stPaymentRequest.bankBkmId = frm.pstPaymentApplicationInfoSelected.u16BKMId;
                  // The refund request is sent with payAmount 1 and the default-encoded terminal
                  // number.
                  stPaymentRequest.payAmount = 1;
                  stPaymentRequest.terminalId = Encoding.Default.GetBytes(terminalNo);
                  stPaymentRequest.batchNo = batchNo;
                  stPaymentRequest.stanNo = stanNo;
                  stPaymentRequest.rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                  stPaymentRequest.rawDataLen = (UInt16)stPaymentRequest.rawData.Length;

                    nErrorCode = Json_GMPSmartDLL.FP3_FunctionBankingRefund(CurrentInterface, ref stPaymentRequest, 120000);
                    break;
            }

            HandleErrorCode(nErrorCode);
        }

        /// <summary>
        /// Sets the shared interface and transaction handle for all instances; call this before any
        /// device operation.
        /// </summary>
        public void CurrentInterfaceAndActiveInterFaceEsleme(uint _CurrentInterface, ulong _ActiveTransactionHandle)
        {
            CurrentInterface = _CurrentInterface;
            ActiveTransactionHandle = _ActiveTransactionHandle;
        }

        /// <summary>
        /// Sells one item named "Stok Isim" with the given count in the 1-based department
        /// deptIndex, then pays Toplamtutar in cash.
        /// </summary>
        public void OdemeAl(int tutar, uint _itemCount, byte deptIndex, uint Toplamtutar)
        {
        
            uint nErrorCode;

            UInt16 sCurrency = 949;
            string sBarcode = "";
            byte iUnitValue = 0;
            byte iFractNumber = 0;


            ST_TICKET stTicket = new ST_TICKET();
            ST_ITEM stItem = new ST_ITEM();
            stItem.type = 1;// Department Sale
            stItem.subType = 0;
            stItem.deptIndex = (byte)(deptIndex - 1);
            stItem.amount = (uint)tutar;
            stItem.currency = sCurrency;
            stItem.count = _itemCount;
            stItem.unitType = iUnitValue;
            stItem.pluPriceIndex = 0;
            stItem.countPrecition = iFractNumber;
            stItem.name = "Stok Isim";
            stItem.barcode = sBarcode;


            while (true)
            {
                nErrorCode = StartTicket(TTicketType.TProcessSale);

                if (nErrorCode != 0)
                {
                    return;
                }

                nErrorCode = Json_GMPSmartDLL.FP3_ItemSale(
                    CurrentInterface, GetTransactionHandle(CurrentInterface),
                    ref stItem, ref stTicket,
                    10000);

                // On code 2077 the stored ID is cleared and the handle closed, and the sale is
                // retried only if that close succeeded; otherwise the 2077 is reported below.
                if (nErrorCode == 2077u)
                {
                    ClearTransactionUniqueId(CurrentInterface);
                    ulong trx_handle = GetTransactionHandle(CurrentInterface);
                    uint closeResult = GMPSmartDLL.FP3_Close(CurrentInterface, trx_handle, 10000);
                    if (closeResult == 0)
                        continue;
                }
                break;
            }

            if (nErrorCode != 0)
            {
                HandleErrorCode(nErrorCode);
                return;
            }

            //Odeme Tıpı Ayarları Yapıyor
            HandleErrorCode(nErrorCode);

            ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
            for (int i = 0; i < stPaymentRequest.Length; i++)
            {
                stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
            }

            //Nakit ise Bu şekilde 
            stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
            stPaymentRequest[0].subtypeOfPayment = 0;
            stPaymentRequest[0].payAmount = Toplamtutar;
            stPaymentRequest[0].payAmountCurrencyCode = sCurrency;

            GetPayment(stPaymentRequest, 1);
        }
        #region Json Functions

        /// <summary>
        /// Returns a new 24-byte copy of the stored ID for the interface, or a fresh zeroed array
        /// when none is stored; callers may change it without touching the dictionary.
        /// </summary>
        private byte[] GetUniqueIdByInterface(uint InterfaceHandle)
        {
            byte[] uniqueId = new byte[24];
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
                Array.Copy(TransactionUniqueIdList[InterfaceHandle], uniqueId, 24);

            return uniqueId;
        }

        /// <summary>
        /// Zeroes the first 24 bytes of the stored ID in place; an interface without an entry is
        /// left alone.
        /// </summary>
        private void ClearTransactionUniqueId(uint InterfaceHandle)
        {
            if (TransactionUniqueIdList.ContainsKey(InterfaceHandle))
                Array.Clear(TransactionUniqueIdList[InterfaceHandle], 0, 24);
        }

        /// <summary>
        /// Queues a transaction-start command built from m_uniqueId, which Satis loads from its
        /// uniqid; nothing is sent until YazarkasayaVeriGonder runs.
        /// </summary>
        private void HandleAc()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_Start(buffer, buffer.Length, m_uniqueId, 24,
                null, 0, null, 0);
            AddIntoCommandBatch("prepare_Start", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Frames a prepared command as a 4-byte tag, a 2-byte length and the payload, and stores
        /// the frame as hex in a new queue row. StringToByteArray reverses the hex pairs, so the
        /// tag and length bytes are written in reversed order.
        /// </summary>
        private void AddIntoCommandBatch(string commandName, int commandType, byte[] buffer, int bufferLen)
        {
            byte[] command = new byte[bufferLen + 6];
            byte[] commandTypeBytes = new byte[4];
            int commandTypeLen = 0;
            StringToByteArray(commandType.ToString("X2"), commandTypeBytes, ref commandTypeLen);
            Buffer.BlockCopy(commandTypeBytes, 0, command, 0, 4);

            byte[] lengthBytes = new byte[2];
            int lengthLen = 0;
            // The length is padded to an even number of hex digits, e.g. 300 gives "12C", then
            // "012C", stored as 0x2C,0x01. Lengths above 0xFFFF would not fit the two bytes.
            string lengthHex = bufferLen.ToString("X2");
            if (lengthHex.Length % 2 == 1)
                lengthHex = "0" + lengthHex;
            StringToByteArray(lengthHex, lengthBytes, ref lengthLen);
            Buffer.BlockCopy(lengthBytes, 0, command, 4, 2);

            Buffer.BlockCopy(buffer, 0, command, 6, bufferLen);

           System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem((listBatchCommand.Items.Count + 1).ToString());
           listItem.SubItems.Add(commandName);
           listItem.SubItems.Add(ByteArrayToString(command, bufferLen + 6));
           listBatchCommand.Items.Add(listItem);
        }

        /// <summary>
        /// Writes the first bufferLen bytes as uppercase hex, two characters per byte.
        /// </summary>
        private string ByteArrayToString(byte[] buffer, int bufferLen)
        {
            string StrHex = "";

            for (int i = 0; i < bufferLen; i++)
            {
                StrHex += buffer[i].ToString("X2");
            }
            return StrHex;
        }

        /// <summary>
        /// Parses hex pairs in reverse order, e.g. "0A1B2C" gives 0x2C,0x1B,0x0A; Out_byteArr must
        /// hold s.Length / 2 bytes.
        /// </summary>
        public void StringToByteArray(string s, byte[] Out_byteArr, ref int Out_byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string bin = s.Substring(i * 2, 2);
                bytes[bytes.Length - 1 - i] = Convert.ToByte(bin, 16);
            }

            Out_byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }

        /// <summary>
        /// Takes the receipt type from the digits after the underscore, "001" giving 1, and queues
        /// a header command of that TTicketType.
        /// </summary>
        private void FisBasligiYazdir()
        {
            //select receipt type
            string comboBoxValue = "ticketHeader_001";
            int ReceiptHeaderType = 0;

            int indexOfUnderscore = comboBoxValue.IndexOf('_');
            if (indexOfUnderscore != -1)
            {
                string numberStr = comboBoxValue.Substring(indexOfUnderscore + 1);
                ReceiptHeaderType = Convert.ToInt32(numberStr);
            }

            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_TicketHeader(buffer, buffer.Length, (TTicketType)ReceiptHeaderType);
            AddIntoCommandBatch("prepare_TicketHeader", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Queues option flags with value 0x7, the same value the direct start paths use.
        /// </summary>
        private void OptionFlags()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;
            bufferLen = GMPSmartDLL.prepare_OptionFlags(buffer, buffer.Length, 0x7, 0);
            AddIntoCommandBatch("prepare_OptionFlags", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Queues the payment in its place in the batch, after the items: cash, or else a credit card
        /// payment through the first payment application the device lists.
        /// </summary>
        private void OdemeSekliYazdir(uint NakitToplam = 0, uint KrediToplam = 0)
        {
            if (NakitToplam != 0)
            {
                uint tutar = 0;
                UInt16 sCurrency = 949;

                // Converting the number to text and back through getAmount yields the same value.
                tutar = (uint)getAmount(NakitToplam.ToString());
                NakitToplam = 0;

                ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
                for (int i = 0; i < stPaymentRequest.Length; i++)
                {
                    stPaymentRequest[i] = new ST_PAYMENT_REQUEST();
                }
                stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CASH_TL;
                stPaymentRequest[0].subtypeOfPayment = 0;
                stPaymentRequest[0].payAmount = tutar;
                stPaymentRequest[0].payAmountCurrencyCode = sCurrency;
                GetPaymentBatch(stPaymentRequest, 1);
            }
            else if (KrediToplam != 0)
            {
                byte numberOfTotalRecords = 0;
                byte numberOfRecordsReceived = 0;
                ST_PAYMENT_APPLICATION_INFO[] stPaymentApplicationInfo = new ST_PAYMENT_APPLICATION_INFO[24];
                uint nErrorCode = Json_GMPSmartDLL.FP3_GetPaymentApplicationInfo(CurrentInterface, ref numberOfTotalRecords, ref numberOfRecordsReceived, ref stPaymentApplicationInfo, 24);
                if (nErrorCode != 0)
                    HandleErrorCode(nErrorCode);
                else if (numberOfRecordsReceived != 0)
                {
                    ST_PAYMENT_REQUEST[] stPaymentRequest = new ST_PAYMENT_REQUEST[1];
                    stPaymentRequest[0] = new ST_PAYMENT_REQUEST();
                    stPaymentRequest[0].typeOfPayment = (uint)EPaymentTypes.PAYMENT_CREDIT_CARD;
                    stPaymentRequest[0].subtypeOfPayment = 0;
                    stPaymentRequest[0].payAmount = KrediToplam;
                    stPaymentRequest[0].payAmountCurrencyCode = 949;
                    stPaymentRequest[0].bankBkmId = stPaymentApplicationInfo[0].u16BKMId;
                    stPaymentRequest[0].numberOfinstallments = 0;
                    stPaymentRequest[0].rawData = Encoding.Default.GetBytes("RawData from external application for the payment application");
                    stPaymentRequest[0].rawDataLen = (UInt16)stPaymentRequest[0].rawData.Length;
                    GetPaymentBatch(stPaymentRequest, 1);
                }
            }
        }

        /// <summary>
        /// Queues the first payment request as a prepared payment command.
        /// </summary>
        private void GetPaymentBatch(ST_PAYMENT_REQUEST[] stPaymentRequest, int numberOfPayments)
        {
            byte[] buffer = new byte[1024];
            int bufferLen = Json_GMPSmartDLL.prepare_Payment(buffer, buffer.Length, ref stPaymentRequest[0]);
            AddIntoCommandBatch("prepare_Payment", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Parses an amount, taking the part after 'X' when present: "3X250" gives 250, "" gives 0,
        /// and non-digit text throws a FormatException.
        /// </summary>
        private int getAmount(string textAmount)
        {
            int amount = 0;

            if (textAmount != "")
            {
                if (textAmount.Contains("X"))
                {
                    int quantity = Convert.ToInt32(textAmount.Substring(0, textAmount.IndexOf('X')));
                    int indexOfX = textAmount.IndexOf('X');
                    amount = Convert.ToInt32(textAmount.Substring(indexOfX + 1));
                }
                else
                {
                    amount = Convert.ToInt32(textAmount);
                }
            }
            return amount;
        }

        /// <summary>
        /// Queues one item-sale command per table row. A pending promotion from PromotionModel is
        /// attached to the first row that sees it and then cleared, so later rows carry none.
        /// </summary>
        private void DepartmentSale(DataTable dt)
        {

            foreach (DataRow item in dt.Rows)
            {
                string stokIsim = "";
                string barkod = "";
                uint tutar = 0;
                int kisim = 1;
                uint miktar = 0;
                byte iUnitValue = 0;
                byte ubyFirstFlags = 0;
                UInt16 currency = 949;

                stokIsim = item["StokIsim"].ToString();
                barkod = item["Barkod"].ToString();
                tutar = Convert.ToUInt32(item["Tutar"] );
                kisim =  Convert.ToInt32(item["Kisim"] );
                miktar = Convert.ToUInt32(item["Miktar"]);
                ST_ITEM stItem = new ST_ITEM();
                iUnitValue = 0;
                stItem.type = 1;// Department Sale
                stItem.subType = 0;
                stItem.deptIndex = (byte)(kisim - 1);
                stItem.amount = tutar;
                stItem.currency = currency;
                stItem.count = miktar;
                stItem.unitType = iUnitValue;
                stItem.pluPriceIndex = 0;
                stItem.countPrecition = ubyFirstFlags;
                stItem.name = stokIsim;
                stItem.barcode = barkod;
                if (PromotionModel.Instance.Amount != 0)
                {
                    stItem.promotion.amount = (int)PromotionModel.Instance.Amount;
                    stItem.promotion.ticketMsg = PromotionModel.Instance.Message;
                    stItem.promotion.type = (byte)PromotionModel.Instance.Type;
                    PromotionModel.Instance.Clear();
                }

                byte[] buffer = new byte[1024];
                int bufferLen = 0;

                bufferLen = Json_GMPSmartDLL.prepare_ItemSale(buffer, buffer.Length, ref stItem);

                AddIntoCommandBatch("prepare_ItemSale", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
            }
        }

        /// <summary>
        /// Queues the totals-and-payments print command.
        /// </summary>
        private void ToplamYazdir() { 
            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_PrintTotalsAndPayments(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintTotalsAndPayments", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Queues the command printed before the fiscal footer.
        /// </summary>
        private void MFOnceYazdir()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_PrintBeforeMF(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintBeforeMF", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Queues the fiscal footer command.
        /// </summary>
        private void MFYazdir()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_PrintMF(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_PrintMF", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Queues the close command, the last step of the batch.
        /// </summary>
        private void HandleKapat()
        {
            byte[] buffer = new byte[1024];
            int bufferLen = 0;

            bufferLen = GMPSmartDLL.prepare_Close(buffer, buffer.Length);
            AddIntoCommandBatch("prepare_Close", (int)GMPResponseCodes.TAG_APP_SYS_SALE, buffer, bufferLen);
        }

        /// <summary>
        /// Rebuilds the queue into TLV blocks in sendBuffer, merging consecutive rows with the same
        /// tag into one block. For example, three sale rows with payloads of 20, 30 and 10 bytes
        /// become one block of 60 bytes; returns the total bytes written.
        /// </summary>
        private int GetBatchCommand(byte[] sendBuffer)
        {
            int commandCount = listBatchCommand.Items.Count;

            uint currentTag = 0;
            int sendBufferLen = 0;
            byte[] tlvData = new byte[1024 * 16];
            ushort tlvDataLen = 0;

            int i = 0;
            while (i < commandCount)
            {
                byte[] commandBytes = new byte[1024];
                int commandLen = 0;

                uint tag = 0;
                ushort dataLen = 0;

                string commandText = listBatchCommand.Items[i].SubItems[2].Text;
                // The reversed parse puts the frame's header at the end, so the tag sits in the
                // last 4 bytes and the length in the 2 before them, both back in their original
                // hex order.
                StringToByteArray(commandText, commandBytes, ref commandLen);
                if (commandLen == 0) { }
                else
                {
                    string hex = "";
                    for (int j = commandLen - 4; j < commandLen; j++)
                    {
                        hex += commandBytes[j].ToString("X2");
                    }
                    tag = UInt32.Parse(hex, System.Globalization.NumberStyles.HexNumber);

                    hex = "";
                    for (int j = commandLen - 6; j < commandLen - 4; j++)
                    {
                        hex += commandBytes[j].ToString("X2");
                    }

                    dataLen = UInt16.Parse(hex, System.Globalization.NumberStyles.HexNumber);

                    if (currentTag == 0)
                        currentTag = tag;

                    // A tag change flushes the bytes gathered for the previous tag before a new
                    // block starts.
                    if (currentTag != tag)
                    {
                        sendBufferLen += GMPSmartDLL.gmpSetTLV_HL(sendBuffer, sendBufferLen, currentTag, tlvData, tlvDataLen);
                        tlvDataLen = 0;
                        currentTag = tag;
                    }

                    // The forward parse restores the frame's original order, so the payload is
                    // copied from offset 6.
                    StringToByteArray_Rev(commandText, commandBytes, ref commandLen);
                    Buffer.BlockCopy(commandBytes, 6, tlvData, tlvDataLen, dataLen);

                    tlvDataLen += dataLen;
                }
                i++;
            }

            if (tlvDataLen != 0)
            {
                sendBufferLen += GMPSmartDLL.gmpSetTLV_HL(sendBuffer, sendBufferLen, currentTag, tlvData, tlvDataLen);
                tlvDataLen = 0;
            }
            
            return sendBufferLen;
        }

        /// <summary>
        /// Parses hex pairs in order, e.g. "0A1B" gives 0x0A,0x1B; Out_byteArr must hold s.Length /
        /// 2 bytes.
        /// </summary>
        public void StringToByteArray_Rev(string s, byte[] Out_byteArr, ref int Out_byteArrLen)
        {
            byte[] bytes = new byte[s.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string bin = s.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(bin, 16);
            }

            Out_byteArrLen = bytes.Length;
            Array.Copy(bytes, 0, Out_byteArr, 0, bytes.Length);
        }
        //Active_Trx_Hndl
        public ulong ACTIVE_TRX_HANDLE { get => ActiveTransactionHandle; set => ActiveTransactionHandle = value; }

        /// <summary>
        /// Sends the queued batch. It walks the packed TLV blocks, passes each sale or value-added
        /// block to FP3_MultipleCommand with the shared handle, and stores the handle returned.
        /// After success each row's text becomes its command's message; the queue is cleared after
        /// every send. Returns the device code of the send.
        /// </summary>
        private uint YazarkasayaVeriGonder()
        {
            uint nErrorCode = 0;

            byte[] sendBuffer = new byte[1024 * 16];
            UInt16 sendBufferLen = 0;
            ST_MULTIPLE_RETURN_CODE[] returnCodes = new ST_MULTIPLE_RETURN_CODE[1024];

            UInt16 numberOfReturnCodes = 512;
            ST_TICKET stTicket = new ST_TICKET();

                sendBufferLen = (UInt16)GetBatchCommand(sendBuffer);
                // An empty queue sends nothing and skips error handling.
                if (sendBufferLen == 0)
                                          return nErrorCode;

                ushort commandDataLen = 0;

                ushort offset = 0;
                ulong hTrx = 0;

                uint tag = 0;

                // Stops at the first failing block; the unattended tags set a not-implemented
                // code, which also ends the loop.
                while (offset < sendBufferLen && nErrorCode == 0)
                {
                    offset = (ushort)(offset + GMPSmartDLL.gmpReadTLVtag(ref tag, sendBuffer, offset));
                    offset = (ushort)(offset + GMPSmartDLL.gmpReadTLVlen_HL(ref commandDataLen, sendBuffer, offset));

                    byte[] commandData = new byte[commandDataLen];
                    System.Buffer.BlockCopy(sendBuffer, offset, commandData, 0, commandDataLen);
                    offset = (ushort)(offset + commandDataLen);

                    switch (tag)
                    {
                        case (uint)GMPResponseCodes.TAG_APP_SYS_SALE:
                        case (uint)GMPResponseCodes.TAG_APP_SYS_VAS:

                            hTrx = GetTransactionHandle(CurrentInterface);

                            nErrorCode = Json_GMPSmartDLL.FP3_MultipleCommand(
                                            CurrentInterface,
                                            ref hTrx,                                 //Transaction Handle
                                            ref returnCodes,                     //Array of Command Return Codes
                                            ref numberOfReturnCodes,              //Array size
                                            commandData,    			//Data of Command
                                            commandDataLen,     	//Data Length
                                            ref stTicket, //Use a dummy ticket
                                            100000);

                            // Whatever handle the batch returns becomes the shared handle used by
                            // all later calls.
                            ACTIVE_TRX_HANDLE=hTrx;
                            break;
                        case (uint)GMPResponseCodes.TAG_APP_SYS_SALE_UNATTENDED:
                        case (uint)GMPResponseCodes.TAG_APP_SYS_VAS_UNATTENDED:
                            nErrorCode = (uint)GMPResponseCodes.GMP_NOT_IMPLEMENTED_FEATURE;
                            break;
                    }
                }

                if (nErrorCode == 0)
                {
                    // Rows whose sub-command index or code is 0 keep their hex text; the others
                    // get the message for their return code.
                    numberOfReturnCodes = (ushort)listBatchCommand.Items.Count;
                    for (var i = 0; i < numberOfReturnCodes; i++)
                    {
                        byte[] errorText = new byte[256];
                        if (returnCodes[i] != null)
                        {
                            if (returnCodes[i].indexOfSubCommand == 0)
                                continue;

                            if (returnCodes[i].subCommand == 0)
                                continue;
                            GMPSmartDLL.GetErrorMessage(returnCodes[i].retcode, errorText);
                        }
                        listBatchCommand.Items[i].SubItems[2].Text = GMP_Tools.SetEncoding(errorText);

                    }
                    // The batch closed its receipt, so its ID is zeroed as after a direct sale and
                    // the next batch begins a new receipt.
                    Array.Clear(m_uniqueId, 0, m_uniqueId.Length);
                }
                // The queue is cleared after every send, so a failed batch is not sent again with
                // the next one.
                listBatchCommand.Items.Clear();

            HandleErrorCode(nErrorCode);
            return nErrorCode;
        }

        #endregion

    }
}
