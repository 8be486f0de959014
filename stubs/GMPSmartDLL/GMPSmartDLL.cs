/*
 * Stand-in for the fiscal printer SDK's wrapper classes GMPSmartDLL and Json_GMPSmartDLL (over a
 * native Windows DLL) and its helpers GMP_Tools and Utility, with one signature per call that
 * FrmIngenico and GmpIngenicoSale both meet. Every call goes to the in-memory FiscalDevice.
 * A batch command is encoded as [command][two-byte length][JSON of its argument]; a TLV block as
 * a four-byte tag, a two-byte length and the value.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace AllaNia.Models
{
    public static class GMPSmartDLL
    {
        public static uint FP3_GetInterfaceHandleList(uint[] interfaceHandles, uint maxCount)
        {
            if (maxCount == 0) return 0;
            interfaceHandles[0] = FiscalDevice.InterfaceHandle;
            return 1;
        }

        public static uint FP3_GetInterfaceID(uint interfaceHandle, byte[] interfaceId, uint length)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            FiscalDevice.WriteText(FiscalDevice.InterfaceId, interfaceId);
            return 0;
        }

        public static uint GMP_GetDllVersion(byte[] version)
        {
            FiscalDevice.WriteText(FiscalDevice.DllVersion, version);
            return 0;
        }

        public static uint FP3_IsGmpPairingDone(uint interfaceHandle)
        {
            return interfaceHandle == FiscalDevice.InterfaceHandle && FiscalDevice.Paired ? 1u : 0u;
        }

        public static uint FP3_Start(uint interfaceHandle, ref ulong transactionHandle, byte isBackground, byte[] uniqueId, int uniqueIdLen, byte[] tsmSign, int tsmSignLen, byte[] userData, int userDataLen, int timeout)
        {
            return FiscalDevice.Start(interfaceHandle, ref transactionHandle, uniqueId);
        }

        public static uint FP3_Close(uint interfaceHandle, ulong transactionHandle, int timeout)
        {
            return FiscalDevice.Close(interfaceHandle, transactionHandle);
        }

        public static ulong FiscalPrinter_GetHandle()
        {
            lock (FiscalDevice.Sync) return FiscalDevice.Open != null ? FiscalDevice.Open.Handle : 0;
        }

        public static uint FP3_TicketHeader(uint interfaceHandle, ulong transactionHandle, TTicketType ticketType, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, null, t => FiscalDevice.Header(t, ticketType));
        }

        public static uint FP3_OptionFlags(uint interfaceHandle, ulong transactionHandle, ref ulong activeFlags, ulong flagsToSet, ulong flagsToClear, int timeout)
        {
            ulong flags = activeFlags;
            uint retcode = FiscalDevice.Run(interfaceHandle, transactionHandle, null, t => FiscalDevice.OptionFlags(t, ref flags, flagsToSet, flagsToClear));
            activeFlags = flags;
            return retcode;
        }

        public static uint FP3_PrintTotalsAndPayments(uint interfaceHandle, ulong transactionHandle, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, null, FiscalDevice.PrintTotals);
        }

        public static uint FP3_PrintBeforeMF(uint interfaceHandle, ulong transactionHandle, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, null, FiscalDevice.PrintBeforeMF);
        }

        public static uint FP3_PrintMF(uint interfaceHandle, ulong transactionHandle, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, null, FiscalDevice.PrintMF);
        }

        public static uint FP3_FunctionEcrParameter(uint interfaceHandle, int timeout)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            FiscalDevice.Print("PARAMETRELER YÜKLENDİ");
            return 0;
        }

        public static uint FP3_GetTlvData(uint interfaceHandle, int tag, byte[] buffer, short bufferLen, out short receivedLen)
        {
            receivedLen = 0;
            byte[] value;
            lock (FiscalDevice.Sync)
                if (!FiscalDevice.Tlv.TryGetValue(tag, out value)) return FiscalDevice.ERR_TLV_NOT_FOUND;
            receivedLen = (short)Math.Min(value.Length, bufferLen);
            Array.Copy(value, buffer, receivedLen);
            return 0;
        }

        public static uint FP3_SetTlvData(uint interfaceHandle, int tag, byte[] buffer, ushort bufferLen)
        {
            byte[] value = new byte[bufferLen];
            Array.Copy(buffer, value, bufferLen);
            lock (FiscalDevice.Sync) FiscalDevice.Tlv[tag] = value;
            return 0;
        }

        public static void GenerateUniqueID(byte[] uniqueId)
        {
            FiscalDevice.WriteText(Guid.NewGuid().ToString("N").ToUpper(), uniqueId);
        }

        public static void GetErrorMessage(uint errorCode, byte[] message)
        {
            string text;
            FiscalDevice.WriteText(FiscalDevice.Messages.TryGetValue(errorCode, out text) ? text : "Bilinmeyen hata", message);
        }

        public static int gmpSetTLV_HL(byte[] buffer, int offset, uint tag, byte[] value, ushort length)
        {
            buffer[offset] = (byte)(tag >> 24);
            buffer[offset + 1] = (byte)(tag >> 16);
            buffer[offset + 2] = (byte)(tag >> 8);
            buffer[offset + 3] = (byte)tag;
            buffer[offset + 4] = (byte)(length >> 8);
            buffer[offset + 5] = (byte)length;
            Buffer.BlockCopy(value, 0, buffer, offset + 6, length);
            return 6 + length;
        }

        public static ushort gmpReadTLVtag(ref uint tag, byte[] buffer, int offset)
        {
            tag = (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
            return 4;
        }

        public static ushort gmpReadTLVlen_HL(ref ushort length, byte[] buffer, int offset)
        {
            length = (ushort)(buffer[offset] << 8 | buffer[offset + 1]);
            return 2;
        }

        internal static int Prepare(byte[] buffer, int bufferLen, byte command, object argument)
        {
            byte[] payload = argument == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(argument));
            if (payload.Length + 3 > bufferLen) return 0;
            buffer[0] = command;
            buffer[1] = (byte)(payload.Length >> 8);
            buffer[2] = (byte)payload.Length;
            Array.Copy(payload, 0, buffer, 3, payload.Length);
            return payload.Length + 3;
        }

        public static int prepare_Start(byte[] buffer, int bufferLen, byte[] uniqueId, int uniqueIdLen, byte[] tsmSign, int tsmSignLen, byte[] userData, int userDataLen)
        {
            return Prepare(buffer, bufferLen, 1, uniqueId);
        }

        public static int prepare_TicketHeader(byte[] buffer, int bufferLen, TTicketType ticketType)
        {
            return Prepare(buffer, bufferLen, 2, ticketType);
        }

        public static int prepare_OptionFlags(byte[] buffer, int bufferLen, ulong flagsToSet, ulong flagsToClear)
        {
            return Prepare(buffer, bufferLen, 3, new[] { flagsToSet, flagsToClear });
        }

        public static int prepare_Minus_Ex(byte[] buffer, int bufferLen, int amount, byte[] message, ushort itemIndex)
        {
            return Prepare(buffer, bufferLen, 5, new[] { amount, itemIndex });
        }

        public static int prepare_Dec(byte[] buffer, int bufferLen, byte percent, ushort itemIndex)
        {
            return Prepare(buffer, bufferLen, 6, new[] { percent, itemIndex });
        }

        public static int prepare_Pretotal(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 7, null);
        }

        public static int prepare_PrintTotalsAndPayments(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 9, null);
        }

        public static int prepare_PrintBeforeMF(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 10, null);
        }

        public static int prepare_PrintMF(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 11, null);
        }

        public static int prepare_VoidAll(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 12, null);
        }

        public static int prepare_VoidPayment(byte[] buffer, int bufferLen, int paymentIndex)
        {
            return Prepare(buffer, bufferLen, 13, paymentIndex);
        }

        public static int prepare_Close(byte[] buffer, int bufferLen)
        {
            return Prepare(buffer, bufferLen, 14, null);
        }
    }

    public static class Json_GMPSmartDLL
    {
        public static uint FP3_GetInterfaceXmlDataByHandle(uint interfaceHandle, ref ST_INTERFACE_XML_DATA data)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            data = new ST_INTERFACE_XML_DATA { IsTcpConnection = 0, PortName = "COM1", BaudRate = 115200, ByteSize = 8, StopBit = 1, RetryCounter = 3, AckTimeOut = 1000, CommTimeOut = 5000, InterCharacterTimeOut = 100 };
            return 0;
        }

        public static uint FP3_Echo(uint interfaceHandle, ref ST_ECHO echo, int timeout)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            echo.status = GMPSmartDLL.FiscalPrinter_GetHandle() != 0 ? 1u : 0u;
            echo.szEcrDate = DateTime.Now.ToString("dd.MM.yyyy");
            echo.szEcrTime = DateTime.Now.ToString("HH:mm:ss");
            return 0;
        }

        public static uint FP3_StartPairingInit(uint interfaceHandle, ref ST_GMP_PAIR pair, ref ST_GMP_PAIR_RESP response, int timeout)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            lock (FiscalDevice.Sync)
            {
                FiscalDevice.PairedDevice = pair;
                FiscalDevice.Paired = true;
            }
            FiscalDevice.Print("EŞLEŞME: " + pair.szExternalDeviceBrand + " " + pair.szExternalDeviceModel + " " + pair.szExternalDeviceSerialNumber);
            response = new ST_GMP_PAIR_RESP { ErrorCode = 0, szEcrBrand = "ÖKC", szEcrModel = "SIM", szEcrSerialNumber = FiscalDevice.EcrSerialNumber, szVersionNumber = FiscalDevice.DllVersion };
            return 0;
        }

        public static uint FP3_GetTaxRates(uint interfaceHandle, ref int totalNumberOfTaxRates, ref int numberOfTaxRates, ref ST_TAX_RATE[] taxRates, int maxCount)
        {
            return Table(interfaceHandle, FiscalDevice.TaxRates, taxRates, maxCount, ref totalNumberOfTaxRates, ref numberOfTaxRates);
        }

        public static uint FP3_GetDepartments(uint interfaceHandle, ref int totalNumberOfDepartments, ref int numberOfDepartments, ref ST_DEPARTMENT[] departments, int maxCount)
        {
            return Table(interfaceHandle, FiscalDevice.Departments, departments, maxCount, ref totalNumberOfDepartments, ref numberOfDepartments);
        }

        public static uint FP3_GetPaymentApplicationInfo(uint interfaceHandle, ref byte totalNumberOfRecords, ref byte numberOfRecordsReceived, ref ST_PAYMENT_APPLICATION_INFO[] applications, int maxCount)
        {
            return Applications(interfaceHandle, FiscalDevice.Banks, ref totalNumberOfRecords, ref numberOfRecordsReceived, ref applications, maxCount);
        }

        public static uint FP3_GetVasApplicationInfo(uint interfaceHandle, ref byte totalNumberOfRecords, ref byte numberOfRecordsReceived, ref ST_PAYMENT_APPLICATION_INFO[] applications, int maxCount)
        {
            return Applications(interfaceHandle, FiscalDevice.VasApplications, ref totalNumberOfRecords, ref numberOfRecordsReceived, ref applications, maxCount);
        }

        private static uint Applications(uint interfaceHandle, ST_PAYMENT_APPLICATION_INFO[] source, ref byte total, ref byte received, ref ST_PAYMENT_APPLICATION_INFO[] applications, int maxCount)
        {
            if (applications == null) applications = new ST_PAYMENT_APPLICATION_INFO[maxCount];
            int totalCount = total, receivedCount = received;
            uint retcode = Table(interfaceHandle, source, applications, maxCount, ref totalCount, ref receivedCount);
            total = (byte)totalCount;
            received = (byte)receivedCount;
            return retcode;
        }

        /// <summary>Copies one of the device's tables into the caller's array, as far as both allow.</summary>
        private static uint Table<T>(uint interfaceHandle, T[] source, T[] target, int maxCount, ref int total, ref int count)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            total = source.Length;
            count = Math.Min(source.Length, Math.Min(maxCount, target.Length));
            Array.Copy(source, target, count);
            return 0;
        }

        public static uint FP3_GetTicket(uint interfaceHandle, ulong transactionHandle, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => 0);
        }

        public static uint FP3_ItemSale(uint interfaceHandle, ulong transactionHandle, ref ST_ITEM item, ref ST_TICKET ticket, int timeout)
        {
            ST_ITEM sold = item;
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.ItemSale(t, sold));
        }

        public static uint FP3_Minus(uint interfaceHandle, ulong transactionHandle, int amount, string message, ref ST_TICKET ticket, ushort itemIndex, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Minus(t, amount, itemIndex));
        }

        public static uint FP3_Pretotal(uint interfaceHandle, ulong transactionHandle, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, FiscalDevice.Pretotal);
        }

        public static uint FP3_VoidItem(uint interfaceHandle, ulong transactionHandle, ushort itemIndex, ulong itemCount, byte flag, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.VoidItem(t, itemIndex));
        }

        public static uint FP3_VoidAll(uint interfaceHandle, ulong transactionHandle, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, FiscalDevice.VoidAll);
        }

        public static uint FP3_SetInvoice(uint interfaceHandle, ulong transactionHandle, ref ST_INVIOCE_INFO invoiceInfo, ref ST_TICKET ticket, int timeout)
        {
            ST_INVIOCE_INFO info = invoiceInfo;
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Invoice(t, info));
        }

        public static uint FP3_KasaAvans(uint interfaceHandle, ulong transactionHandle, int amount, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Avans(t, amount, false, null));
        }

        public static uint Json_FP3_CustomerAvans(uint interfaceHandle, ulong transactionHandle, int amount, ref ST_TICKET ticket, string customerName, string tckNo, string vknNo, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Avans(t, amount, false, customerName + " TCKN: " + tckNo + " VKN: " + vknNo));
        }

        public static uint FP3_KasaPayment(uint interfaceHandle, ulong transactionHandle, int amount, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Avans(t, amount, true, null));
        }

        public static uint FP3_Payment(uint interfaceHandle, ulong transactionHandle, ref ST_PAYMENT_REQUEST paymentRequest, ref ST_TICKET ticket, int timeout)
        {
            ST_PAYMENT_REQUEST request = paymentRequest;
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.Payment(t, request));
        }

        public static uint FP3_PrintUserMessage(uint interfaceHandle, ulong transactionHandle, ref ST_USER_MESSAGE[] userMessages, int count, ref ST_TICKET ticket, int timeout)
        {
            ST_USER_MESSAGE[] messages = userMessages;
            return FiscalDevice.Run(interfaceHandle, transactionHandle, ticket, t => FiscalDevice.UserMessage(t, messages, count));
        }

        public static uint FP3_MultipleCommand(uint interfaceHandle, ref ulong transactionHandle, ref ST_MULTIPLE_RETURN_CODE[] returnCodes, ref ushort numberOfReturnCodes, byte[] data, ushort dataLen, ref ST_TICKET ticket, int timeout)
        {
            return FiscalDevice.MultipleCommand(interfaceHandle, ref transactionHandle, returnCodes, ref numberOfReturnCodes, data, dataLen, ticket);
        }

        public static uint FP3_FunctionGetHandleList(uint interfaceHandle, ref ST_HANDLE_LIST[] handleList, int handleType, int startIndex, ushort maxCount, ref ushort numberOfHandles, ref ushort totalNumberOfHandles, int timeout)
        {
            ulong handle = GMPSmartDLL.FiscalPrinter_GetHandle();
            numberOfHandles = totalNumberOfHandles = (ushort)(handle != 0 ? 1 : 0);
            if (handle != 0) handleList[0].Handle = handle;
            return interfaceHandle == FiscalDevice.InterfaceHandle ? 0 : FiscalDevice.ERR_INVALID_INTERFACE;
        }

        public static uint FP3_FunctionGetUniqueIdList(uint interfaceHandle, ref ST_UNIQUE_ID[] uniqueIdList, ushort count, ushort index, ref ushort totalNumberOfUniqueIds, ref ushort numberOfUniqueIdsInThis, int timeout)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            lock (FiscalDevice.Sync)
            {
                totalNumberOfUniqueIds = (ushort)FiscalDevice.UniqueIds.Count;
                numberOfUniqueIdsInThis = 0;
                for (int i = index; i < FiscalDevice.UniqueIds.Count && numberOfUniqueIdsInThis < Math.Min(count, uniqueIdList.Length); i++)
                {
                    if (uniqueIdList[numberOfUniqueIdsInThis] == null) uniqueIdList[numberOfUniqueIdsInThis] = new ST_UNIQUE_ID();
                    Array.Copy(FiscalDevice.UniqueIds[i], uniqueIdList[numberOfUniqueIdsInThis++].uniqueId, 24);
                }
            }
            return 0;
        }

        public static uint FP3_FunctionReports(uint interfaceHandle, int function, ref ST_FUNCTION_PARAMETERS parameters, int timeout)
        {
            return FiscalDevice.Report(interfaceHandle, function, parameters);
        }

        public static uint FP3_FunctionReadZReport(uint interfaceHandle, ref ST_FUNCTION_PARAMETERS parameters, ref ST_Z_REPORT zReport, int timeout)
        {
            if (interfaceHandle != FiscalDevice.InterfaceHandle) return FiscalDevice.ERR_INVALID_INTERFACE;
            uint zNo = parameters.start.ZNo;
            lock (FiscalDevice.Sync)
            {
                int index = FiscalDevice.ZReports.FindLastIndex(z => zNo == 0 || z.ZNo == zNo);
                if (index < 0) return FiscalDevice.ERR_NO_Z_REPORT;
                zReport = FiscalDevice.ZReports[index];
            }
            return 0;
        }

        public static uint FP3_FunctionBankingRefund(uint interfaceHandle, ref ST_PAYMENT_REQUEST paymentRequest, int timeout)
        {
            return FiscalDevice.Refund(interfaceHandle, paymentRequest);
        }

        public static int prepare_ItemSale(byte[] buffer, int bufferLen, ref ST_ITEM item)
        {
            return GMPSmartDLL.Prepare(buffer, bufferLen, 4, item);
        }

        public static int prepare_Payment(byte[] buffer, int bufferLen, ref ST_PAYMENT_REQUEST paymentRequest)
        {
            return GMPSmartDLL.Prepare(buffer, bufferLen, 8, paymentRequest);
        }
    }

    public static class GMP_Tools
    {
        /// <summary>The device's texts are UTF-8 and end at the first NUL.</summary>
        public static string SetEncoding(byte[] text)
        {
            if (text == null) return "";
            int length = Array.IndexOf(text, (byte)0);
            return Encoding.UTF8.GetString(text, 0, length < 0 ? text.Length : length);
        }

        public static string GetStringFromBytes(byte[] text)
        {
            return SetEncoding(text);
        }
    }

    public static class Utility
    {
        public static void GMP_AscToBcd(ref byte[] bcd, ushort bcdLen, ref byte[] ascii, ushort asciiLen)
        {
            for (int i = 0; i < bcdLen && 2 * i + 1 < asciiLen; i++)
                bcd[i] = (byte)(((ascii[2 * i] - '0') << 4) | (ascii[2 * i + 1] - '0'));
        }
    }
}
