/*
 * Maps one row of the DIMPRegistro1115 table, the level beneath DIMPRegistro1110 and the last
 * level that loads further rows. Each column is a TableAdapterField read and written through a
 * typed property. The DIMPRegistro1110Id column ties the row to its parent, and the row's own Id
 * is the key its DIMPRegistro1120 rows use. PreencherLinhas fetches those rows but calls nothing
 * on them, so the recursion begun in DIMPRegistro1100 ends here. ObterColunasExcel lists every
 * declared column, parent key included, under its column name.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio;

namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Complemento do Detalhamento - Operação EFD
    /// </summary>
    public class DIMPRegistro1115 : TableAdapter
    {
        #region Definições

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1115";
        }

        /// <summary>
        /// Column names as stored in the table; DIMPRegistro1110Id is the name
        /// DIMPRegistro1110.PreencherLinhas passes to GetAll.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro1110Id = "DIMPRegistro1110Id";
            public static readonly string NSU = "NSU";
            public static readonly string CodigoAutorizacao = "CodigoAutorizacao";
            public static readonly string IdTransacao = "IdTransacao";
            public static readonly string IndicadorOperacaoSplitada = "IndicadorOperacaoSplitada";
            /// <summary>
            /// The member is named Bandeira but its string is BandeiraDoCartao, matching the
            /// property name, so the stored column and the Excel key are BandeiraDoCartao while the
            /// label stays Bandeira.
            /// </summary>
            public static readonly string Bandeira = "BandeiraDoCartao";
            public static readonly string Hora = "Hora";
            public static readonly string Valor = "Valor";
            public static readonly string NaturezaOperacao = "NaturezaOperacao";
            public static readonly string GEO = "GEO";
            public static readonly string IndicadorJuridicaOperacao = "IndicadorJuridicaOperacao";
            public static readonly string IndicadorTipoPIX = "IndicadorTipoPIX";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro1110Id = "Código Registro 1110";
            public static readonly string NSU = "NSU";
            public static readonly string CodigoAutorizacao = "Código Autorização";
            public static readonly string IdTransacao = "Id Transação";
            public static readonly string IndicadorOperacaoSplitada = "Indicador Operação Splitada";
            public static readonly string Bandeira = "Bandeira";
            public static readonly string Hora = "Hora";
            public static readonly string Valor = "Valor";
            public static readonly string NaturezaOperacao = "Natureza Operação";
            public static readonly string GEO = "GEO";
            public static readonly string IndicadorJuridicaOperacao = "Indicador Jurídica Operação";
            public static readonly string IndicadorTipoPIX = "Indicador Tipo PIX";
        }

        #endregion Definições

        #region Campos

        /// <summary>
        /// Same Id setup as the other record classes; this value is the key DIMPRegistro1120 rows
        /// match through their DIMPRegistro1115Id column.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32 column matched against DIMPRegistro1110.Id; a wrong value moves this row under
        /// another parent or out of every tree.
        /// </summary>
        private readonly TableAdapterField _DIMPRegistro1110Id = new TableAdapterField(FieldsName.DIMPRegistro1110Id, FieldsDescription.DIMPRegistro1110Id, DbType.Int32);
        /// <summary>
        /// The three identifier texts NSU, CodigoAutorizacao and IdTransacao share the numeric
        /// overload with 300.
        /// </summary>
        private readonly TableAdapterField _NSU = new TableAdapterField(FieldsName.NSU, FieldsDescription.NSU, 300);
        private readonly TableAdapterField _CodigoAutorizacao = new TableAdapterField(FieldsName.CodigoAutorizacao, FieldsDescription.CodigoAutorizacao, 300);
        private readonly TableAdapterField _IdTransacao = new TableAdapterField(FieldsName.IdTransacao, FieldsDescription.IdTransacao, 300);
        private readonly TableAdapterField _IndicadorOperacaoSplitada = new TableAdapterField(FieldsName.IndicadorOperacaoSplitada, FieldsDescription.IndicadorOperacaoSplitada, DbType.Boolean);
        /// <summary>
        /// Declared with 2, the smallest number passed to any string field in these classes.
        /// </summary>
        private readonly TableAdapterField _Bandeira = new TableAdapterField(FieldsName.Bandeira, FieldsDescription.Bandeira, 2);
        /// <summary>
        /// Hora is kept as a string with 10, not as a DateTime, so no time parsing or range check
        /// happens in this class.
        /// </summary>
        private readonly TableAdapterField _Hora = new TableAdapterField(FieldsName.Hora, FieldsDescription.Hora, 10);
        private readonly TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 18, 2);
        /// <summary>
        /// NaturezaOperacao, IndicadorJuridicaOperacao and IndicadorTipoPIX are plain Int32
        /// columns; this class defines no list of allowed values for them.
        /// </summary>
        private readonly TableAdapterField _NaturezaOperacao = new TableAdapterField(FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao, DbType.Int32);
        private readonly TableAdapterField _GEO = new TableAdapterField(FieldsName.GEO, FieldsDescription.GEO, 300);
        private readonly TableAdapterField _IndicadorJuridicaOperacao = new TableAdapterField(FieldsName.IndicadorJuridicaOperacao, FieldsDescription.IndicadorJuridicaOperacao, DbType.Int32);
        private readonly TableAdapterField _IndicadorTipoPIX = new TableAdapterField(FieldsName.IndicadorTipoPIX, FieldsDescription.IndicadorTipoPIX, DbType.Int32);

        #endregion Campos

        /// <summary>
        /// Empty until PreencherLinhas runs, and then replaced rather than extended.
        /// </summary>
        public List<DIMPRegistro1120> DIMPRegistros1120 { get; set; } = new List<DIMPRegistro1120>();

        #region Construtores
        /// <summary>
        /// As in the other classes, the field initializers run before the table name and false
        /// reach TableAdapter.
        /// </summary>
        public DIMPRegistro1115() : base(Definition.TableName, false)
        {
        }
        #endregion

        #region Propriedades

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DIMPRegistro1110Id
        {
            get { return _DIMPRegistro1110Id.GetInt32(); }
            set { _DIMPRegistro1110Id.Value = value; }
        }

        public string NSU
        {
            get { return _NSU.GetString(); }
            set { _NSU.Value = value; }
        }

        public string CodigoAutorizacao
        {
            get { return _CodigoAutorizacao.GetString(); }
            set { _CodigoAutorizacao.Value = value; }
        }

        public string IdTransacao
        {
            get { return _IdTransacao.GetString(); }
            set { _IdTransacao.Value = value; }
        }

        public bool IndicadorOperacaoSplitada
        {
            get { return _IndicadorOperacaoSplitada.GetBool(); }
            set { _IndicadorOperacaoSplitada.Value = value; }
        }

        /// <summary>
        /// The property name differs from its backing field _Bandeira; both the property and the
        /// FieldsName.Bandeira string use BandeiraDoCartao.
        /// </summary>
        public string BandeiraDoCartao
        {
            get { return _Bandeira.GetString(); }
            set { _Bandeira.Value = value; }
        }

        /// <summary>
        /// Returns whatever text was stored; callers that need a time must parse it themselves.
        /// </summary>
        public string Hora
        {
            get { return _Hora.GetString(); }
            set { _Hora.Value = value; }
        }

        public decimal Valor
        {
            get { return _Valor.GetDecimal(); }
            set { _Valor.Value = value; }
        }

        public int NaturezaOperacao
        {
            get { return _NaturezaOperacao.GetInt32(); }
            set { _NaturezaOperacao.Value = value; }
        }

        public string GEO
        {
            get { return _GEO.GetString(); }
            set { _GEO.Value = value; }
        }

        public int IndicadorJuridicaOperacao
        {
            get { return _IndicadorJuridicaOperacao.GetInt32(); }
            set { _IndicadorJuridicaOperacao.Value = value; }
        }

        public int IndicadorTipoPIX
        {
            get { return _IndicadorTipoPIX.GetInt32(); }
            set { _IndicadorTipoPIX.Value = value; }
        }

        #endregion Propriedades

        /// <summary>
        /// Id must already be set, since GetAll compares it with DIMPRegistro1120's
        /// DIMPRegistro1115Id column.
        /// </summary>
        public void PreencherLinhas()
        {
            // No PreencherLinhas call follows on the loaded rows, so a full load from one
            // DIMPRegistro1100 stops at this level.
            DIMPRegistros1120 = DBGaldeZa.GetAll<DIMPRegistro1120>(Id, DIMPRegistro1120.FieldsName.DIMPRegistro1115Id).ToList();
        }

        /// <summary>
        /// Retorna um Dictionary contendo o cabeçalho das colunas padrões que devem existir no Arquivo Excel
        /// com a informação de Nome e Descrição que serão retornadas no Método ObterValoresDaLinha na Importação de Excel
        /// Esses dados serão utilizados na classe ImportarExcel e serão inseridos diretamente na classe
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            // Built fresh on each call; Add throws on a duplicate key, so all thirteen FieldsName
            // values must stay distinct.
            var colunas = new Dictionary<string, string>();
            colunas.Add(FieldsName.Id, FieldsDescription.Id);
            // The parent key is included here, as in DIMPRegistro1110, so the Excel set covers all
            // thirteen declared columns.
            colunas.Add(FieldsName.DIMPRegistro1110Id, FieldsDescription.DIMPRegistro1110Id);
            colunas.Add(FieldsName.NSU, FieldsDescription.NSU);
            colunas.Add(FieldsName.CodigoAutorizacao, FieldsDescription.CodigoAutorizacao);
            colunas.Add(FieldsName.IdTransacao, FieldsDescription.IdTransacao);
            colunas.Add(FieldsName.IndicadorOperacaoSplitada, FieldsDescription.IndicadorOperacaoSplitada);
            // The key added here is BandeiraDoCartao, since that is the value of
            // FieldsName.Bandeira.
            colunas.Add(FieldsName.Bandeira, FieldsDescription.Bandeira);
            colunas.Add(FieldsName.Hora, FieldsDescription.Hora);
            colunas.Add(FieldsName.Valor, FieldsDescription.Valor);
            colunas.Add(FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao);
            colunas.Add(FieldsName.GEO, FieldsDescription.GEO);
            colunas.Add(FieldsName.IndicadorJuridicaOperacao, FieldsDescription.IndicadorJuridicaOperacao);
            colunas.Add(FieldsName.IndicadorTipoPIX, FieldsDescription.IndicadorTipoPIX);
            return colunas;
        }
    }
}
