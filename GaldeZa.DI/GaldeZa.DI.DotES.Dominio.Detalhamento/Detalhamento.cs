/*
 * Persists one detail line in the "Detalhamento" table: a municipality code, a detail code, a
 * model text and three decimal amounts. Each public property goes through a private
 * TableAdapterField, except NomeMunicipio, which is a plain property. DeclaracaoDotES keeps these
 * objects in its Detalhamentos list.
 */
using System;
using System.Data;
using System.Text;

using Obberel.DI;

namespace GaldeZa.DI.DotES.Dominio.Detalhamento
{
    public class Detalhamento : TableAdapter
    {
        #region Definitions
        public struct Definition
        {
            public static readonly String TableName = "Detalhamento";
        }
        #endregion

        #region Inicialização Colunas Tabela
        /// <summary>
        /// Unlike DeclaracaoDotES, QuadroA and QuadroBCD, this class declares no Id field, and none
        /// of its fields uses the longer Id-style overload.
        /// </summary>
        private TableAdapterField _CodMunicipio = new TableAdapterField(Detalhamento.FieldsName.CodMunicipio, Detalhamento.FieldsDescription.CodMunicipio, DbType.Int32);
        private TableAdapterField _CodDetalhamento = new TableAdapterField(Detalhamento.FieldsName.CodDetalhamento, Detalhamento.FieldsDescription.CodDetalhamento, DbType.Int32);
        /// <summary>
        /// Modelo is built with the overload that takes a number (10) in place of a DbType.
        /// QuadroBCD.InformacoesComplementares uses the same form, with 200.
        /// </summary>
        private TableAdapterField _Modelo = new TableAdapterField(Detalhamento.FieldsName.Modelo, Detalhamento.FieldsDescription.Modelo, 10);
        private TableAdapterField _Valor = new TableAdapterField(Detalhamento.FieldsName.Valor, Detalhamento.FieldsDescription.Valor, DbType.Decimal);
        private TableAdapterField _ValorGeracao = new TableAdapterField(Detalhamento.FieldsName.ValorGeracao, Detalhamento.FieldsDescription.ValorGeracao, DbType.Decimal);
        private TableAdapterField _ValorDistribuicao = new TableAdapterField(Detalhamento.FieldsName.ValorDistribuicao, Detalhamento.FieldsDescription.ValorDistribuicao, DbType.Decimal);
        #endregion

        #region Construtor
        /// <summary>
        /// No save or remove handlers are subscribed here, so detail rows get no validation and
        /// remove nothing else when they are deleted.
        /// </summary>
        public Detalhamento()
            : base(Detalhamento.Definition.TableName, false)
        {
        }
        #endregion

        #region Colunas Tabela público
        public int CodMunicipio { get { return _CodMunicipio.GetInt32(); } set { _CodMunicipio.Value = value; } }
        public int CodDetalhamento { get { return _CodDetalhamento.GetInt32(); } set { _CodDetalhamento.Value = value; } }
        public string Modelo { get { return _Modelo.GetString(); } set { _Modelo.Value = value; } }
        public decimal Valor { get { return _Valor.GetDecimal(); } set { _Valor.Value = value; } }
        public decimal ValorGeracao { get { return _ValorGeracao.GetDecimal(); } set { _ValorGeracao.Value = value; } }
        public decimal ValorDistribuicao { get { return _ValorDistribuicao.GetDecimal(); } set { _ValorDistribuicao.Value = value; } }
        /// <summary>
        /// NomeMunicipio has no TableAdapterField behind it. Nothing in this class sets it from
        /// CodMunicipio, so it stays null until a caller assigns it.
        /// </summary>
        public string NomeMunicipio { get; set; }
        #endregion

        #region FieldsName e FieldsDescription
        /// <summary>
        /// These strings are the names given to each TableAdapterField. In FieldsDescription,
        /// ValorGeracao and ValorDistribuicao get accented, spaced labels, and the other four
        /// labels repeat the names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CodMunicipio = "CodMunicipio";
            public static readonly string CodDetalhamento = "CodDetalhamento";
            public static readonly string Modelo = "Modelo";
            public static readonly string Valor = "Valor";
            public static readonly string ValorGeracao = "ValorGeracao";
            public static readonly string ValorDistribuicao = "ValorDistribuicao";

        }

        public struct FieldsDescription
        {
            public static readonly string CodMunicipio = "CodMunicipio";
            public static readonly string CodDetalhamento = "CodDetalhamento";
            public static readonly string Modelo = "Modelo";
            public static readonly string Valor = "Valor";
            public static readonly string ValorGeracao = "Valor Geração";
            public static readonly string ValorDistribuicao = "Valor Distribuição";
        }
        #endregion
    }
}
