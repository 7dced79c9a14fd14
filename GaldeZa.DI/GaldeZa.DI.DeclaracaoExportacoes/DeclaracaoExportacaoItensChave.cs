/*
 * Stores rows of the DeclaracaoExportacaoItensChave table, each holding an item number, an NF-e
 * key, a quantity and references to a source document, as named TableAdapterField columns. The
 * constructor subscribes two handlers that keep the Saldo of the ExportacaoIndireta row whose key
 * equals DocId in step with the quantities linked to it. An add subtracts Quantidade from that
 * Saldo, and a removal adds it back or deletes that ExportacaoIndireta row. Both handlers read the
 * current property values, so DocId and Quantidade must be set before the add or remove is
 * triggered, and a row whose Id is 0 is ignored by both.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class DeclaracaoExportacaoItensChave : TableAdapter
    {
        /// <summary>
        /// Definition.TableName is the table name handed to the base constructor together with
        /// false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DeclaracaoExportacaoItensChave";
        }

        /// <summary>
        /// Column names: each one is the first argument of the matching TableAdapterField below,
        /// and FieldsDescription supplies the second argument, a display label.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ItemId = "ItemId";
            public static readonly string ChaveNfe = "ChaveNfe";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string nRE = "nRE";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string ObjType = "ObjType";
            public static readonly string Serial = "Serial";
            public static readonly string DocId = "DocId";
            public static readonly string nDraw = "nDraw";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string ItemId = "N°";
            public static readonly string ChaveNfe = "Chave NF-e";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string nRE = "Número do registro de Exportação";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string DocNum = "Número";
            public static readonly string ObjType = "Documento";
            public static readonly string Serial = "N° NF-e";
            public static readonly string DocId = "DocId";
            public static readonly string nDraw = "Número Drawback";
        }

        /// <summary>
        /// Id is the only field built with the extra 11, 0, true, true arguments; while its value
        /// is 0, both handlers below return without touching any ExportacaoIndireta.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_ItemId = new TableAdapterField(FieldsName.ItemId, FieldsDescription.ItemId, DbType.Int32);
        /// <summary>
        /// ChaveNfe, nRE and nDraw pass a number in place of a DbType and are read back through
        /// GetString.
        /// </summary>
        private readonly TableAdapterField m_ChaveNfe = new TableAdapterField(FieldsName.ChaveNfe, FieldsDescription.ChaveNfe, 60);
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal);
        private readonly TableAdapterField m_nRE = new TableAdapterField(FieldsName.nRE, FieldsDescription.nRE, 12);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, FieldsDescription.DocNum, DbType.Int32);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// DocId holds the key passed to DBTaxOne.GetByKey&lt;ExportacaoIndireta&gt;, so it picks
        /// the row whose Saldo the handlers adjust.
        /// </summary>
        private readonly TableAdapterField m_DocId = new TableAdapterField(FieldsName.DocId, FieldsDescription.DocId, DbType.Int32);
        private readonly TableAdapterField m_nDraw = new TableAdapterField(FieldsName.nDraw, FieldsDescription.nDraw, 20);

        /// <summary>
        /// The handlers are attached here, so every instance, including those made by the copy
        /// constructor, updates the linked Saldo on add and remove.
        /// </summary>
        public DeclaracaoExportacaoItensChave() : base (Definition.TableName, false)
        {
            OnAfterAdd += ItensChave_OnAfterAdd;
            OnBeforeRemove += ItensChave_OnBeforeRemove;
        }

        /// <summary>
        /// Gives this item's Quantidade back to the linked row. Example: Saldo 40 and Quantidade 10
        /// give Saldo 50, saved with Update. When the linked row's own Quantidade is 0 or less,
        /// that row is removed instead of credited.
        /// </summary>
        private void ItensChave_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            if (Id == 0) return;
            var exportacao = DBTaxOne.GetByKey<ExportacaoIndireta>(DocId);
            // A DocId that matches no ExportacaoIndireta row leaves nothing to adjust, so the
            // handler ends without a balance change.
            if (exportacao is null) return;

            if (exportacao.Quantidade > 0)
            {
                exportacao.Saldo += Quantidade;
                exportacao.Update();
            } else
            {
                exportacao.Remove();
            }
        }

        /// <summary>
        /// Takes this item's Quantidade out of the linked row's balance. Example: Saldo 100 and
        /// Quantidade 30 leave Saldo 70. The new value is written at once through Update, a
        /// separate call from this row's own save.
        /// </summary>
        private void ItensChave_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            if (Id == 0) return;
            var exportacao = DBTaxOne.GetByKey<ExportacaoIndireta>(DocId);
            if (exportacao is null) return;
            exportacao.Saldo -= Quantidade;
            exportacao.Update();
        }

        /// <summary>
        /// Runs this() first so the handlers are subscribed before CopyBy copies the field values
        /// from the given instance.
        /// </summary>
        public DeclaracaoExportacaoItensChave(DeclaracaoExportacaoItensChave pDeclaracaoExportacaoChavesDeItens) : this()
        {
            CopyBy(pDeclaracaoExportacaoChavesDeItens);
        }

        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public int ItemId
        {
            get
            {
                return m_ItemId.GetInt32();
            }
            set
            {
                m_ItemId.Value = value;
            }
        }

        public string ChaveNfe
        {
            get
            {
                return m_ChaveNfe.GetString();
            }
            set
            {
                m_ChaveNfe.Value = value;
            }
        }

        public decimal Quantidade
        {
            get
            {
                return m_Quantidade.GetDecimal();
            }
            set
            {
                m_Quantidade.Value = value;
            }
        }

        public string nRE
        {
            get
            {
                return m_nRE.GetString();
            }
            set
            {
                m_nRE.Value = value;
            }
        }

        public int DocEntry
        {
            get
            {
                return m_DocEntry.GetInt32();
            }
            set
            {
                m_DocEntry.Value = value;
            }
        }

        public int DocNum
        {
            get
            {
                return m_DocNum.GetInt32();
            }
            set
            {
                m_DocNum.Value = value;
            }
        }

        public int ObjType
        {
            get
            {
                return m_ObjType.GetInt32();
            }
            set
            {
                m_ObjType.Value = value;
            }
        }

        public int Serial
        {
            get
            {
                return m_Serial.GetInt32();
            }
            set
            {
                m_Serial.Value = value;
            }
        }

        public int DocId
        {
            get
            {
                return m_DocId.GetInt32();
            }
            set
            {
                m_DocId.Value = value;
            }
        }

        public string nDraw
        {
            get
            {
                return m_nDraw.GetString();
            }

            set
            {
                m_nDraw.Value = value;
            }
        }
    }
}
