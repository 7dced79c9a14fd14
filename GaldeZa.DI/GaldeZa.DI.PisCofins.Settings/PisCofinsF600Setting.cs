/*
 * Maps one row of the PisCofinsF600Setting table onto typed properties and loads the rows for one
 * entity within a range of retention dates. Each public property reads and writes a private
 * TableAdapterField built from the matching FieldsName and FieldsDescription strings, so the
 * column name and its display label come from those two nested structs. GetAllF600Settings builds
 * a TableQuery on a fresh instance and filters on EntidadeId and DtRetencao, looking both up in
 * Collumns by their FieldsName values. It then turns the result rows into a list of this same
 * type.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF600Setting : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the parameterless constructor passes to the base, and so the
        /// table that queries built from such an instance read.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF600Setting";
        }

        /// <summary>
        /// Column names used both to build each field and as the keys GetAllF600Settings looks up
        /// in Collumns, so a change here alters the field's column and the query key together.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            /// <summary>
            /// The string is "Cardcode" while the constant is named CardCode; the string is what
            /// reaches the field and any lookup, not the constant's name.
            /// </summary>
            public static readonly string CardCode = "Cardcode";
            public static readonly string CardName = "CardName";
            public static readonly string IndicadorNatureza = "IndicadorNatureza";
            public static readonly string DtRetencao = "DtRetencao";
            public static readonly string BaseRet = "BaseRet";
            public static readonly string TotalRet = "TotalRet";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string IndNatRec = "IndNatRec";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string VLRetPis = "VLRetPis";
            public static readonly string VLRetCofins = "VLRetCofins";
            public static readonly string IndDec = "IndDec";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string PisCofinsF600Id = "PisCofinsF600Id";
        }

        /// <summary>
        /// Labels paired with each column name when the fields are built; in this file they are
        /// never used as lookup keys, so changing one changes only the label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Serial = "Serial";
            public static readonly string Cardcode = "CardCode";
            public static readonly string CardName = "Parceiro de Negócios";
            public static readonly string IndicadorNatureza = "Natureza da Retenção";
            public static readonly string DtRetencao = "Data da Retenção";
            public static readonly string BaseRet = "Base de Cálculo";
            public static readonly string TotalRet = "Valor Total Retido";
            public static readonly string CodigoReceita = "Cod. Receita";
            public static readonly string IndNatRec = "Natureza da Receita";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string VLRetPis = "Valor Pis Retido";
            public static readonly string VLRetCofins = "Valor Cofins Retido";
            public static readonly string IndDec = "Condição da PJ Declarante";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string PisCofinsF600Id = "PisCofinsF600Id";
        }

        /// <summary>
        /// Binds the adapter to Definition.TableName and passes false as the second base argument.
        /// </summary>
        public PisCofinsF600Setting() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Takes its field values from the given instance through the base CopyBy; this constructor
        /// has no base or this() initializer of its own.
        /// </summary>
        public PisCofinsF600Setting(PisCofinsF600Setting pisCofinsF600Setting)
        {
            CopyBy(pisCofinsF600Setting);
        }

        /// <summary>
        /// GetAllF600Settings only makes this list non-null; the list that method returns is the
        /// separate one FillCollection builds, so that call leaves this field empty.
        /// </summary>
        public List<PisCofinsF600Setting> CofinsF600Settings;

        /// <summary>
        /// Each private field pairs a column name, its label and a type; the public property beside
        /// it converts through the matching Get method on read and stores the raw value on write.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32);

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        public int EntidadeId
        {
            get => m_Entidade.GetInt32();
            set => m_Entidade.Value = value;
        }

        private TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 60);

        public string RazaoSocial
        {
            get => m_RazaoSocial.GetString();
            set => m_RazaoSocial.Value = value;
        }

        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        public int ObjType
        {
            get => m_ObjType.GetInt32();
            set => m_ObjType.Value = value;
        }

        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, 30);

        public string Serial
        {
            get => m_Serial.GetString();
            set => m_Serial.Value = value;
        }


        private TableAdapterField m_Cardcode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.Cardcode, 100);

        public string Cardcode
        {
            get => m_Cardcode.GetString();
            set => m_Cardcode.Value = value;
        }

        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);

        public string CardName
        {
            get => m_CardName.GetString();
            set => m_CardName.Value = value;
        }

        private TableAdapterField m_IndicadorNatureza = new TableAdapterField(FieldsName.IndicadorNatureza, FieldsDescription.IndicadorNatureza, 4);

        public string IndicadorNatureza
        {
            get => m_IndicadorNatureza.GetString();
            set => m_IndicadorNatureza.Value = value;
        }

        /// <summary>
        /// DtRetencao is the column that the date filter in GetAllF600Settings is applied to.
        /// </summary>
        private TableAdapterField m_DtRetencao = new TableAdapterField(FieldsName.DtRetencao, FieldsDescription.DtRetencao, DbType.DateTime);

        public DateTime DtRetencao
        {
            get => m_DtRetencao.GetDateTime();
            set => m_DtRetencao.Value = value;
        }

        /// <summary>
        /// BaseRet, TotalRet, VLRetPis and VLRetCofins are all declared with DbType.Decimal and the
        /// same two extra numbers, and all are read back as decimal.
        /// </summary>
        private TableAdapterField m_BaseRet = new TableAdapterField(FieldsName.BaseRet, FieldsDescription.BaseRet, DbType.Decimal, 19, 2);

        public decimal BaseRet
        {
            get => m_BaseRet.GetDecimal();
            set => m_BaseRet.Value = value;
        }

        private TableAdapterField m_TotalRet = new TableAdapterField(FieldsName.TotalRet, FieldsDescription.TotalRet, DbType.Decimal, 19, 2);

        public decimal TotalRet
        {
            get => m_TotalRet.GetDecimal();
            set => m_TotalRet.Value = value;
        }

        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 20);

        public string CodigoReceita
        {
            get => m_CodigoReceita.GetString();
            set => m_CodigoReceita.Value = value;
        }

        private TableAdapterField m_IndNatRec = new TableAdapterField(FieldsName.IndNatRec, FieldsDescription.IndNatRec, 4);

        public string IndNatRec
        {
            get => m_IndNatRec.GetString();
            set => m_IndNatRec.Value = value;
        }

        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 200);

        public string CNPJ
        {
            get => m_CNPJ.GetString();
            set => m_CNPJ.Value = value;
        }

        private TableAdapterField m_VLRetPis = new TableAdapterField(FieldsName.VLRetPis, FieldsDescription.VLRetPis, DbType.Decimal, 19, 2);

        public decimal VLRetPis
        {
            get => m_VLRetPis.GetDecimal();
            set => m_VLRetPis.Value = value;
        }

        private TableAdapterField m_VLRetCofins = new TableAdapterField(FieldsName.VLRetCofins, FieldsDescription.VLRetCofins, DbType.Decimal, 19, 2);

        public decimal VLRetCofins
        {
            get => m_VLRetCofins.GetDecimal();
            set => m_VLRetCofins.Value = value;
        }

        private TableAdapterField m_IndDec = new TableAdapterField(FieldsName.IndDec, FieldsDescription.IndDec, 4);

        public string IndDec
        {
            get => m_IndDec.GetString();
            set => m_IndDec.Value = value;
        }

        private TableAdapterField m_PrjCode = new TableAdapterField(FieldsName.PrjCode, FieldsDescription.PrjCode, 100);

        public string PrjCode
        {
            get => m_PrjCode.GetString();
            set => m_PrjCode.Value = value;
        }

        /// <summary>
        /// PisCofinsF600Id is its own int column, separate from Id, with the same name and label.
        /// </summary>
        private TableAdapterField m_PisCofinsF600Id = new TableAdapterField(FieldsName.PisCofinsF600Id, FieldsDescription.PisCofinsF600Id, DbType.Int32);

        public int PisCofinsF600Id
        {
            get => m_PisCofinsF600Id.GetInt32();
            set => m_PisCofinsF600Id.Value = value;
        }


        /// <summary>
        /// Returns the stored rows for entidadeId whose DtRetencao is filtered by dataInicio and
        /// dataFim. The query comes from a new instance, so the values held by this object play no
        /// part in the result.
        /// </summary>
        public List<PisCofinsF600Setting> GetAllF600Settings(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            // This only ensures the cached list exists; nothing below clears it, fills it or
            // returns it.
            if (CofinsF600Settings == null)
            {
                CofinsF600Settings = new List<PisCofinsF600Setting>();
            }
            // A fresh instance from DBTaxOne.CreateObject supplies the table and the Collumns the
            // filters are built on.
            PisCofinsF600Setting pisCofinsF600Setting = DBTaxOne.CreateObject<PisCofinsF600Setting>();
            // The query is tied to that fresh instance rather than to this one.
            TableQuery query = new TableQuery(pisCofinsF600Setting, false);
            // The entity filter is built from the EntidadeId column, found in Collumns under its
            // FieldsName key, and the entidadeId argument.
            query.Where.Add(new QueryParam(pisCofinsF600Setting.Collumns[FieldsName.EntidadeId], entidadeId));
            // The same kind of filter is given two values, dataInicio and dataFim, for the
            // retention date; both filters go into Where together.
            query.Where.Add(new QueryParam(pisCofinsF600Setting.Collumns[FieldsName.DtRetencao], dataInicio, dataFim));
            // GetData runs the query, and FillCollection maps its rows to new PisCofinsF600Setting
            // objects; this is the method's only return path.
            return FillCollection<PisCofinsF600Setting>(GetData(query).Rows);
        }
    }
}
