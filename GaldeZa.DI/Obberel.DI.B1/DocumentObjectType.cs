/*
 * Translates SAP Business One marketing-document object types into table names, display captions
 * and the sale or purchase side. eDocumentObjectType gives several aliases to the same numbers,
 * plus negative codes for the future-delivery variants. DocumentObjectType switches on those
 * values to build the table suffix that Document, Line and the row classes use. It also converts
 * ObjType values read from the database back into the enum.
 */
using System;

namespace Obberel.DI.B1.Documents
{
    /// <summary>Tipo de objeto (ObjType) dos documentos de marketing do SAP Business One; cada nome equivale ao código do SAP.</summary>
    public enum eDocumentObjectType
    {
        /// <summary>
        /// The aliases below share this value, so any of them compares equal to 13. Only one name
        /// per value can be a case label in a switch, which is why the switches below use one name
        /// each.
        /// </summary>
        Invoice = 13,
        oInvoices = Invoice,
        INVOICE = Invoice,
        ArInvoice = Invoice,
        dot_Invoice = Invoice,
        dDocObjetctTypeInvoice = Invoice,
        /// <summary>
        /// Negative number with its own caption in GetName, but GetTableNameSufix maps it to INV
        /// just like 13.
        /// </summary>
        OutputInvoice = -13,
        CreditNotes = 14,
        ArCreditMemo = CreditNotes,
        dot_CreditNotes = CreditNotes,
        OutputReturn = CreditNotes,
        DeliveryNotes = 15,
        DeliveryNote = DeliveryNotes,
        Delivery = DeliveryNotes,
        DELIVERY = DeliveryNotes,
        DeliveryNoteReturn = 16,
        Order = 17,
        PurchaseInvoices = 18,
        oPurchaseInvoices = PurchaseInvoices,
        PurchaseInvoice = PurchaseInvoices,
        PURCHASE_INVOICE = PurchaseInvoices,
        ApInvoice = PurchaseInvoices,
        InvoiceEntrance = PurchaseInvoices,
        Purchase = PurchaseInvoices,
        dot_PurchaseInvoice = PurchaseInvoices,
        /// <summary>
        /// Same pattern as -13: own caption, but the PCH tables of 18.
        /// </summary>
        DeliveryInvoice = -18,
        PurchaseCreditNotes = 19,
        PURCHASE_CREDIT_NOTES = PurchaseCreditNotes,
        ApCreditMemo = PurchaseCreditNotes,
        DeliveryInvoiceReturn = PurchaseCreditNotes,
        PurchaseDeliveryNotes = 20,
        PURCHASE_DELIVERY = PurchaseDeliveryNotes,
        GoodsReceiptPO = PurchaseDeliveryNotes,
        Receipt = PurchaseDeliveryNotes,
        GoodsReturn = 21,
        Return = GoodsReturn,
        PurchaseOrder = 22,
        Quotation = 23,
        /// <summary>
        /// Names ending in Nfe reuse existing codes; ReturnNfe is 16, so it maps to RDN and takes
        /// 16's caption.
        /// </summary>
        ReturnNfe = DeliveryNoteReturn,
        PurchaseReturnNfe = GoodsReturn,
        TaxInvoiceNfe = Invoice,
        PurchaseInvoiceNfe = PurchaseInvoices,
        /// <summary>
        /// Large codes with their own tables, RRR and PRR. GetName has no case for them and falls
        /// back to the enum name.
        /// </summary>
        ReturnRequestNfe = 234000031,
        PurchaseReturnRequestNfe = 234000032,
        InventoryGenEntry = 59,
        InventoryGenExit = 60,
        oDrafts = 112,
        Draft = oDrafts
    }

    /// <summary>Lado da operação do documento: venda (saída) ou compra (entrada).</summary>
    public enum eTransactionType
    {
        /// <summary>
        /// Sale is 0, the default of the enum, so an eTransactionType that was never assigned reads
        /// as a sale.
        /// </summary>
        Sale = 0,
        Vendas = Sale,
        eTtSales = Sale,
        Purchase = 1,
        Compras = Purchase
    }

    /// <summary>Sufixo das tabelas (O + sufixo o cabeçalho, sufixo + 1 as linhas), nome e lado de cada tipo de documento.</summary>
    public static class DocumentObjectType
    {
        /// <summary>
        /// Every distinct named value has a case here, so only integers with no name reach the
        /// exception, for example a cast from an ObjType of 24. Callers prepend O for the header
        /// table (OINV) or append a child number such as 1, 3, 6, 12 or 13 (INV1, INV12).
        /// </summary>
        public static string GetTableNameSufix(eDocumentObjectType type)
        {
            switch (type)
            {
                case eDocumentObjectType.Invoice:
                case eDocumentObjectType.OutputInvoice: return "INV";
                case eDocumentObjectType.CreditNotes: return "RIN";
                case eDocumentObjectType.DeliveryNotes: return "DLN";
                case eDocumentObjectType.DeliveryNoteReturn: return "RDN";
                case eDocumentObjectType.Order: return "RDR";
                case eDocumentObjectType.PurchaseInvoices:
                case eDocumentObjectType.DeliveryInvoice: return "PCH";
                case eDocumentObjectType.PurchaseCreditNotes: return "RPC";
                case eDocumentObjectType.PurchaseDeliveryNotes: return "PDN";
                case eDocumentObjectType.GoodsReturn: return "RPD";
                case eDocumentObjectType.PurchaseOrder: return "POR";
                case eDocumentObjectType.Quotation: return "QUT";
                case eDocumentObjectType.InventoryGenEntry: return "IGN";
                case eDocumentObjectType.InventoryGenExit: return "IGE";
                case eDocumentObjectType.oDrafts: return "DRF";
                case eDocumentObjectType.ReturnRequestNfe: return "RRR";
                case eDocumentObjectType.PurchaseReturnRequestNfe: return "PRR";
                default: throw new ArgumentOutOfRangeException(nameof(type), type, "Tipo de documento sem tabela");
            }
        }

        /// <summary>
        /// Returns a Portuguese caption. Any value without a case returns its enum name through
        /// ToString, so ReturnRequestNfe prints as ReturnRequestNfe, and an unnamed value such as
        /// 24 prints as 24.
        /// </summary>
        public static string GetName(eDocumentObjectType type)
        {
            switch (type)
            {
                case eDocumentObjectType.Invoice: return "Nota Fiscal de Saída";
                case eDocumentObjectType.CreditNotes: return "Devolução de Nota Fiscal de Saída";
                case eDocumentObjectType.DeliveryNotes: return "Entrega";
                case eDocumentObjectType.DeliveryNoteReturn: return "Devolução de Entrega";
                case eDocumentObjectType.Order: return "Pedido de Venda";
                case eDocumentObjectType.PurchaseInvoices: return "Nota Fiscal de Entrada";
                case eDocumentObjectType.PurchaseCreditNotes: return "Devolução de Nota Fiscal de Entrada";
                case eDocumentObjectType.PurchaseDeliveryNotes: return "Recebimento de Mercadorias";
                case eDocumentObjectType.GoodsReturn: return "Devolução de Mercadorias";
                case eDocumentObjectType.PurchaseOrder: return "Pedido de Compra";
                case eDocumentObjectType.Quotation: return "Cotação de Venda";
                case eDocumentObjectType.InventoryGenEntry: return "Entrada de Mercadorias";
                case eDocumentObjectType.InventoryGenExit: return "Saída de Mercadorias";
                case eDocumentObjectType.oDrafts: return "Esboço";
                case eDocumentObjectType.OutputInvoice: return "Nota Fiscal de Saída (Entrega Futura)";
                case eDocumentObjectType.DeliveryInvoice: return "Nota Fiscal de Entrada (Recebimento Futuro)";
                default: return type.ToString();
            }
        }

        /// <summary>
        /// Purchase only for the seven listed types. Every other value counts as a sale, including
        /// drafts (112), inventory exits, the two Nfe request codes and unnamed integers.
        /// </summary>
        public static eTransactionType GetDocTransactionType(eDocumentObjectType type)
        {
            switch (type)
            {
                case eDocumentObjectType.PurchaseInvoices:
                case eDocumentObjectType.DeliveryInvoice:
                case eDocumentObjectType.PurchaseCreditNotes:
                case eDocumentObjectType.PurchaseDeliveryNotes:
                case eDocumentObjectType.GoodsReturn:
                case eDocumentObjectType.PurchaseOrder:
                case eDocumentObjectType.InventoryGenEntry:
                    return eTransactionType.Purchase;
                default:
                    return eTransactionType.Sale;
            }
        }

        /// <summary>
        /// Convert.ToInt32 parses a numeric string such as "18" and returns 0 for a null object; a
        /// non-numeric string throws FormatException. The cast does not check the result against
        /// the named values, so 0 comes back as an unnamed member.
        /// </summary>
        public static eDocumentObjectType ToDocumentObjectTypeEnum(object objType)
        {
            return (eDocumentObjectType)Convert.ToInt32(objType);
        }

        /// <summary>
        /// Inverse of the conversion above; the Document and Line constructors store the result as
        /// text, for example "18".
        /// </summary>
        public static int ToInt32(eDocumentObjectType type)
        {
            return (int)type;
        }
    }
}
