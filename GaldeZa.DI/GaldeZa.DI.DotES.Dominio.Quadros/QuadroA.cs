/*
 * Persists one "QuadroA" row of decimal amounts arranged as a goods movement: an opening stock,
 * entries split by origin with their total, and exits split by destination with a closing stock
 * and their total. The last column is a result with goods. Every amount, totals included, is a
 * stored column that callers set; this class computes nothing and checks no relation between the
 * columns. A DeclaracaoDotES points at a row through its QuadroAId, and removing that declaration
 * removes this row.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.DotES.Dominio.Quadros
{
    public class QuadroA : TableAdapter
    {
        #region Definitions
        public struct Definition
        {
            public static readonly String TableName = "QuadroA";
        }
        #endregion

        #region Inicialização Colunas Tabela
        /// <summary>
        /// Id is built with the same longer overload as the Id fields of DeclaracaoDotES and
        /// QuadroBCD. DeclaracaoDotES looks this row up by this key.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(QuadroA.FieldsName.Id, QuadroA.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EstoqueInicial is followed by five entry columns: from inside the state, from own rural
        /// production, from individuals or non-taxpayers inside the state, from other states, and
        /// from abroad.
        /// </summary>
        private TableAdapterField _EstoqueInicial = new TableAdapterField(QuadroA.FieldsName.EstoqueInicial, QuadroA.FieldsDescription.EstoqueInicial, DbType.Decimal);
        private TableAdapterField _ComprasTransferenciasDevolucoesDoEstado = new TableAdapterField(QuadroA.FieldsName.ComprasTransferenciasDevolucoesDoEstado, QuadroA.FieldsDescription.ComprasTransferenciasDevolucoesDoEstado, DbType.Decimal);
        private TableAdapterField _EntradaProducaoRuralPropria = new TableAdapterField(QuadroA.FieldsName.EntradaProducaoRuralPropria, QuadroA.FieldsDescription.EntradaProducaoRuralPropria, DbType.Decimal);
        private TableAdapterField _ComprasPFouNaoContribuinteIcmsEstado = new TableAdapterField(QuadroA.FieldsName.ComprasPFouNaoContribuinteIcmsEstado, QuadroA.FieldsDescription.ComprasPFouNaoContribuinteIcmsEstado, DbType.Decimal);
        private TableAdapterField _ComprasTransferenciasDevolucoesOutrosEstados = new TableAdapterField(QuadroA.FieldsName.ComprasTransferenciasDevolucoesOutrosEstados, QuadroA.FieldsDescription.ComprasTransferenciasDevolucoesOutrosEstados, DbType.Decimal);
        private TableAdapterField _ComprasTransferenciasDevolucoesExterior = new TableAdapterField(QuadroA.FieldsName.ComprasTransferenciasDevolucoesExterior, QuadroA.FieldsDescription.ComprasTransferenciasDevolucoesExterior, DbType.Decimal);
        /// <summary>
        /// TotalEntradas is stored, not derived. Changing any of the entry columns above leaves it
        /// unchanged, so a caller that changes an entry must also set the total again to keep the
        /// two consistent.
        /// </summary>
        private TableAdapterField _TotalEntradas = new TableAdapterField(QuadroA.FieldsName.TotalEntradas, QuadroA.FieldsDescription.TotalEntradas, DbType.Decimal);
        /// <summary>
        /// There are three exit columns: internal, to other states and abroad.
        /// </summary>
        private TableAdapterField _VendasTransferenciasDevolucoesInternas = new TableAdapterField(QuadroA.FieldsName.VendasTransferenciasDevolucoesInternas, QuadroA.FieldsDescription.VendasTransferenciasDevolucoesInternas, DbType.Decimal);
        private TableAdapterField _VendasTransferenciasDevolucoesOutrosEstados = new TableAdapterField(QuadroA.FieldsName.VendasTransferenciasDevolucoesOutrosEstados, QuadroA.FieldsDescription.VendasTransferenciasDevolucoesOutrosEstados, DbType.Decimal);
        private TableAdapterField _VendasExterior = new TableAdapterField(QuadroA.FieldsName.VendasExterior, QuadroA.FieldsDescription.VendasExterior, DbType.Decimal);
        /// <summary>
        /// EstoqueFinal is declared between the exit columns and TotalSaidas, and that order only
        /// matters to code that walks the fields in declaration order.
        /// </summary>
        private TableAdapterField _EstoqueFinal = new TableAdapterField(QuadroA.FieldsName.EstoqueFinal, QuadroA.FieldsDescription.EstoqueFinal, DbType.Decimal);
        /// <summary>
        /// TotalSaidas, like TotalEntradas, is a plain stored value. Setting VendasExterior, for
        /// example, does not change it.
        /// </summary>
        private TableAdapterField _TotalSaidas = new TableAdapterField(QuadroA.FieldsName.TotalSaidas, QuadroA.FieldsDescription.TotalSaidas, DbType.Decimal);
        /// <summary>
        /// ResultadoComMercadorias is also only stored. No formula for it appears in this class, so
        /// whatever value the caller assigns is the value saved.
        /// </summary>
        private TableAdapterField _ResultadoComMercadorias = new TableAdapterField(QuadroA.FieldsName.ResultadoComMercadorias, QuadroA.FieldsDescription.ResultadoComMercadorias, DbType.Decimal);
        #endregion

        #region Construtor
        /// <summary>
        /// Unlike DeclaracaoDotES, no handlers are subscribed here, so a QuadroA row is saved
        /// without any validation of its amounts. Removing it directly does not touch the
        /// declaration that points to it.
        /// </summary>
        public QuadroA()
            : base(QuadroA.Definition.TableName, false)
        {
        }
        #endregion

        #region Colunas Tabela público
        /// <summary>
        /// Every amount property reads through GetDecimal and writes the boxed decimal into the
        /// field's Value. Only Id goes through GetInt32.
        /// </summary>
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public decimal EstoqueInicial { get { return _EstoqueInicial.GetDecimal(); } set { _EstoqueInicial.Value = value; } }
        public decimal ComprasTransferenciasDevolucoesDoEstado { get { return _ComprasTransferenciasDevolucoesDoEstado.GetDecimal(); } set { _ComprasTransferenciasDevolucoesDoEstado.Value = value; } }
        public decimal EntradaProducaoRuralPropria { get { return _EntradaProducaoRuralPropria.GetDecimal(); } set { _EntradaProducaoRuralPropria.Value = value; } }
        public decimal ComprasPFouNaoContribuinteIcmsEstado { get { return _ComprasPFouNaoContribuinteIcmsEstado.GetDecimal(); } set { _ComprasPFouNaoContribuinteIcmsEstado.Value = value; } }
        public decimal ComprasTransferenciasDevolucoesOutrosEstados { get { return _ComprasTransferenciasDevolucoesOutrosEstados.GetDecimal(); } set { _ComprasTransferenciasDevolucoesOutrosEstados.Value = value; } }
        public decimal ComprasTransferenciasDevolucoesExterior { get { return _ComprasTransferenciasDevolucoesExterior.GetDecimal(); } set { _ComprasTransferenciasDevolucoesExterior.Value = value; } }
        public decimal TotalEntradas { get { return _TotalEntradas.GetDecimal(); } set { _TotalEntradas.Value = value; } }
        public decimal VendasTransferenciasDevolucoesInternas { get { return _VendasTransferenciasDevolucoesInternas.GetDecimal(); } set { _VendasTransferenciasDevolucoesInternas.Value = value; } }
        public decimal VendasTransferenciasDevolucoesOutrosEstados { get { return _VendasTransferenciasDevolucoesOutrosEstados.GetDecimal(); } set { _VendasTransferenciasDevolucoesOutrosEstados.Value = value; } }
        public decimal VendasExterior { get { return _VendasExterior.GetDecimal(); } set { _VendasExterior.Value = value; } }
        public decimal EstoqueFinal { get { return _EstoqueFinal.GetDecimal(); } set { _EstoqueFinal.Value = value; } }
        public decimal TotalSaidas { get { return _TotalSaidas.GetDecimal(); } set { _TotalSaidas.Value = value; } }
        public decimal ResultadoComMercadorias { get { return _ResultadoComMercadorias.GetDecimal(); } set { _ResultadoComMercadorias.Value = value; } }
        #endregion

        #region FieldsName e FieldsDescription
        /// <summary>
        /// These strings are the names given to each TableAdapterField, one for each of the
        /// fourteen fields above. Renaming a property does not rename its column unless the
        /// matching string here changes too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EstoqueInicial = "EstoqueInicial";
            public static readonly string ComprasTransferenciasDevolucoesDoEstado = "ComprasTransferenciasDevolucoesDoEstado";
            public static readonly string EntradaProducaoRuralPropria = "EntradaProducaoRuralPropria";
            public static readonly string ComprasPFouNaoContribuinteIcmsEstado = "ComprasPFouNaoContribuinteIcmsEstado";
            public static readonly string ComprasTransferenciasDevolucoesOutrosEstados = "ComprasTransferenciasDevolucoesOutrosEstados";
            public static readonly string ComprasTransferenciasDevolucoesExterior = "ComprasTransferenciasDevolucoesExterior";
            public static readonly string TotalEntradas = "TotalEntradas";
            public static readonly string VendasTransferenciasDevolucoesInternas = "VendasTransferenciasDevolucoesInternas";
            public static readonly string VendasTransferenciasDevolucoesOutrosEstados = "VendasTransferenciasDevolucoesOutrosEstados";
            public static readonly string VendasExterior = "VendasExterior";
            public static readonly string EstoqueFinal = "EstoqueFinal";
            public static readonly string TotalSaidas = "TotalSaidas";
            public static readonly string ResultadoComMercadorias = "ResultadoComMercadorias";

        }

        /// <summary>
        /// The labels here are the same strings as in FieldsName, so anything that shows
        /// descriptions will show the raw column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EstoqueInicial = "EstoqueInicial";
            public static readonly string ComprasTransferenciasDevolucoesDoEstado = "ComprasTransferenciasDevolucoesDoEstado";
            public static readonly string EntradaProducaoRuralPropria = "EntradaProducaoRuralPropria";
            public static readonly string ComprasPFouNaoContribuinteIcmsEstado = "ComprasPFouNaoContribuinteIcmsEstado";
            public static readonly string ComprasTransferenciasDevolucoesOutrosEstados = "ComprasTransferenciasDevolucoesOutrosEstados";
            public static readonly string ComprasTransferenciasDevolucoesExterior = "ComprasTransferenciasDevolucoesExterior";
            public static readonly string TotalEntradas = "TotalEntradas";
            public static readonly string VendasTransferenciasDevolucoesInternas = "VendasTransferenciasDevolucoesInternas";
            public static readonly string VendasTransferenciasDevolucoesOutrosEstados = "VendasTransferenciasDevolucoesOutrosEstados";
            public static readonly string VendasExterior = "VendasExterior";
            public static readonly string EstoqueFinal = "EstoqueFinal";
            public static readonly string TotalSaidas = "TotalSaidas";
            public static readonly string ResultadoComMercadorias = "ResultadoComMercadorias";

        }
        #endregion
    }
}
