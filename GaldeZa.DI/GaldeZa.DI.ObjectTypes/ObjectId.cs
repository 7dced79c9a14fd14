/*
 * Maps the ObjectID table: one row per document object type, with its code, names, two table
 * suffixes, transaction side and an address-type letter. The OnBeforeLoadValues handler builds a
 * row for each of 10 eDocumentObjectType values. It takes name, suffix and transaction from the
 * DocumentObjectType helpers, fills the rest from switches, and appends the rows to InicialValues
 * without reading stored rows first. GetDocTypes and GetDocTypesByTrans read all rows through
 * DBGaldeZa and keep one row per TableSuffix.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.ObjectTypes
{
    public class ObjectId : TableAdapter
    {
        // Instancia os campos da tabela
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string TableSuffix = "TableSuffix";
            public static readonly string TableSuffixDev = "TableSuffixDev";
            public static readonly string Name = "Name";
            public static readonly string ShortName = "ShortName";
            public static readonly string InternalName = "InternalName";
            public static readonly string Trans = "Trans";
            public static readonly string AddrType = "AddrType";
        }

        // Cria uma variável para cada campo da tabela
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, null, DbType.Int32, 11, 0, true, false);
        private readonly TableAdapterField m_TableSuffix = new TableAdapterField(FieldsName.TableSuffix, null, 3);
        private readonly TableAdapterField m_TableSuffixDev = new TableAdapterField(FieldsName.TableSuffixDev, null, 3);
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, null, 100);
        private readonly TableAdapterField m_ShortName = new TableAdapterField(FieldsName.ShortName, null, 50);
        private readonly TableAdapterField m_InternalName = new TableAdapterField(FieldsName.InternalName, null, 100);
        private readonly TableAdapterField m_Trans = new TableAdapterField(FieldsName.Trans, null, DbType.Int32);
        /// <summary>
        /// One-character column. Every seeded row gets "B" or "S", taken from the dictionary value.
        /// </summary>
        private readonly TableAdapterField m_AddrType = new TableAdapterField(FieldsName.AddrType, null, 1);

        public ObjectId() : base("ObjectID")
        {
            // Only the seed handler is registered; this class attaches no OnBeforeAdd handler.
            OnBeforeLoadValues += new TableAdapterEventHandler(ObjectId_OnBeforeLoadValues);
            InicialValue = true;
        }

        private void ObjectId_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Ten document types with their address letters: five get "S" and five get "B". A
            // repeated key would throw ArgumentException while the dictionary is being built.
            Dictionary<eDocumentObjectType, string> List = new Dictionary<eDocumentObjectType, string>
            {
                { eDocumentObjectType.InvoiceEntrance, "B" },
                { eDocumentObjectType.Invoice, "S" },
                { eDocumentObjectType.OutputInvoice, "S" },
                { eDocumentObjectType.OutputReturn, "S" },
                { eDocumentObjectType.DeliveryNote, "S" },
                { eDocumentObjectType.DeliveryNoteReturn, "S" },
                { eDocumentObjectType.DeliveryInvoice, "B" },
                { eDocumentObjectType.DeliveryInvoiceReturn, "B" },
                { eDocumentObjectType.Receipt, "B" },
                { eDocumentObjectType.Return, "B" }
            };

            // Dictionary enumeration order is not a documented guarantee, so the order in which
            // rows enter InicialValues should not be relied on.
            foreach (var myItem in List)
            {
                ObjectId oObjectType = DBGaldeZa.CreateObject<ObjectId>();
                // Convert.ToInt16 converts through the enum's IConvertible, so an underlying value
                // outside the Int16 range would throw OverflowException. The result widens to int
                // for Code.
                oObjectType.Code = Convert.ToInt16(myItem.Key);
                oObjectType.Name = DocumentObjectType.GetName(myItem.Key);
                oObjectType.TableSuffix = DocumentObjectType.GetTableNameSufix(myItem.Key);
                // TableSuffixDev by enum member. RPC goes to InvoiceEntrance, Return,
                // DeliveryInvoice and DeliveryInvoiceReturn; RIN to Invoice, OutputInvoice and
                // OutputReturn; RDN to DeliveryNote; RPD to Receipt. Every key has a case.
                switch (myItem.Key)
                {
                    case eDocumentObjectType.InvoiceEntrance:
                        oObjectType.TableSuffixDev = "RPC";
                        break;
                    case eDocumentObjectType.Invoice:
                    case eDocumentObjectType.OutputInvoice:
                    case eDocumentObjectType.OutputReturn:
                        oObjectType.TableSuffixDev = "RIN";
                        break;
                    case eDocumentObjectType.DeliveryNote:
                        oObjectType.TableSuffixDev = "RDN";
                        break;
                    case eDocumentObjectType.Return:
                    case eDocumentObjectType.DeliveryInvoice:
                    case eDocumentObjectType.DeliveryInvoiceReturn:
                        oObjectType.TableSuffixDev = "RPC";
                        break;
                    case eDocumentObjectType.Receipt:
                        oObjectType.TableSuffixDev = "RPD";
                        break;
                    case eDocumentObjectType.DeliveryNoteReturn:
                        // Copies the TableSuffix assigned above the switch, so that assignment has
                        // to come first.
                        oObjectType.TableSuffixDev = oObjectType.TableSuffix;
                        break;
                }

                // ShortName is chosen by numeric code, not by enum member. A code outside these
                // ten cases leaves ShortName unset, and negative codes get the "(R/F)" labels.
                switch (oObjectType.Code)
                {
                    case -18:
                        oObjectType.ShortName = "Entrada (R/F)";
                        break;

                    case -13:
                        oObjectType.ShortName = "Saida (R/F)";
                        break;

                    case 13:
                        oObjectType.ShortName = "Saida";
                        break;

                    case 14:
                        oObjectType.ShortName = "Saida (Dev)";
                        break;

                    case 15:
                        oObjectType.ShortName = "Entrega";
                        break;

                    case 16:
                        oObjectType.ShortName = "Entrega (Dev)";
                        break;

                    case 18:
                        oObjectType.ShortName = "Entrada";
                        break;

                    case 19:
                        oObjectType.ShortName = "Entrada (Dev)";
                        break;

                    case 20:
                        oObjectType.ShortName = "Recebimento";
                        break;

                    case 21:
                        oObjectType.ShortName = "Mercadoria (Dev)";
                        break;
                }
                oObjectType.Trans = DocumentObjectType.GetDocTransactionType(myItem.Key);
                // Stores the enum member's name, for example "Invoice" for
                // eDocumentObjectType.Invoice.
                oObjectType.InternalName = myItem.Key.ToString();
                oObjectType.AddrType = myItem.Value;
                // Appends to the existing InicialValues, which must not be null at this point.
                InicialValues.Add(oObjectType);
            }
        }

        // Instancia as propriedades da tabela
        public int Code { get => m_Code.GetInt32(); set => m_Code.Value = value; }
        public string TableSuffix { get => m_TableSuffix.Value.ToString(); set => m_TableSuffix.Value = value; }
        public string TableSuffixDev { get => m_TableSuffixDev.Value.ToString(); set => m_TableSuffixDev.Value = value; }
        public string Name { get => m_Name.Value.ToString(); set => m_Name.Value = value; }
        public string ShortName { get => m_ShortName.GetString(); set => m_ShortName.Value = value; }
        public string InternalName { get => m_InternalName.Value.ToString(); set => m_InternalName.Value = value; }
        /// <summary>
        /// A stored 0 reads as Sale, and any other number, such as 2, reads as Purchase. Writing
        /// stores 0 for Sale and 1 for any other enum value.
        /// </summary>
        public eTransactionType Trans { get => m_Trans.GetInt32() == 0 ? eTransactionType.Sale : eTransactionType.Purchase; set => m_Trans.Value = value == eTransactionType.Sale ? 0 : 1; }
        public string AddrType { get => m_AddrType.GetString(); set => m_AddrType.Value = value; }


        /// <summary>
        /// The parameter hides the property, so this.Code is needed to set the column before the
        /// parameterless GetByKey runs.
        /// </summary>
        public bool GetByKey(int Code)
        {
            this.Code = Code;
            return GetByKey();
        }

        /// <summary>
        /// Reads through this instance's GetData with no filter; the two methods below read through
        /// DBGaldeZa.GetAll instead.
        /// </summary>
        public List<ObjectId> GetAll()
        {
            return FillCollection<ObjectId>(GetData().Rows);
        }

        /// <summary>
        /// Groups by TableSuffix and keeps the first row of each group. Ordering a group by its own
        /// key changes nothing, because OrderBy is stable, so the row DBGaldeZa.GetAll returns
        /// first for each suffix is the one kept.
        /// </summary>
        public List<ObjectId> GetDocTypes()
        {
            return DBGaldeZa.GetAll<ObjectId>().GroupBy(c => c.TableSuffix)
                .Select(d => d.OrderBy(e => e.TableSuffix).First()).ToList();
        }

        /// <summary>
        /// Filters on Trans first, then keeps one row per TableSuffix in the same way as
        /// GetDocTypes.
        /// </summary>
        public List<ObjectId> GetDocTypesByTrans(eTransactionType eTransactionType)
        {
            return DBGaldeZa.GetAll<ObjectId>().Where(x => x.Trans == eTransactionType)
                .GroupBy(c => c.TableSuffix)
                .Select(d => d.OrderBy(e => e.TableSuffix).First()).ToList();
        }
    }
}
