/*
 * Maps one row of the DIMPRegistro1100 table onto a TableAdapter and exposes each column as a
 * typed property backed by a TableAdapterField. It also holds the DIMPRegistro1110 rows whose
 * DIMPRegistro1100Id column points back to it. The FieldsName strings do two jobs: they are the
 * column keys handed to the database layer, and they are the Excel keys in ObterColunasExcel,
 * where they are paired with the FieldsDescription labels. PreencherLinhas needs Id to be set
 * first, and one call on this record fills the whole tree down to DIMPRegistro1120.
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
    /// Informações Consolidadas da Apuração das Operações de Meios de Pagamento
    /// </summary>
    public class DIMPRegistro1100 : TableAdapter
    {
        #region Definições

        /// <summary>
        /// Holds the table name passed to the base TableAdapter constructor, as a static field so
        /// it can be read without an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1100";
        }

        /// <summary>
        /// Column names as stored in the table; the same strings serve as keys in the Excel column
        /// dictionary.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CodigoInstituicaoParceira = "CodigoInstituicaoParceira";
            public static readonly string CodigoCliente = "CodigoCliente";
            public static readonly string IndicadorTrasacaoExterior = "IndicadorTrasacaoExterior";
            public static readonly string IndicadorInformacaoExtemporanea = "IndicadorInformacaoExtemporanea";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Valor = "Valor";
            public static readonly string Quantidade = "Quantidade";
        }

        /// <summary>
        /// Display labels that ObterColunasExcel pairs with each FieldsName entry; they are text
        /// only and play no part in finding columns.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CodigoInstituicaoParceira = "Código Instituição Parceira";
            public static readonly string CodigoCliente = "Código Cliente";
            public static readonly string IndicadorTrasacaoExterior = "Indicador Transação Exterior";
            public static readonly string IndicadorInformacaoExtemporanea = "Indicador Informação Extemporanea";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Valor = "Valor";
            public static readonly string Quantidade = "Quantidade";
        }

        #endregion Definições

        #region Campos

        /// <summary>
        /// Only the Id field passes the extra arguments 11, 0, true, true; every other field in
        /// this class uses a shorter overload.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32 column that properties read and write like the others, but ObterColunasExcel does
        /// not list it.
        /// </summary>
        private readonly TableAdapterField _DIMPEscrituracaoId = new TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        /// <summary>
        /// String-backed columns use the overload that takes a number (200 here) in place of a
        /// DbType.
        /// </summary>
        private readonly TableAdapterField _CodigoInstituicaoParceira = new TableAdapterField(FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira, 200);
        private readonly TableAdapterField _CodigoCliente = new TableAdapterField(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente, 200);
        private readonly TableAdapterField _IndicadorTrasacaoExterior = new TableAdapterField(FieldsName.IndicadorTrasacaoExterior, FieldsDescription.IndicadorTrasacaoExterior, DbType.Boolean);
        private readonly TableAdapterField _IndicadorInformacaoExtemporanea = new TableAdapterField(FieldsName.IndicadorInformacaoExtemporanea, FieldsDescription.IndicadorInformacaoExtemporanea, DbType.Boolean);
        private readonly TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// Decimal amounts pass the pair 18 and 2, the same pair used by the Valor fields of
        /// DIMPRegistro1110 and DIMPRegistro1115.
        /// </summary>
        private readonly TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Int32);

        #endregion Campos

        /// <summary>
        /// Starts as an empty list, so code can iterate it before PreencherLinhas runs;
        /// PreencherLinhas replaces the list rather than adding to it, so repeated calls do not
        /// duplicate rows.
        /// </summary>
        public List<DIMPRegistro1110> DIMPRegistros1110 { get; set; } = new List<DIMPRegistro1110>();

        #region Construtores
        /// <summary>
        /// C# runs the field initializers above before this base call, so every TableAdapterField
        /// already exists when TableAdapter receives the table name and false.
        /// </summary>
        public DIMPRegistro1100() : base(Definition.TableName, false)
        {
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Each property reads through the field's typed getter (GetInt32 here) and stores the
        /// assigned value in the field's Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DIMPEscrituracaoId
        {
            get { return _DIMPEscrituracaoId.GetInt32(); }
            set { _DIMPEscrituracaoId.Value = value; }
        }

        public string CodigoInstituicaoParceira
        {
            get { return _CodigoInstituicaoParceira.GetString(); }
            set { _CodigoInstituicaoParceira.Value = value; }
        }

        public string CodigoCliente
        {
            get { return _CodigoCliente.GetString(); }
            set { _CodigoCliente.Value = value; }
        }

        public bool IndicadorTrasacaoExterior
        {
            get { return _IndicadorTrasacaoExterior.GetBool(); }
            set { _IndicadorTrasacaoExterior.Value = value; }
        }

        public bool IndicadorInformacaoExtemporanea
        {
            get { return _IndicadorInformacaoExtemporanea.GetBool(); }
            set { _IndicadorInformacaoExtemporanea.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }

        public decimal Valor
        {
            get { return _Valor.GetDecimal(); }
            set { _Valor.Value = value; }
        }

        public int Quantidade
        {
            get { return _Quantidade.GetInt32(); }
            set { _Quantidade.Value = value; }
        }

        #endregion Propriedades

        /// <summary>
        /// Loads the tree under this record; Id must already hold the stored key, because it is the
        /// value matched against the DIMPRegistro1100Id column of DIMPRegistro1110.
        /// </summary>
        public void PreencherLinhas()
        {
            // ToList turns the GetAll result into a List so it can be assigned to the property and
            // walked with ForEach.
            DIMPRegistros1110 = DBGaldeZa.GetAll<DIMPRegistro1110>(Id, DIMPRegistro1110.FieldsName.DIMPRegistro1100Id).ToList();
            // Each child then loads its own DIMPRegistro1115 rows, which load their
            // DIMPRegistro1120 rows, so there is one GetAll call per parent row at each level; for
            // example, 3 children with 2 grandchildren each give 1 + 3 + 6 = 10 calls.
            DIMPRegistros1110.ForEach(c => { c.PreencherLinhas(); });
        }

        /// <summary>
        /// Retorna um Dictionary contendo o cabeçalho das colunas padrões que devem existir no Arquivo Excel
        /// com a informação de Nome e Descrição que serão retornadas no Método ObterValoresDaLinha na Importação de Excel
        /// Esses dados serão utilizados na classe ImportarExcel e serão inseridos diretamente na classe
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            // A new dictionary is built on each call, so a caller may change the result without
            // affecting later calls.
            var colunas = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so every FieldsName value listed here must
            // stay distinct.
            colunas.Add(FieldsName.Id, FieldsDescription.Id);
            // DIMPEscrituracaoId is skipped, so the Excel set has nine entries against the ten
            // declared columns.
            colunas.Add(FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira);
            colunas.Add(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente);
            colunas.Add(FieldsName.IndicadorTrasacaoExterior, FieldsDescription.IndicadorTrasacaoExterior);
            colunas.Add(FieldsName.IndicadorInformacaoExtemporanea, FieldsDescription.IndicadorInformacaoExtemporanea);
            colunas.Add(FieldsName.DataInicial, FieldsDescription.DataInicial);
            colunas.Add(FieldsName.DataFinal, FieldsDescription.DataFinal);
            colunas.Add(FieldsName.Valor, FieldsDescription.Valor);
            colunas.Add(FieldsName.Quantidade, FieldsDescription.Quantidade);
            return colunas;
        }
    }
}
