/*
 * Maps one row of the DIMPRegistro1500 table onto typed properties through the TableAdapter base.
 * Each column has a name in FieldsName, a display label in FieldsDescription and a
 * TableAdapterField that holds its value. The public properties read through that field's typed
 * getter and write straight to its Value. ObterColunasExcel pairs column names with labels for the
 * spreadsheet columns, leaving out Id and DIMPEscrituracaoId.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro1500 : TableAdapter
    {
        /// <summary>
        /// Holds the table name so it can be read as Definition.TableName without an instance and
        /// passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1500";
        }

        /// <summary>
        /// Column names as stored in the table. The same strings are the keys in ObterColunasExcel,
        /// so renaming one changes both the column mapping and the spreadsheet key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CodigoInstituicaoParceira = "CodigoInstituicaoParceira";
            public static readonly string CodigoCliente = "CodigoCliente";
            public static readonly string IndicadorTransacaoPagamento = "IndicadorTransacaoPagamento";
            public static readonly string IndicadorInformacaoExteporanea = "IndicadorInformacaoExteporanea";
            public static readonly string Periodo = "Periodo";
            public static readonly string Valor = "Valor";
            public static readonly string QuantidadeOperacoes = "QuantidadeOperacoes";
            public static readonly string CodigoCaptura = "CodigoCaptura";
            public static readonly string NaturezaOperacao = "NaturezaOperacao";
            public static readonly string NaturezaJuridicaOrigem = "NaturezaJuridicaOrigem";
            public static readonly string IndicadorTipoPix = "IndicadorTipoPix";

        }

        /// <summary>
        /// Human-readable Portuguese labels, one per entry in FieldsName; ObterColunasExcel uses
        /// them as the values shown for each column.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CodigoInstituicaoParceira = "Código Instituição Parceira";
            public static readonly string CodigoCliente = "Código Cliente";
            public static readonly string IndicadorTransacaoPagamento = "Indicador Transação Pagamento";
            public static readonly string IndicadorInformacaoExteporanea = "Indicador Informação Exteporanea";
            public static readonly string Periodo = "Período";
            public static readonly string Valor = "Valor";
            public static readonly string QuantidadeOperacoes = "Quantidade Operações";
            public static readonly string CodigoCaptura = "Código Captura";
            public static readonly string NaturezaOperacao = "Natureza Operação";
            public static readonly string NaturezaJuridicaOrigem = "Natureza Jurídica Origem";
            public static readonly string IndicadorTipoPix = "Indicador Tipo Pix";
        }

        /// <summary>
        /// Id is the only field given the trailing 11, 0, true, true arguments after DbType.Int32.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// The text columns CodigoInstituicaoParceira, CodigoCliente and CodigoCaptura use the
        /// overload that takes a number instead of a DbType, each with 200.
        /// </summary>
        private readonly TableAdapterField _CodigoInstituicaoParceira = new TableAdapterField(FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira, 200);
        private readonly TableAdapterField _CodigoCliente = new TableAdapterField(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente, 200);
        private readonly TableAdapterField _IndicadorTransacaoPagamento = new TableAdapterField(FieldsName.IndicadorTransacaoPagamento, FieldsDescription.IndicadorTransacaoPagamento, DbType.Boolean);
        private readonly TableAdapterField _IndicadorInformacaoExteporanea = new TableAdapterField(FieldsName.IndicadorInformacaoExteporanea, FieldsDescription.IndicadorInformacaoExteporanea, DbType.Boolean);
        /// <summary>
        /// Periodo is declared as DbType.DateTime here, while DIMPRegistro1600 declares its Periodo
        /// as DbType.Date.
        /// </summary>
        private readonly TableAdapterField _Periodo = new TableAdapterField(FieldsName.Periodo, FieldsDescription.Periodo, DbType.DateTime);
        /// <summary>
        /// Valor is the one Decimal column and is built with the extra arguments 18 and 2.
        /// </summary>
        private readonly TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _QuantidadeOperacoes = new TableAdapterField(FieldsName.QuantidadeOperacoes, FieldsDescription.QuantidadeOperacoes, DbType.Int32);
        private readonly TableAdapterField _CodigoCaptura = new TableAdapterField(FieldsName.CodigoCaptura, FieldsDescription.CodigoCaptura, 200);
        private readonly TableAdapterField _NaturezaOperacao = new TableAdapterField(FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao, DbType.Int32);
        private readonly TableAdapterField _NaturezaJuridicaOrigem = new TableAdapterField(FieldsName.NaturezaJuridicaOrigem, FieldsDescription.NaturezaJuridicaOrigem, DbType.Int32);
        private readonly TableAdapterField _IndicadorTipoPix = new TableAdapterField(FieldsName.IndicadorTipoPix, FieldsDescription.IndicadorTipoPix, DbType.Int32);

        /// <summary>
        /// Passes the table name and false to the TableAdapter base. No other setup is needed here
        /// because every field is created by its own initializer.
        /// </summary>
        public DIMPRegistro1500() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Each property below reads through the typed getter of its field and writes by assigning
        /// Value, so the field object, not the property, holds the data.
        /// </summary>
        public Int32 Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }

        public Int32 DIMPEscrituracaoId
        {
            get { return this._DIMPEscrituracaoId.GetInt32(); }
            set { this._DIMPEscrituracaoId.Value = value; }
        }
        /// <summary>
        /// String properties return GetString and assign the value as given; nothing here checks
        /// the length against the 200 passed to the field.
        /// </summary>
        public String CodigoInstituicaoParceira
        {
            get { return this._CodigoInstituicaoParceira.GetString(); }
            set { this._CodigoInstituicaoParceira.Value = value; }
        }
        public String CodigoCliente
        {
            get { return this._CodigoCliente.GetString(); }
            set { this._CodigoCliente.Value = value; }
        }
        /// <summary>
        /// IndicadorTransacaoPagamento and IndicadorInformacaoExteporanea are the two Boolean
        /// columns, declared with DbType.Boolean and read with GetBool.
        /// </summary>
        public Boolean IndicadorTransacaoPagamento
        {
            get { return this._IndicadorTransacaoPagamento.GetBool(); }
            set { this._IndicadorTransacaoPagamento.Value = value; }
        }
        public Boolean IndicadorInformacaoExteporanea
        {
            get { return this._IndicadorInformacaoExteporanea.GetBool(); }
            set { this._IndicadorInformacaoExteporanea.Value = value; }
        }
        /// <summary>
        /// Typed as DateTime both in C# and in the DbType of its field declaration.
        /// </summary>
        public DateTime Periodo
        {
            get { return this._Periodo.GetDateTime(); }
            set { this._Periodo.Value = value; }
        }
        public Decimal Valor
        {
            get { return this._Valor.GetDecimal(); }
            set { this._Valor.Value = value; }
        }
        /// <summary>
        /// QuantidadeOperacoes, NaturezaOperacao and NaturezaJuridicaOrigem are Int32 columns read
        /// through GetInt32.
        /// </summary>
        public Int32 QuantidadeOperacoes
        {
            get { return this._QuantidadeOperacoes.GetInt32(); }
            set { this._QuantidadeOperacoes.Value = value; }
        }
        public String CodigoCaptura
        {
            get { return this._CodigoCaptura.GetString(); }
            set { this._CodigoCaptura.Value = value; }
        }
        public Int32 NaturezaOperacao
        {
            get { return this._NaturezaOperacao.GetInt32(); }
            set { this._NaturezaOperacao.Value = value; }
        }
        public Int32 NaturezaJuridicaOrigem
        {
            get { return this._NaturezaJuridicaOrigem.GetInt32(); }
            set { this._NaturezaJuridicaOrigem.Value = value; }
        }

        /// <summary>
        /// IndicadorTipoPix is held as an Int32 code, not as a Boolean like the two other
        /// indicators.
        /// </summary>
        public Int32 IndicadorTipoPix
        {
            get { return this._IndicadorTipoPix.GetInt32(); }
            set { this._IndicadorTipoPix.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every call, keyed by column name with the label as value. It
        /// covers eleven columns, all except Id and DIMPEscrituracaoId. The collection initializer
        /// calls Add, so a repeated key would throw ArgumentException at run time. Because the
        /// dictionary is new each time, a caller may change it without affecting later calls.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira},
                { FieldsName.CodigoCliente, FieldsDescription.CodigoCliente},
                { FieldsName.IndicadorTransacaoPagamento, FieldsDescription.IndicadorTransacaoPagamento},
                { FieldsName.IndicadorInformacaoExteporanea, FieldsDescription.IndicadorInformacaoExteporanea},
                { FieldsName.Periodo, FieldsDescription.Periodo},
                { FieldsName.Valor, FieldsDescription.Valor},
                { FieldsName.QuantidadeOperacoes, FieldsDescription.QuantidadeOperacoes},
                { FieldsName.CodigoCaptura, FieldsDescription.CodigoCaptura},
                { FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao},
                { FieldsName.NaturezaJuridicaOrigem, FieldsDescription.NaturezaJuridicaOrigem},
                { FieldsName.IndicadorTipoPix, FieldsDescription.IndicadorTipoPix},

            };
        }

    }
}
