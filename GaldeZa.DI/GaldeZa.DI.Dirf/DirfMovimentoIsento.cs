/*
 * Maps one row of the DirfMovimentoIsento table onto the TableAdapter base. Unlike the other two
 * movimento tables, it has both a Cnpj and an 11-character Cpf column, no NomeEmpresa, and an
 * extra EntidadeId integer. Each TableAdapterField joins a FieldsName column, a FieldsDescription
 * label and a type or length. Each property converts its field with a typed getter and sets Value.
 * The copy constructor accepts a DirfMovimento rather than a DirfMovimentoIsento and hands it to
 * the inherited CopyBy.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.Data;
using SAPbobsCOM;

namespace GaldeZa.DI.Dirf
{
    public class DirfMovimentoIsento : TableAdapter
    {
        #region Campos

        /// <summary>
        /// Id alone uses the long constructor, adding 11, 0, true, true after Int32, while every
        /// other field here uses a short form.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_DirfPeriodoId = new TableAdapterField(FieldsName.DirfPeriodoId, FieldsDescription.DirfPeriodoId, DbType.Int32);
        /// <summary>
        /// Length-only fields are read back as strings by their properties. The lengths are 4 for
        /// CodigoReceita, 14 for Cnpj, 11 for Cpf and 6 each for FontePagadora and TipoRendimento.
        /// </summary>
        private readonly TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 4);
        private readonly TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 14);
        /// <summary>
        /// Cpf is 11 long here, while DirfMovimentoCpf declares its Cpf column with 14.
        /// </summary>
        private readonly TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 11);
        /// <summary>
        /// Serial, ObjType and DocEntry are plain Int32 columns, labelled serial, document type and
        /// document number in FieldsDescription.
        /// </summary>
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Mes is a DateTime column, so a full date value is stored rather than a month index.
        /// </summary>
        private readonly TableAdapterField m_Mes = new TableAdapterField(FieldsName.Mes, FieldsDescription.Mes, DbType.DateTime);
        /// <summary>
        /// Rendimento and ImpostoRetido use Decimal, keeping the amounts in base-ten arithmetic
        /// without binary floating-point rounding.
        /// </summary>
        private readonly TableAdapterField m_Rendimento = new TableAdapterField(FieldsName.Rendimento, FieldsDescription.Rendimento, DbType.Decimal);
        private readonly TableAdapterField m_ImpostoRetido = new TableAdapterField(FieldsName.ImpostoRetido, FieldsDescription.ImpostoRetido, DbType.Decimal);
        private readonly TableAdapterField m_FontePagadora = new TableAdapterField(FieldsName.FontePagadora, FieldsDescription.FontePagadora, 6);
        private readonly TableAdapterField m_TipoRendimento = new TableAdapterField(FieldsName.TipoRendimento, FieldsDescription.TipoRendimento, 6);
        /// <summary>
        /// EntidadeId appears only in this class among the three movimento tables, and it is an
        /// Int32 column built with the short constructor.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        #endregion Campos

        #region Nome e Descriçao do Campo e Tabela

        /// <summary>
        /// Definição da Tabela <see cref="DirfMovimentoIsento"/>
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DirfMovimentoIsento";
        }

        /// <summary>
        /// Column names equal the property names they back, EntidadeId included, and the field
        /// initializers use them as their first argument.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DirfPeriodoId = "DirfPeriodoId";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Mes = "Mes";
            public static readonly string Rendimento = "Rendimento";
            public static readonly string ImpostoRetido = "ImpostoRetido";
            public static readonly string FontePagadora = "FontePagadora";
            public static readonly string TipoRendimento = "TipoRendimento";
            public static readonly string EntidadeId = "EntidadeId";
        }

        /// <summary>
        /// These labels are passed as the second argument of each field, and the Cpf and EntidadeId
        /// labels repeat the spelling of their column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DirfPeriodoId = "N° do Periodo";
            public static readonly string CodigoReceita = "Código Receita";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string Cpf = "Cpf";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "Tipo de Documento";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Mes = "Mês";
            public static readonly string Rendimento = "Rendimento Tributável";
            public static readonly string ImpostoRetido = "Imposto Retido";
            public static readonly string FontePagadora = "FontePagadora";
            public static readonly string TipoRendimento = "Tipo de Rendimento";
            public static readonly string EntidadeId = "EntidadeId";
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Field initializers complete before this base call, so every field, including EntidadeId,
        /// exists when TableAdapter gets the table name.
        /// </summary>
        public DirfMovimentoIsento() : base(Definition.TableName) { }

        /// <summary>
        /// Takes a DirfMovimento, a different TableAdapter type that has NomeEmpresa and no
        /// EntidadeId or Cpf. The parameterless constructor runs first, and then the inherited
        /// CopyBy receives that instance and decides how columns present on only one side are
        /// treated.
        /// </summary>
        public DirfMovimentoIsento(DirfMovimento movimento) : this()
        {
            CopyBy(movimento);
        }

        #endregion

        #region Propriedades Públicas

        /// <summary>
        /// Each property converts its field with a typed getter and assigns Value in its setter,
        /// with no check in this class.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public int DirfPeriodoId { get => m_DirfPeriodoId.GetInt32(); set => m_DirfPeriodoId.Value = value; }

        public string CodigoReceita { get => m_CodigoReceita.GetString(); set => m_CodigoReceita.Value = value; }

        public string Cnpj { get => m_Cnpj.GetString(); set => m_Cnpj.Value = value; }

        public string Cpf { get => m_Cpf.GetString(); set => m_Cpf.Value = value; }

        public int Serial { get => m_Serial.GetInt32(); set => m_Serial.Value = value; }

        public int ObjType { get => m_ObjType.GetInt32(); set => m_ObjType.Value = value; }

        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }

        public DateTime Mes { get => m_Mes.GetDateTime(); set => m_Mes.Value = value; }

        public decimal Rendimento { get => m_Rendimento.GetDecimal(); set => m_Rendimento.Value = value; }

        public decimal ImpostoRetido { get => m_ImpostoRetido.GetDecimal(); set => m_ImpostoRetido.Value = value; }

        public string FontePagadora { get => m_FontePagadora.GetString(); set => m_FontePagadora.Value = value; }

        public string TipoRendimento { get => m_TipoRendimento.GetString(); set => m_TipoRendimento.Value = value; }

        /// <summary>
        /// EntidadeId follows the same pattern and is backed by the Int32 field added at the end of
        /// the field list.
        /// </summary>
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }

        #endregion
    }
}
