/*
 * Maps one row of the ArquivoFciItemHistorico table onto typed properties, each backed by a
 * TableAdapterField that pairs a column name from FieldsName with a label from FieldsDescription.
 * Besides the stored columns it offers ObjTypeEnum, a read-only cast of ObjType. It also has two
 * plain auto-properties, TreeType and ValorCustomizadoDI, with no field behind them. A copy
 * constructor builds a fresh instance and then fills it from another through CopyBy. The money
 * columns include the A, B and C parts that the labels combine into the considered value, but the
 * class only stores them and computes nothing.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ArquivoFciItemHistorico : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ArquivoFciItemHistorico";
        }

        /// <summary>
        /// Column names; every entry has a matching TableAdapterField and property, and a label of
        /// the same name in FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ArquivoFciId = "ArquivoFciId";
            public static readonly string CodigoMercadoria = "CodigoMercadoria";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string ItemFilho = "ItemFilho";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataNF = "DataNF";
            public static readonly string NumNF = "NumNF";
            public static readonly string CFOP = "CFOP";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Deposito = "Deposito";
            public static readonly string CustoUnitarioNF = "CustoUnitarioNF"; 
            public static readonly string CustoItem = "CustoItem";
            public static readonly string CustoItemDeposito = "CustoItemDeposito";
            public static readonly string ValorParcelaImportada = "ValorParcelaImportada";
            public static readonly string ValorMercadoria = "ValorMercadoria";
            public static readonly string ValorDespesa = "ValorDespesa";
            public static readonly string ValorIcms = "ValorIcms";
            public static readonly string ValorConsiderado = "ValorConsiderado";
            public static readonly string Operacao = "Operacao";
        }


        /// <summary>
        /// The labels mark ValorMercadoria, ValorDespesa, ValorIcms and ValorConsiderado as A, B, C
        /// and A+B-C: with A = 100, B = 10 and C = 18 the label expects 92. This class stores
        /// whatever is set, so the code that fills the row must keep that sum.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string ArquivoFciId = "Arquivo FCI";
            public static readonly string CodigoMercadoria = "Código da Mercadoria";
            public static readonly string DescricaoItem = "Descrição do Item";
            public static readonly string ItemFilho = "Item Filho";
            public static readonly string ObjType = "Objeto";
            public static readonly string DocEntry = "Nº Interno";
            public static readonly string DataNF = "Data NF";
            public static readonly string NumNF = "Nº NF";
            public static readonly string CFOP = "CFOP";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Deposito = "Depósito";
            public static readonly string CustoUnitarioNF = "Custo Un. Venda";
            public static readonly string CustoItem = "Custo do Item";
            public static readonly string CustoItemDeposito = "Custo do Item no Depósito";
            public static readonly string ValorParcelaImportada = "Valor Parcela Importada";
            public static readonly string ValorMercadoria = "(A) Valor Mercadoria";
            public static readonly string ValorDespesa = "(B) Valor das Despesas";
            public static readonly string ValorIcms = "(C) Valor Icms";
            public static readonly string ValorConsiderado = "(A+B-C) Valor Considerado";
            public static readonly string Operacao = "Operação";
        }


        /// <summary>
        /// Id alone uses the longer constructor with 10, 0, true, true; the text fields pass a
        /// single number after the label, and the others pass a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        /// <summary>
        /// ArquivoFciId is a plain Int32 column; this class does not check it against any other
        /// table.
        /// </summary>
        private readonly TableAdapterField m_ArquivoFciId = new TableAdapterField(FieldsName.ArquivoFciId,
            FieldsDescription.ArquivoFciId, DbType.Int32);
     


        private readonly TableAdapterField m_CodigoMercadoria = new TableAdapterField(FieldsName.CodigoMercadoria,
            FieldsDescription.CodigoMercadoria, 50);

        private readonly TableAdapterField m_DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem,
            FieldsDescription.DescricaoItem, 254);

        private readonly TableAdapterField m_ItemFilho = new TableAdapterField(FieldsName.ItemFilho,
            FieldsDescription.ItemFilho, 50);

        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType,
           FieldsDescription.ObjType, 4);

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry,
            FieldsDescription.DocEntry, DbType.Int32);

        private readonly TableAdapterField m_DataNF = new TableAdapterField(FieldsName.DataNF,
            FieldsDescription.DataNF, DbType.DateTime);

        private readonly TableAdapterField m_NumNF = new TableAdapterField(FieldsName.NumNF,
            FieldsDescription.NumNF, DbType.Int32);

        private readonly TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP,
            FieldsDescription.CFOP, 8);

        /// <summary>
        /// Quantidade and all cost and value columns are DbType.Decimal and are read through
        /// GetDecimal; their properties pass decimals through with no arithmetic here.
        /// </summary>
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade,
            FieldsDescription.Quantidade, DbType.Decimal);

        private readonly TableAdapterField m_Deposito = new TableAdapterField(FieldsName.Deposito,
            FieldsDescription.Deposito, 50);

        private readonly TableAdapterField m_CustoUnitarioNF = new TableAdapterField(FieldsName.CustoUnitarioNF,
            FieldsDescription.CustoUnitarioNF, DbType.Decimal);

        private readonly TableAdapterField m_CustoItem = new TableAdapterField(FieldsName.CustoItem,
            FieldsDescription.CustoItem, DbType.Decimal);

        private readonly TableAdapterField m_CustoItemDeposito = new TableAdapterField(FieldsName.CustoItemDeposito,
            FieldsDescription.CustoItemDeposito, DbType.Decimal);

        private readonly TableAdapterField m_ValorParcelaImportada = new TableAdapterField(FieldsName.ValorParcelaImportada,
            FieldsDescription.ValorParcelaImportada, DbType.Decimal);


        private readonly TableAdapterField m_ValorMercadoria = new TableAdapterField(FieldsName.ValorMercadoria,
            FieldsDescription.ValorMercadoria, DbType.Decimal);

        private readonly TableAdapterField m_ValorDespesa = new TableAdapterField(FieldsName.ValorDespesa,
            FieldsDescription.ValorDespesa, DbType.Decimal);

        private readonly TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms,
            FieldsDescription.ValorIcms, DbType.Decimal);

        private readonly TableAdapterField m_ValorConsiderado = new TableAdapterField(FieldsName.ValorConsiderado,
            FieldsDescription.ValorConsiderado, DbType.Decimal);


        /// <summary>
        /// The base gets the table name and false; the copy constructor below relies on this setup
        /// before it copies.
        /// </summary>
        public ArquivoFciItemHistorico() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the copy gets its own fields and table
        /// name; CopyBy then fills it from clone.
        /// </summary>
        public ArquivoFciItemHistorico(ArquivoFciItemHistorico clone) : this()
        { 
            CopyBy(clone);
        }
           

        /// <summary>
        /// Each property reads its field through the typed Get method and writes the given value
        /// straight to Value, with no checks.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int ArquivoFciId
        {
            get => m_ArquivoFciId.GetInt32();
            set => m_ArquivoFciId.Value = value;
        }

        public string CodigoMercadoria
        {
            get => m_CodigoMercadoria.GetString();
            set => m_CodigoMercadoria.Value = value;
        }

        public string DescricaoItem
        {
            get => m_DescricaoItem.GetString();
            set => m_DescricaoItem.Value = value;
        }

        public string ItemFilho
        {
            get => m_ItemFilho.GetString();
            set => m_ItemFilho.Value = value;
        }


        /// <summary>
        /// Read and written as an int; ObjTypeEnum gives the same number as an eDocumentObjectType.
        /// </summary>
        public int ObjType
        {
            get => m_ObjType.GetInt32();
            set => m_ObjType.Value = value;
        }
        


        /// <summary>
        /// Has no setter, so change ObjType to change it. A C# enum cast does not check that the
        /// number is a defined member, so an unknown number yields an unnamed enum value rather
        /// than an error.
        /// </summary>
        public eDocumentObjectType ObjTypeEnum
        {
            get => (eDocumentObjectType)ObjType; 
        }
        

        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        public DateTime DataNF
        {
            get => m_DataNF.GetDateTime();
            set => m_DataNF.Value = value;
        }

        public int NumNF
        {
            get => m_NumNF.GetInt32();
            set => m_NumNF.Value = value;
        }

        /// <summary>
        /// CFOP is a string property, so any formatting in the code is kept exactly as given.
        /// </summary>
        public string CFOP
        {
            get => m_CFOP.GetString();
            set => m_CFOP.Value = value;
        }
        

        public decimal Quantidade
        {
            get => m_Quantidade.GetDecimal();
            set => m_Quantidade.Value = value;
        }

        public string Deposito
        {
            get => m_Deposito.GetString();
            set => m_Deposito.Value = value;
        }
        
        public decimal CustoUnitarioNF
        {
            get => m_CustoUnitarioNF.GetDecimal();
            set => m_CustoUnitarioNF.Value = value;
        }

        public decimal CustoItem
        {
            get => m_CustoItem.GetDecimal();
            set => m_CustoItem.Value = value;
        }

        public decimal CustoItemDeposito
        {
            get => m_CustoItemDeposito.GetDecimal();
            set => m_CustoItemDeposito.Value = value;
        }

        public decimal ValorParcelaImportada
        {
            get => m_ValorParcelaImportada.GetDecimal();
            set => m_ValorParcelaImportada.Value = value;
        }

        public decimal ValorMercadoria
        {
            get => m_ValorMercadoria.GetDecimal();
            set => m_ValorMercadoria.Value = value;
        }

        public decimal ValorDespesa
        {
            get => m_ValorDespesa.GetDecimal();
            set => m_ValorDespesa.Value = value;
        }

        public decimal ValorIcms
        {
            get => m_ValorIcms.GetDecimal();
            set => m_ValorIcms.Value = value;
        }

        /// <summary>
        /// Set on its own like the three fields above; see the A+B-C note on FieldsDescription.
        /// </summary>
        public decimal ValorConsiderado
        {
            get => m_ValorConsiderado.GetDecimal();
            set => m_ValorConsiderado.Value = value;
        }

        /// <summary>
        /// TreeType and ValorCustomizadoDI are plain auto-properties with no TableAdapterField,
        /// unlike every other value here, and they have no entry in FieldsName or
        /// FieldsDescription.
        /// </summary>
        public string TreeType { get; set; }
        public bool ValorCustomizadoDI { get; set; }
    }
}
