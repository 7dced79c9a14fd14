/*
 * Maps one daily balance line of a Cadoc4111 record. A line holds an account code and description,
 * a COSIF account code, a total value, an account type, a posting date, a remittance type and an
 * order number. Lines are tied to their header through Cadoc4111Id: Cadoc4111 fills it and saves
 * the lines in its after-add handler, and uses it to load them after a select. A static map of
 * column names to labels lists the columns meant for a spreadsheet export.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.CADOC4111.Dominio
{
    public class SaldoContabilDiario : TableAdapter
    {
        #region Propriedades
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Cadoc4111 sets this to its own Id just before saving the lines. Cadoc4111 also uses it
        /// as the filter column when it loads its lines.
        /// </summary>
        private TableAdapterField _Cadoc4111Id = new TableAdapterField(FieldsName.Cadoc4111Id, FieldsDescription.Cadoc4111Id, DbType.Int32);

        /// <summary>
        /// Nothing in this class assigns the order number; it comes from whoever builds the line.
        /// </summary>
        private TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);

        private TableAdapterField _CodigoContaContabil = new TableAdapterField(FieldsName.CodigoContaContabil, FieldsDescription.CodigoContaContabil, 20);

        private TableAdapterField _DescricaoContaContabil = new TableAdapterField(FieldsName.DescricaoContaContabil, FieldsDescription.DescricaoContaContabil, 100);

        /// <summary>
        /// The COSIF code holds up to 20 characters, the same length as ContaContabil in
        /// PlanoContasCosif.
        /// </summary>
        private TableAdapterField _CodigoContaCosif = new TableAdapterField(FieldsName.CodigoContaCosif, FieldsDescription.CodigoContaCosif, 20);

        private TableAdapterField _ValorTotalConta = new TableAdapterField(FieldsName.ValorTotalConta, FieldsDescription.ValorTotalConta, DbType.Decimal);

        /// <summary>
        /// TipoConta and TipoRemessa are two-character text columns, the same length as TipoRemessa
        /// on the Cadoc4111 header.
        /// </summary>
        private TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 2);

        /// <summary>
        /// DataLanc is the only date column here, and it is not part of the export map below.
        /// </summary>
        private TableAdapterField _DataLanc = new TableAdapterField(FieldsName.DataLanc, FieldsDescription.DataLanc, DbType.DateTime);

        private TableAdapterField _TipoRemessa = new TableAdapterField(FieldsName.TipoRemessa, FieldsDescription.TipoRemessa, 2);
        #endregion

        public SaldoContabilDiario() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Copies another line's values through CopyBy.
        /// </summary>
        public SaldoContabilDiario(SaldoContabilDiario saldoContabilDiario)
        {
            CopyBy(saldoContabilDiario);
        }

        #region Property

        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int Cadoc4111Id
        {
            get => _Cadoc4111Id.GetInt32();
            set => _Cadoc4111Id.Value = value;
        }

        public int Ordem
        {
            get => _Ordem.GetInt32();
            set => _Ordem.Value = value;
        }

        public string CodigoContaContabil
        {
            get => _CodigoContaContabil.GetString();
            set => _CodigoContaContabil.Value = value;
        }

        public string DescricaoContaContabil
        {
            get => _DescricaoContaContabil.GetString();
            set => _DescricaoContaContabil.Value = value;
        }

        public string CodigoContaCosif
        {
            get => _CodigoContaCosif.GetString();
            set => _CodigoContaCosif.Value = value;
        }

        public decimal ValorTotalConta
        {
            get => _ValorTotalConta.GetDecimal();
            set => _ValorTotalConta.Value = value;
        }

        public string TipoConta
        {
            get => _TipoConta.GetString();
            set => _TipoConta.Value = value;
        }

        public DateTime DataLanc
        {
            get => _DataLanc.GetDateTime();
            set => _DataLanc.Value = value;
        }

        public string TipoRemessa
        {
            get => _TipoRemessa.GetString();
            set => _TipoRemessa.Value = value;
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on every call, so callers may change the result freely. Keys are
        /// FieldsName column names and values are FieldsDescription labels; Id, Cadoc4111Id and
        /// DataLanc are left out. The collection initializer calls Add, so a repeated key would
        /// throw ArgumentException when the method runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                { FieldsName.Ordem, FieldsDescription.Ordem },
                { FieldsName.CodigoContaContabil, FieldsDescription.CodigoContaContabil },
                { FieldsName.DescricaoContaContabil, FieldsDescription.DescricaoContaContabil },
                { FieldsName.CodigoContaCosif, FieldsDescription.CodigoContaCosif },
                { FieldsName.ValorTotalConta, FieldsDescription.ValorTotalConta },
                { FieldsName.TipoConta, FieldsDescription.TipoConta },
                { FieldsName.TipoRemessa, FieldsDescription.TipoRemessa }
            };
        }

        public struct Definition
        {
            #region Definitions

            /// <summary>
            /// This table name is the value the parameterless constructor passes to the
            /// TableAdapter base.
            /// </summary>
            public static readonly string TableName = "SaldoContabilDiario";
            #endregion
        }

        public struct FieldsName
        {
            #region Fields

            public static readonly string Id = "Id";
            /// <summary>
            /// Cadoc4111.PreencherLinhas passes this name to GetAll as the column that links a line
            /// to its header.
            /// </summary>
            public static readonly string Cadoc4111Id = "Cadoc4111Id";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoContaContabil = "CodigoContaContabil";
            public static readonly string DescricaoContaContabil = "DescricaoContaContabil";
            public static readonly string CodigoContaCosif = "CodigoContaCosif";
            public static readonly string ValorTotalConta = "ValorTotalConta";
            public static readonly string TipoConta = "TipoConta";
            public static readonly string DataLanc = "DataLanc";
            public static readonly string TipoRemessa = "TipoRemessa";
            #endregion
        }

        /// <summary>
        /// Labels paired with each field when it is built; ObterColunasParaExcel reuses them as
        /// export headings.
        /// </summary>
        public struct FieldsDescription
        {
            #region Description

            public static readonly string Id = "Nº";
            public static readonly string Cadoc4111Id = "Nº CADOC 4111";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoContaContabil = "Código Conta Contábil";
            public static readonly string DescricaoContaContabil = "Descrição Conta Contábil";
            public static readonly string CodigoContaCosif = "Código Conta Cosif";
            public static readonly string ValorTotalConta = "Valor Total da Conta";
            public static readonly string TipoConta = "Tipo Conta";
            public static readonly string DataLanc = "Data do Lançamento";
            public static readonly string TipoRemessa = "Tipo Remessa";
            #endregion
        }
    }
}
