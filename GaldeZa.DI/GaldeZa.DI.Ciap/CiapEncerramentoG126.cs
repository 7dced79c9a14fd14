/*
 * Maps one database table of installment rows to a typed object. Each private TableAdapterField
 * holds a column's name, display text and type, and each public property reads or writes that
 * field's Value. The nested structs hold the strings that tie everything together: the table name
 * used by the base constructor, the exporter and the import lookup; the column names used for
 * fields, queries and map keys; and the display texts that serve as spreadsheet headers and as the
 * keys the import reads cells by. ObterColunasExcel picks the subset of columns that goes into the
 * spreadsheet template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TaxOne.Tipos;
using Obberel.DI;

namespace GaldeZa.DI.Ciap
{
    public class CiapEncerramentoG126 : TableAdapter
    {
        /// <summary>
        /// The table name comes from Definition, so the database table, the exported template and
        /// the search for the imported DataTable all use the same string.
        /// </summary>
        public CiapEncerramentoG126() : base(Definition.TableName, false)
        {
        }

        #region Fields
        /// <summary>
        /// Key column of the row; it is not among the template columns, and SalvarPorPlanilha never
        /// sets it from the sheet.
        /// </summary>
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Filled from the parent detail's ID on import, and it is the column ObterTodosPorId
        /// filters on.
        /// </summary>
        TableAdapterField _IDImobilizado = new TableAdapterField(FieldsName.IDImobilizado, FieldsDescription.IDImobilizado, DbType.Int32);
        TableAdapterField _IDEncerramento = new TableAdapterField(FieldsName.IDEncerramento, FieldsDescription.IDEncerramento, DbType.Int32);
        TableAdapterField _CodProduto = new TableAdapterField(FieldsName.CodProduto, FieldsDescription.CodProduto, 100);
        TableAdapterField _DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        TableAdapterField _NumeroParcela = new TableAdapterField(FieldsName.NumeroParcela, FieldsDescription.NumeroParcela, DbType.Int32);
        /// <summary>
        /// Money columns share the 19, 2 arguments, while IndicePercSaidas holds a ratio such as
        /// 0.75 and is declared with 19, 8.
        /// </summary>
        TableAdapterField _ValorParcelaICMS = new TableAdapterField(FieldsName.ValorParcelaICMS, FieldsDescription.ValorParcelaICMS, DbType.Decimal, 19, 2);
        TableAdapterField _ValorSaidasTributada = new TableAdapterField(FieldsName.ValorSaidasTributada, FieldsDescription.ValorSaidasTributada, DbType.Decimal, 19, 2);
        TableAdapterField _ValorTotalSaidas = new TableAdapterField(FieldsName.ValorTotalSaidas, FieldsDescription.ValorTotalSaidas, DbType.Decimal, 19, 2);
        TableAdapterField _IndicePercSaidas = new TableAdapterField(FieldsName.IndicePercSaidas, FieldsDescription.IndicePercSaidas, DbType.Decimal, 19, 8);
        TableAdapterField _ValorParcelaApropriada = new TableAdapterField(FieldsName.ValorParcelaApropriada, FieldsDescription.ValorParcelaApropriada, DbType.Decimal, 19, 2);
        /// <summary>
        /// Set to false for every row built from a spreadsheet, and left out of the template
        /// columns.
        /// </summary>
        TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);



        #endregion

        #region Properties
        /// <summary>
        /// Each property below only forwards to its field: the getter converts the stored Value
        /// with the matching Get method and the setter assigns Value, so the state lives in the
        /// field, not the property.
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }

        public int IDImobilizado
        {
            get { return _IDImobilizado.GetInt32(); }
            set { _IDImobilizado.Value = value; }
        }
        public int IDEncerramento
        {
            get { return _IDEncerramento.GetInt32(); }
            set { _IDEncerramento.Value = value; }
        }
        public string CodProduto
        {
            get { return _CodProduto.GetString(); }
            set { _CodProduto.Value = value; }
        }
        public DateTime DataInicio
        {
            get { return _DataInicio.GetDateTime(); }
            set { _DataInicio.Value = value; }
        }
        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }
        public int NumeroParcela
        {
            get { return _NumeroParcela.GetInt32(); }
            set { _NumeroParcela.Value = value; }
        }
        public decimal ValorParcelaICMS
        {
            get { return _ValorParcelaICMS.GetDecimal(); }
            set { _ValorParcelaICMS.Value = value; }
        }
        public decimal ValorSaidasTributada
        {
            get { return _ValorSaidasTributada.GetDecimal(); }
            set { _ValorSaidasTributada.Value = value; }
        }
        public decimal ValorTotalSaidas
        {
            get { return _ValorTotalSaidas.GetDecimal(); }
            set { _ValorTotalSaidas.Value = value; }
        }
        public decimal IndicePercSaidas
        {
            get { return _IndicePercSaidas.GetDecimal(); }
            set { _IndicePercSaidas.Value = value; }
        }
        public decimal ValorParcelaApropriada
        {
            get { return _ValorParcelaApropriada.GetDecimal(); }
            set { _ValorParcelaApropriada.Value = value; }
        }
        public bool GeradoAutomatico
        {
            get { return _GeradoAutomatico.GetBoolean(); }
            set { _GeradoAutomatico.Value = value; }
        }
        #endregion

        /// <summary>
        /// Builds the map from column name to header text for the spreadsheet template, with ten
        /// columns and without ID, IDImobilizado and GeradoAutomatico. IDEncerramento is exported,
        /// but SalvarPorPlanilha ignores that cell and takes the value from the detail instead.
        /// Each call returns a new dictionary, so one caller's changes don't reach another.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>()
            {
                [FieldsName.IDEncerramento] = FieldsDescription.IDEncerramento,
                [FieldsName.CodProduto] = FieldsDescription.CodProduto,
                [FieldsName.DataInicio] = FieldsDescription.DataInicio,
                [FieldsName.DataFinal] = FieldsDescription.DataFinal,
                [FieldsName.NumeroParcela] = FieldsDescription.NumeroParcela,
                [FieldsName.ValorParcelaICMS] = FieldsDescription.ValorParcelaICMS,
                [FieldsName.ValorSaidasTributada] = FieldsDescription.ValorSaidasTributada,
                [FieldsName.ValorTotalSaidas] = FieldsDescription.ValorTotalSaidas,
                [FieldsName.IndicePercSaidas] = FieldsDescription.IndicePercSaidas,
                [FieldsName.ValorParcelaApropriada] = FieldsDescription.ValorParcelaApropriada
            };
        }

        /// <summary>
        /// Holds the single table name shared by the base constructor, the exporter and the import
        /// lookup; the import matches DataTables against this exact string, so renaming it changes
        /// which tables are picked up.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CiapEncerramentoG126";
        }

        /// <summary>
        /// Column names: used to name the fields, as keys in the template map and to look up
        /// columns through td.Collumns in queries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string IDImobilizado = "IDImobilizado";
            public static readonly string IDEncerramento = "IDEncerramento";
            public static readonly string CodProduto = "CodProduto";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string NumeroParcela = "NumeroParcela";
            public static readonly string ValorParcelaICMS = "ValorParcelaICMS";
            public static readonly string ValorSaidasTributada = "ValorSaidasTributada";
            public static readonly string ValorTotalSaidas = "ValorTotalSaidas";
            public static readonly string IndicePercSaidas = "IndicePercSaidas";
            public static readonly string ValorParcelaApropriada = "ValorParcelaApropriada";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Display texts: besides labelling the fields, they are the header keys SalvarPorPlanilha
        /// reads each cell by, so any change, accents included, must stay in step with the headers
        /// of the spreadsheets being imported.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string IDImobilizado = "IDImobilizado";
            public static readonly string IDEncerramento = "IDEncerramento";
            public static readonly string CodProduto = "Código";
            public static readonly string DataInicio = "Data Início";
            public static readonly string DataFinal = "Data Final";
            public static readonly string NumeroParcela = "Número Parcela";
            public static readonly string ValorParcelaICMS = "Valor Parcela ICMS";
            public static readonly string ValorSaidasTributada = "Valor Saídas Tributada";
            public static readonly string ValorTotalSaidas = "Valor Total Saídas";
            public static readonly string IndicePercSaidas = "Índice Perc. Saídas";
            public static readonly string ValorParcelaApropriada = "Valor Parcela Apropriada";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }
    }
}
