/*
 * Stand-in for the fiscal printer SDK (GMPSmartDLL): its ST_* types and enums, with only the
 * members that FrmIngenico and GmpIngenicoSale use. Written from those call sites; the values
 * named in the code are kept, the rest are this stand-in's own.
 */
using System;

namespace AllaNia.Models
{
    public enum TTicketType
    {
        TProcessSale = 1,
        TInvoice = 2,
        TKasaAvans = 3,
        TAvans = 4,
        TPayment = 5
    }

    public enum EPaymentTypes
    {
        PAYMENT_CASH_TL = 1,
        PAYMENT_CASH_CURRENCY = 2,
        PAYMENT_BANK_CARD = 3,
        PAYMENT_CREDIT_CARD = 4,
        PAYMENT_YEMEKCEKI = 8,
        PAYMENT_MOBILE = 9,
        PAYMENT_HEDIYE_CEKI = 10,
        PAYMENT_IKRAM = 11,
        PAYMENT_ODEMESIZ = 12,
        PAYMENT_KAPORA = 13,
        PAYMENT_PUAN = 14,
        PAYMENT_GIDER_PUSULASI = 15,
        PAYMENT_COMMERCIAL_CARD = 16,
        PAYMENT_BANKA_TRANSFERI = 17,
        PAYMENT_CEK = 18,
        PAYMENT_ACIK_HESAP = 19,
        PAYMENT_REFUND = 28
    }

    public enum ECurrency
    {
        CURRENCY_NONE = 0,
        CURRENCY_DOLAR = 840,
        CURRENCY_TL = 949,
        CURRENCY_EU = 978
    }

    public enum EItemUnitTypes
    {
        ITEM_NUMBER = 0,
        ITEM_KILOGRAM = 1
    }

    public enum FunctionFlags
    {
        GMP_EXT_DEVICE_FUNC_BIT_PARAM_YUKLE = 1,
        GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR = 2,
        GMP_EXT_DEVICE_FUNC_BIT_X_RAPOR = 3,
        GMP_EXT_DEVICE_FUNC_BIT_MALI_RAPOR = 4,
        GMP_EXT_DEVICE_FUNC_BIT_EKU_RAPOR = 5,
        GMP_EXT_DEVICE_FUNC_BIT_MALI_KUMULATIF = 6,
        GMP_EXT_DEVICE_FUNC_BIT_Z_RAPOR_GONDER = 7,
        GMP_EXT_DEVICE_FUNC_BIT_CEKMECE_AC = 14,
        GMP_EXT_DEVICE_FUNC_EKU_RAPOR_SON_KOPYA = 20,
        GMP_EXT_DEVICE_FUNC_EKU_RAPOR_IKI_TARIH_ARASI = 22,
        GMP_EXT_DEVICE_FUNC_BANKA_IPTAL = 28
    }

    public enum GMPResponseCodes
    {
        GMP_OK = 0,
        GMP_LIMIT_EXCEDED = 2076,
        GMP_RECEIPT_HEADER_ALREADY_SET = 2078,
        GMP_HANDLE_ALREADY_IN_USE = 2080,
        GMP_BANK_APPLICATION_INTERRUPTED_BANK_ERROR = 2085,
        GMP_BANK_APPLICATION_INTERRUPTED_TIMEOUT = 2086,
        GMP_UNIQUEID_ALREADY_IN_LIST = 2317,
        GMP_NOT_IMPLEMENTED_FEATURE = 65535,
        TAG_PRT_MSG_TEXT = 0x10,
        SET_MSG_ALIGN_CENTER = 0x2000,
        TAG_APP_SYS_SALE_UNATTENDED = 16747136,
        TAG_APP_SYS_SALE = 16747145,
        TAG_APP_SYS_VAS_UNATTENDED = 16747392,
        TAG_APP_SYS_VAS = 16747401
    }

    public struct ST_ECHO
    {
        public uint status;
        public string szEcrDate;
        public string szEcrTime;
    }

    public struct ST_GMP_PAIR
    {
        public string szExternalDeviceBrand;
        public string szExternalDeviceModel;
        public string szExternalDeviceSerialNumber;
        public string szEcrSerialNumber;
        public string szProcOrderNumber;
        public string szProcDate;
        public string szProcTime;
    }

    public struct ST_GMP_PAIR_RESP
    {
        public uint ErrorCode;
        public string szEcrBrand;
        public string szEcrModel;
        public string szEcrSerialNumber;
        public string szVersionNumber;
    }

    public struct ST_DATE
    {
        public byte day;
        public byte month;
        public byte year;
    }

    public struct ST_TIME
    {
        public byte hour;
        public byte minute;
        public byte second;
    }

    public struct ST_FUNCTION_PARAMETER_LIMIT
    {
        public uint ZNo;
        public uint FNo;
        public ST_DATE date;
        public ST_TIME time;
    }

    public struct ST_PASSWORD
    {
        public string supervisor;
    }

    public struct ST_FUNCTION_PARAMETERS
    {
        public ST_FUNCTION_PARAMETER_LIMIT start;
        public ST_FUNCTION_PARAMETER_LIMIT finish;
        public uint EKUNo;
        public ST_PASSWORD Password;
    }

    public struct ST_Z_REPORT
    {
        public uint ZNo;
        public uint numberOfReceipts;
        public uint totalAmount;
        public uint totalTax;
        public string szDate;
    }

    public struct ST_TAX_RATE
    {
        public int taxRate;
    }

    public struct ST_DEPARTMENT
    {
        public string szDeptName;
        public byte u8TaxIndex;
    }

    public struct ST_PAYMENT_APPLICATION_INFO
    {
        public ushort u16BKMId;
        public ushort u16AppId;
        public byte[] name;
    }

    public struct ST_HANDLE_LIST
    {
        public ulong Handle;
    }

    public struct ST_INTERFACE_XML_DATA
    {
        public byte IsTcpConnection;
        public string PortName;
        public uint BaudRate;
        public byte ByteSize;
        public byte fParity;
        public byte Parity;
        public byte StopBit;
        public uint RetryCounter;
        public string IP;
        public uint Port;
        public uint IpRetryCount;
        public uint AckTimeOut;
        public uint CommTimeOut;
        public uint InterCharacterTimeOut;
    }

    public struct ST_PROMOTION
    {
        public int amount;
        public string ticketMsg;
        public byte type;
    }

    public struct ST_ITEM
    {
        public byte type;
        public byte subType;
        public byte deptIndex;
        public uint amount;
        public ushort currency;
        public uint count;
        public byte unitType;
        public byte pluPriceIndex;
        public byte countPrecition;
        public string name;
        public string barcode;
        public ST_PROMOTION promotion;
    }

    public class ST_INVIOCE_INFO
    {
        public byte source;
        public ulong amount;
        public ushort currency;
        public uint flag;
        public byte[] no;
        public byte[] tck_no;
        public byte[] vk_no;
        public byte[] date;
    }

    public class ST_PAYMENT_REQUEST
    {
        public uint typeOfPayment;
        public uint subtypeOfPayment;
        public uint payAmount;
        public ushort payAmountCurrencyCode;
        public ushort bankBkmId;
        public ushort numberOfinstallments;
        public byte[] terminalId;
        public uint batchNo;
        public uint stanNo;
        public byte[] rawData;
        public ushort rawDataLen;
        public string BankPaymentUniqueId;
    }

    public class ST_USER_MESSAGE
    {
        public int flag;
        public string message;
        public byte len;
    }

    public class ST_MULTIPLE_RETURN_CODE
    {
        public ushort indexOfSubCommand;
        public ushort subCommand;
        public uint retcode;
    }

    public class ST_UNIQUE_ID
    {
        public byte[] uniqueId = new byte[24];
    }

    public struct ST_CARD_INFO
    {
        public string pan;
    }

    public struct ST_PAYMENT_ERR_MESSAGE
    {
        public string ErrorCode;
        public string ErrorMsg;
        public string AppErrorCode;
        public string AppErrorMsg;
    }

    public struct ST_BANK_SUB_PAYMENT_INFO
    {
        public string name;
        public byte type;
        public uint amount;
    }

    public struct ST_BANK_PAYMENT_INFO
    {
        public string bankName;
        public string authorizeCode;
        public ushort numberOfInstallments;
        public byte numberOfsubPayment;
        public ST_BANK_SUB_PAYMENT_INFO[] stBankSubPaymentInfo;
        public ST_CARD_INFO stCard;
        public ST_PAYMENT_ERR_MESSAGE stPaymentErrMessage;
    }

    public class ST_PAYMENT
    {
        public uint typeOfPayment;
        public uint payAmount;
        public uint orgAmount;
        public ST_BANK_PAYMENT_INFO stBankPayment;
    }

    public class ST_LOYALTY_SERVICE_INFO
    {
        public string CustomerId;
        public byte CustomerIdType;
        public byte[] name;
        public ushort ServiceId;
        public uint TotalDiscountAmount;
        public ushort u16AppId;
    }

    public class ST_SALE_INFO
    {
        public string Name;
        public string Barcode;
        public byte DeptIndex;
        public int ItemPrice;
        public ushort ItemCurrencyType;
        public uint OrigialItemAmount;
        public ushort OriginalItemAmountCurrency;
        public int DecAmount;
        public int IncAmount;
        public int ItemCount;
        public byte ItemCountPrecision;
        public byte ItemUnitType;
        public bool Voided;
    }

    public class ST_TICKET
    {
        public byte[] uniqueId = new byte[24];
        public TTicketType ticketType;
        public uint ZNo;
        public uint FNo;
        public uint EJNo;
        public uint TransactionFlags;
        public ulong OptionFlags;
        public string szTicketDate;
        public string szTicketTime;
        public uint TotalReceiptAmount;
        public uint TotalReceiptTax;
        public uint KatkiPayiAmount;
        public uint TotalReceiptDiscount;
        public uint TotalReceiptIncrement;
        public uint TotalReceiptItemCancel;
        public uint TotalReceiptPayment;
        public uint TotalReceiptReversedPayment;
        public uint KasaAvansAmount;
        public uint KasaPaymentAmount;
        public uint CashBackAmount;
        public uint invoiceAmount;
        public uint TaxFreeCalculated;
        public uint TaxFreeRefund;
        public string LastPaymentErrorCode;
        public string LastPaymentErrorMsg;
        public string BankPaymentUniqueId;
        public ushort totalNumberOfItems;
        public ushort numberOfItemsInThis;
        public byte totalNumberOfPayments;
        public byte numberOfPaymentsInThis;
        public ushort totalNumberOfPrinterLines;
        public ushort numberOfPrinterLinesInThis;
        public byte numberOfLoyaltyInThis;
        public ST_SALE_INFO[] SaleInfo = new ST_SALE_INFO[0];
        public ST_PAYMENT[] stPayment = new ST_PAYMENT[24];
        public ST_LOYALTY_SERVICE_INFO[] stLoyaltyService = new ST_LOYALTY_SERVICE_INFO[8];
    }
}
