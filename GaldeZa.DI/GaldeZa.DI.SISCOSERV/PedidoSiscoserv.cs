/*
 * Maps a row of the PedidoSiscoserv table to typed properties. The row holds service dates,
 * invoice data, a lot id, file names and type codes. Each column is a private TableAdapterField
 * built from the FieldsName and FieldsDescription structs, and each property reads it with a typed
 * getter and writes by assigning Value. The base TableAdapter gets its table name from Definition
 * in the parameterless constructor, which the copy constructor calls before CopyBy. Unlike
 * LoteSiscoserv, this class attaches no add handlers, so a new row gets no default dates or status
 * from it.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.SISCOSERV
{
    public class PedidoSiscoserv : TableAdapter
    {
        #region Atributos

        /// <summary>
        /// Only Id passes arguments after its DbType. The three string columns NumeroFatura,
        /// ArchiveName and ZipArchiveName pass a number (20 or 100) where the other fields pass a
        /// DbType.
        /// </summary>
        private TableAdapterField m_Id = new(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Sel = new(FieldsName.Sel, FieldsDescription.Sel, DbType.Boolean);
        private TableAdapterField m_Entidade = new(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_LoteId = new(FieldsName.LoteId, FieldsDescription.LoteId, DbType.Int32);
        /// <summary>
        /// The three date columns are declared as DbType.DateTime, which carries a time of day,
        /// unlike the DbType.Date columns of LoteSiscoserv.
        /// </summary>
        private TableAdapterField m_DateBegin = new(FieldsName.DateBegin, FieldsDescription.DateBegin, DbType.DateTime);
        private TableAdapterField m_DateEnd = new(FieldsName.DateEnd, FieldsDescription.DateEnd, DbType.DateTime);
        private TableAdapterField m_DataFatura = new(FieldsName.DataFatura, FieldsDescription.DataFatura, DbType.DateTime);
        private TableAdapterField m_NumeroRvsEmpresa = new(FieldsName.NumeroRvsEmpresa, FieldsDescription.NumeroRvsEmpresa, DbType.Int32);
        private TableAdapterField m_IdFaturaEmpresa = new(FieldsName.IdFaturaEmpresa, FieldsDescription.IdFaturaEmpresa, DbType.Int32);
        private TableAdapterField m_NumeroFatura = new(FieldsName.NumeroFatura, FieldsDescription.NumeroFatura, 20);
        private TableAdapterField m_NumeroOperacaoEmpresa = new(FieldsName.NumeroOperacaoEmpresa, FieldsDescription.NumeroOperacaoEmpresa, DbType.Int32);
        private TableAdapterField m_ValorFaturado = new(FieldsName.ValorFaturado, FieldsDescription.ValorFaturado, DbType.Decimal);
        private TableAdapterField m_DocRate = new(FieldsName.DocRate, FieldsDescription.DocRate, DbType.Decimal);
        /// <summary>
        /// Reached only through the Type property: no int property exposes this field, so callers
        /// always see it as RegTypeEnum.
        /// </summary>
        private TableAdapterField m_TypeId = new(FieldsName.TypeId, FieldsDescription.TypeId, DbType.Int32);
        private TableAdapterField m_ArchiveName = new(FieldsName.ArchiveName, FieldsDescription.ArchiveName, 100);
        /// <summary>
        /// Shared by TypeLote and RegTypeLoteEnum, which are two views of the same stored int.
        /// </summary>
        private TableAdapterField m_TypeLote = new(FieldsName.TypeLote, FieldsDescription.TypeLote, DbType.Int32);
        private TableAdapterField m_ZipArchiveName = new(FieldsName.ZipArchiveName, FieldsDescription.ZipArchiveName, 100);

        #endregion

        #region Estruturas

        public struct Definition
        {
            public static readonly String TableName = "PedidoSiscoserv";
        }
        /// <summary>
        /// These strings are passed to the field constructors as names, and FieldsDescription
        /// supplies the matching labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String LoteId = "LoteId";
            public static readonly String Sel = "Sel";
            public static readonly String DateBegin = "DateBegin";
            public static readonly String DateEnd = "DateEnd";
            public static readonly String DataFatura = "DataFatura";
            public static readonly String NumeroRvsEmpresa = "NumeroRvsEmpresa";
            public static readonly String IdFaturaEmpresa = "IdFaturaEmpresa";
            public static readonly String NumeroFatura = "NumeroFatura";
            public static readonly String NumeroOperacaoEmpresa = "NumeroOperacaoEmpresa";
            public static readonly String ValorFaturado = "ValorFaturado";
            public static readonly String DocRate = "DocRate";
            public static readonly String TypeId = "TypeId";
            public static readonly String ArchiveName = "ArchiveName";
            public static readonly String TypeLote = "TypeLote";
            public static readonly String ZipArchiveName = "ZipArchiveName";
        }
        /// <summary>
        /// Has the same members as FieldsName, in a different order. The order does not matter,
        /// because each field looks up its own member by name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String Sel = "Sel";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String LoteId = "ID do Lote";
            public static readonly String DateBegin = "Data Inicio do Serviço";
            public static readonly String DateEnd = "Data Fim do Serviço";
            public static readonly String DataFatura = "Data ";
            public static readonly String NumeroRvsEmpresa = "Numero RS Empresa";
            public static readonly String IdFaturaEmpresa = "Id Doc Empresa";
            public static readonly String NumeroFatura = "Número Doc";
            public static readonly String NumeroOperacaoEmpresa = "Número Operação Empresa";
            public static readonly String ValorFaturado = "Valor";
            public static readonly String DocRate = "Taxa Cambio";
            public static readonly String TypeId = "TypeId";
            public static readonly String ArchiveName = "Nome Arquivo Xml";
            public static readonly String TypeLote = "Tipo de Lote";
            public static readonly String ZipArchiveName = "Nome Arquivo Zip";
        }
        #endregion

        #region Construtor

        public PedidoSiscoserv() : base(Definition.TableName) { }

        /// <summary>
        /// Chains to this() so the table name is set before CopyBy takes the values of siscoserv.
        /// </summary>
        public PedidoSiscoserv(PedidoSiscoserv siscoserv) : this()
        {
            CopyBy(siscoserv);
        }

        #endregion

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public bool Sel
        {
            get { return m_Sel.GetBoolean(); }
            set { m_Sel.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public int LoteId
        {
            get { return m_LoteId.GetInt32(); }
            set { m_LoteId.Value = value; }
        }

        /// <summary>
        /// DateBegin and DateEnd are independent fields; nothing in this class checks that the end
        /// comes after the beginning.
        /// </summary>
        public DateTime DateBegin
        {
            get { return m_DateBegin.GetDateTime(); }
            set { m_DateBegin.Value = value; }
        }

        public DateTime DateEnd
        {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }

        public DateTime DataFatura
        {
            get { return m_DataFatura.GetDateTime(); }
            set { m_DataFatura.Value = value; }
        }

        public int NumeroRvsEmpresa
        {
            get { return m_NumeroRvsEmpresa.GetInt32(); }
            set { m_NumeroRvsEmpresa.Value = value; }
        }

        public int IdFaturaEmpresa
        {
            get { return m_IdFaturaEmpresa.GetInt32(); }
            set { m_IdFaturaEmpresa.Value = value; }
        }

        public string NumeroFatura
        {
            get { return m_NumeroFatura.GetString(); }
            set { m_NumeroFatura.Value = value; }
        }

        public int NumeroOperacaoEmpresa
        {
            get { return m_NumeroOperacaoEmpresa.GetInt32(); }
            set { m_NumeroOperacaoEmpresa.Value = value; }
        }

        public decimal ValorFaturado
        {
            get { return m_ValorFaturado.GetDecimal(); }
            set { m_ValorFaturado.Value = value; }
        }

        public decimal DocRate
        {
            get { return m_DocRate.GetDecimal(); }
            set { m_DocRate.Value = value; }
        }

        /// <summary>
        /// Casts the stored int without checking it, so a value with no RegTypeEnum member comes
        /// back as an unnamed enum value. Setting the property stores the enum's underlying int.
        /// </summary>
        public RegTypeEnum Type
        {
            get { return (RegTypeEnum)m_TypeId.GetInt32(); }
            set { m_TypeId.Value = (int)value; }
        }

        /// <summary>
        /// ArchiveName and ZipArchiveName are plain strings that this class neither builds nor
        /// checks.
        /// </summary>
        public string ArchiveName
        {
            get { return m_ArchiveName.GetString(); }
            set { m_ArchiveName.Value = value; }
        }

        public int TypeLote
        {
            get { return m_TypeLote.GetInt32(); }
            set { m_TypeLote.Value = value; }
        }

        /// <summary>
        /// Setting this also replaces TypeLote, since both go through m_TypeLote.
        /// RegTypeLoteEnum.Venda and Aquisicao are the values that LoteSiscoserv.GetByEntity
        /// filters lots by.
        /// </summary>
        public RegTypeLoteEnum RegTypeLoteEnum
        {
            get { return (RegTypeLoteEnum)m_TypeLote.GetInt32(); }
            set { m_TypeLote.Value = (int)value; }
        }

        public string ZipArchiveName
        {
            get { return m_ZipArchiveName.GetString(); }
            set { m_ZipArchiveName.Value = value; }
        }
        #endregion
    }
}
