/*
 * Maps the SpedFiscal1601 table to a typed record. Each column is a TableAdapterField, and the
 * public properties read it through typed getters and write it by setting Value. Column names and
 * display labels live in two structs of static strings. The labels also serve as Excel column
 * headers, both in the export list built by ObterColunasParaExcel and in the import in
 * Registro1601Servico, which looks up row cells by these labels. Renaming a label therefore
 * changes which spreadsheet header the import expects.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.Dominio.Bloco1
{
    public class SpedFiscal1601 : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the parameterless constructor passes to the base TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscal1601";
        }
        /// <summary>
        /// Database column names. Registro1601Servico uses them to pick columns from Collumns when
        /// it builds queries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataOperacao = "DataOperacao";
            public static readonly string CodigoParticipantePagador = "CodigoParticipantePagador";
            public static readonly string CodigoParticipanteIntermediador = "CodigoParticipanteIntermediador";
            public static readonly string ValorTotalBrutoVendas = "ValorTotalBrutoVendas";
            public static readonly string ValorTotalBrutoPrestacaoServico = "ValorTotalBrutoPrestacaoServico";
            public static readonly string ValorTotalDeduzido = "ValorTotalDeduzido";
            public static readonly string ImportacaoReg = "ImportacaoReg";
        }
        /// <summary>
        /// Human-readable labels, also matched exactly against the header text of imported
        /// spreadsheet columns, so changing one breaks the import of files made with the old
        /// header.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DataOperacao = "Data Operação";
            public static readonly string CodigoParticipantePagador = "Código Participante Pagador";
            public static readonly string CodigoParticipanteIntermediador = "Código Participante Intermediador";
            public static readonly string ValorTotalBrutoVendas = "Valor Total Bruto Vendas";
            public static readonly string ValorTotalBrutoPrestacaoServico = "Valor Total Bruto Prestação Serviço";
            public static readonly string ValorTotalDeduzido = "Valor Total Deduzido";
            public static readonly string ImportacaoReg = "Importado";
        }

        #region Properties

        /// <summary>
        /// Only _Id passes a size of 11, a scale of 0 and two extra true flags to
        /// TableAdapterField; the other fields use shorter overloads.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(SpedFiscal1601.FieldsName.Id, SpedFiscal1601.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(SpedFiscal1601.FieldsName.EntidadeId, SpedFiscal1601.FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataOperacao = new TableAdapterField(SpedFiscal1601.FieldsName.DataOperacao, SpedFiscal1601.FieldsDescription.DataOperacao, DbType.DateTime);
        /// <summary>
        /// The two participant codes use the overload that takes a length of 60 and no DbType.
        /// </summary>
        private TableAdapterField _CodigoParticipantePagador = new TableAdapterField(SpedFiscal1601.FieldsName.CodigoParticipantePagador, SpedFiscal1601.FieldsDescription.CodigoParticipantePagador, 60);
        private TableAdapterField _CodigoParticipanteIntermediador = new TableAdapterField(SpedFiscal1601.FieldsName.CodigoParticipanteIntermediador, SpedFiscal1601.FieldsDescription.CodigoParticipanteIntermediador, 60);
        /// <summary>
        /// The three amount fields are decimal, with precision 18 and scale 2.
        /// </summary>
        private TableAdapterField _ValorTotalBrutoVendas = new TableAdapterField(SpedFiscal1601.FieldsName.ValorTotalBrutoVendas, SpedFiscal1601.FieldsDescription.ValorTotalBrutoVendas, DbType.Decimal, 18, 2);
        private TableAdapterField _ValorTotalBrutoPrestacaoServico = new TableAdapterField(SpedFiscal1601.FieldsName.ValorTotalBrutoPrestacaoServico, SpedFiscal1601.FieldsDescription.ValorTotalBrutoPrestacaoServico, DbType.Decimal, 18, 2);
        private TableAdapterField _ValorTotalDeduzido = new TableAdapterField(SpedFiscal1601.FieldsName.ValorTotalDeduzido, SpedFiscal1601.FieldsDescription.ValorTotalDeduzido, DbType.Decimal, 18, 2);
        private TableAdapterField _ImportacaoReg = new TableAdapterField(SpedFiscal1601.FieldsName.ImportacaoReg, SpedFiscal1601.FieldsDescription.ImportacaoReg, DbType.Boolean);


        /// <summary>
        /// Binds a new instance to the SpedFiscal1601 table through the base constructor.
        /// </summary>
        public SpedFiscal1601() : base(Definition.TableName)
        {
        }
        /// <summary>
        /// Fills the new instance from another record through CopyBy&lt;SpedFiscal1601&gt;.
        /// </summary>
        public SpedFiscal1601(SpedFiscal1601 registro16001) : base()
        {
            CopyBy<SpedFiscal1601>(registro16001);
        }

        #endregion

        #region Get

        /// <summary>
        /// The properties hold no data of their own. Each getter converts the field's stored value
        /// with the matching typed getter and each setter assigns Value, so the field objects are
        /// the only place the record's data lives.
        /// </summary>
        public int Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return this._EntidadeId.GetInt32(); }
            set { this._EntidadeId.Value = value; }
        }
        public DateTime DataOperacao
        {
            get { return this._DataOperacao.GetDateTime(); }
            set { this._DataOperacao.Value = value; }
        }
        public string CodigoParticipantePagador
        {
            get { return this._CodigoParticipantePagador.GetString(); }
            set { this._CodigoParticipantePagador.Value = value; }
        }
        public string CodigoParticipanteIntermediador
        {
            get { return this._CodigoParticipanteIntermediador.GetString(); }
            set { this._CodigoParticipanteIntermediador.Value = value; }
        }
        public decimal ValorTotalBrutoVendas
        {
            get { return this._ValorTotalBrutoVendas.GetDecimal(); }
            set { this._ValorTotalBrutoVendas.Value = value; }
        }
        public decimal ValorTotalBrutoPrestacaoServico
        {
            get { return this._ValorTotalBrutoPrestacaoServico.GetDecimal(); }
            set { this._ValorTotalBrutoPrestacaoServico.Value = value; }
        }
        public decimal ValorTotalDeduzido
        {
            get { return this._ValorTotalDeduzido.GetDecimal(); }
            set { this._ValorTotalDeduzido.Value = value; }
        }
        /// <summary>
        /// Marks records that came from the Excel import; Registro1601Servico sets it to true for
        /// every row it creates.
        /// </summary>
        public Boolean ImportacaoReg
        {
            get { return this._ImportacaoReg.GetBool(); }
            set { this._ImportacaoReg.Value = value; }
        }
        #endregion
        /// <summary>
        /// Returns column-name-to-label pairs for the seven user-facing columns. Id and
        /// ImportacaoReg are left out, so an exported sheet carries neither the key nor the import
        /// flag.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.EntidadeId, FieldsDescription.EntidadeId },
                { FieldsName.DataOperacao, FieldsDescription.DataOperacao },
                { FieldsName.CodigoParticipantePagador, FieldsDescription.CodigoParticipantePagador },
                { FieldsName.CodigoParticipanteIntermediador, FieldsDescription.CodigoParticipanteIntermediador },
                { FieldsName.ValorTotalBrutoVendas, FieldsDescription.ValorTotalBrutoVendas },
                { FieldsName.ValorTotalBrutoPrestacaoServico, FieldsDescription.ValorTotalBrutoPrestacaoServico },
                { FieldsName.ValorTotalDeduzido, FieldsDescription.ValorTotalDeduzido }
            };
        }
    }
}
