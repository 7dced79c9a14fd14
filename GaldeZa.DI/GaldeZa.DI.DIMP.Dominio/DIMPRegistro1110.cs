/*
 * Maps one row of the DIMPRegistro1110 table, the middle level of the tree loaded from
 * DIMPRegistro1100. Its DIMPRegistro1100Id column links it to a parent, and its own Id is the key
 * its DIMPRegistro1115 children point to. Typed properties read and write TableAdapterField
 * values. PreencherLinhas fetches the children and asks each one to load its DIMPRegistro1120
 * rows, so it relies on Id being set before it is called.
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
    /// Informações Analíticas da Apuração
    /// </summary>
    public class DIMPRegistro1110 : TableAdapter
    {
        #region Definições

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1110";
        }

        /// <summary>
        /// DIMPRegistro1100Id is the column name that DIMPRegistro1100.PreencherLinhas passes to
        /// GetAll to select the rows of one parent.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro1100Id = "DIMPRegistro1100Id";
            public static readonly string CodigoCaptura = "CodigoCaptura";
            public static readonly string DataOperacao = "DataOperacao";
            public static readonly string Valor = "Valor";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string CNPJAdquirente = "CNPJAdquirente";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro1100Id = "Código Registro 1100";
            public static readonly string CodigoCaptura = "Código Captura";
            public static readonly string DataOperacao = "Data Operação";
            public static readonly string Valor = "Valor";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string CNPJAdquirente = "CNPJ Adquirente";
        }

        #endregion Definições

        #region Campos

        /// <summary>
        /// Same Id setup as the parent class; its value is the key handed to GetAll when this
        /// record loads its DIMPRegistro1115 rows.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32 column matched against DIMPRegistro1100.Id; it must hold the parent's key for this
        /// row to appear in that parent's list.
        /// </summary>
        private readonly TableAdapterField _DIMPRegistro1100Id = new TableAdapterField(FieldsName.DIMPRegistro1100Id, FieldsDescription.DIMPRegistro1100Id, DbType.Int32);
        private readonly TableAdapterField _CodigoCaptura = new TableAdapterField(FieldsName.CodigoCaptura, FieldsDescription.CodigoCaptura, 200);
        private readonly TableAdapterField _DataOperacao = new TableAdapterField(FieldsName.DataOperacao, FieldsDescription.DataOperacao, DbType.DateTime);
        private readonly TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Int32);
        /// <summary>
        /// CNPJAdquirente uses the numeric overload with 14, not the 200 used by CodigoCaptura.
        /// </summary>
        private readonly TableAdapterField _CNPJAdquirente = new TableAdapterField(FieldsName.CNPJAdquirente, FieldsDescription.CNPJAdquirente, 14);

        #endregion Campos

        /// <summary>
        /// Empty until PreencherLinhas runs, and then replaced as a whole, so two calls leave a
        /// single set of children.
        /// </summary>
        public List<DIMPRegistro1115> DIMPRegistros1115 { get; set; } = new List<DIMPRegistro1115>();

        #region Construtores
        public DIMPRegistro1110() : base(Definition.TableName, false)
        {
        }
        #endregion

        #region Propriedades

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DIMPRegistro1100Id
        {
            get { return _DIMPRegistro1100Id.GetInt32(); }
            set { _DIMPRegistro1100Id.Value = value; }
        }

        public string CodigoCaptura
        {
            get { return _CodigoCaptura.GetString(); }
            set { _CodigoCaptura.Value = value; }
        }

        public DateTime DataOperacao
        {
            get { return _DataOperacao.GetDateTime(); }
            set { _DataOperacao.Value = value; }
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

        public string CNPJAdquirente
        {
            get { return _CNPJAdquirente.GetString(); }
            set { _CNPJAdquirente.Value = value; }
        }

        #endregion Propriedades

        /// <summary>
        /// Id must already be set, since it is the value compared with DIMPRegistro1115's
        /// DIMPRegistro1110Id column.
        /// </summary>
        public void PreencherLinhas()
        {
            DIMPRegistros1115 = DBGaldeZa.GetAll<DIMPRegistro1115>(Id, DIMPRegistro1115.FieldsName.DIMPRegistro1110Id).ToList();
            // Each DIMPRegistro1115 loads its DIMPRegistro1120 rows in turn, one GetAll call per
            // row.
            DIMPRegistros1115.ForEach(c => { c.PreencherLinhas(); });
        }

        /// <summary>
        /// Retorna um Dictionary contendo o cabeçalho das colunas padrões que devem existir no Arquivo Excel
        /// com a informação de Nome e Descrição que serão retornadas no Método ObterValoresDaLinha na Importação de Excel
        /// Esses dados serão utilizados na classe ImportarExcel e serão inseridos diretamente na classe
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            // Built fresh on each call; Add would throw if two FieldsName values were equal.
            var colunas = new Dictionary<string, string>();
            colunas.Add(FieldsName.Id, FieldsDescription.Id);
            // Unlike DIMPRegistro1100's list, which leaves out its parent key, this one includes
            // DIMPRegistro1100Id, so all seven declared columns appear.
            colunas.Add(FieldsName.DIMPRegistro1100Id, FieldsDescription.DIMPRegistro1100Id);
            colunas.Add(FieldsName.CodigoCaptura, FieldsDescription.CodigoCaptura);
            colunas.Add(FieldsName.DataOperacao, FieldsDescription.DataOperacao);
            colunas.Add(FieldsName.Valor, FieldsDescription.Valor);
            colunas.Add(FieldsName.Quantidade, FieldsDescription.Quantidade);
            colunas.Add(FieldsName.CNPJAdquirente, FieldsDescription.CNPJAdquirente);
            return colunas;
        }
    }
}
