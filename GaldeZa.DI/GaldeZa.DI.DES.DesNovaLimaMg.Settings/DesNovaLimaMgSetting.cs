/*
 * Maps one settings record onto the table named by Definition.TableName through the TableAdapter
 * base. Each private TableAdapterField pairs a column name from FieldsName with a label from
 * FieldsDescription and a DbType. Each public property reads its field through a typed getter and
 * writes through Value, so all values live in these field objects rather than in backing
 * variables.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    [Serializable]
    public class DesNovaLimaMgSetting : TableAdapter
    {
        #region Campos

        /// <summary>
        /// Id is the only field built with the longer constructor; its extra arguments are passed
        /// as they stand.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_TipoDeclaracao = new TableAdapterField(FieldsName.TipoDeclaracao, FieldsDescription.TipoDeclaracao, DbType.Int32);
        private readonly TableAdapterField m_Versao = new TableAdapterField(FieldsName.Versao, FieldsDescription.Versao,DbType.Int32);

        #endregion Campos

        #region Construtor

        /// <summary>
        /// Binds a new, empty instance to the DesNovaLimaMgSetting table name.
        /// </summary>
        public DesNovaLimaMgSetting() : base(Definition.TableName, false) { }

        /// <summary>
        /// Copy constructor; it does not pass the table name itself, so it runs the base class's
        /// parameterless constructor before CopyBy.
        /// </summary>
        public DesNovaLimaMgSetting(DesNovaLimaMgSetting setting)
        {
            // Values are taken from the given setting through the base class's CopyBy.
            CopyBy(setting);
        }

        #endregion Construtor

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        /// <summary>
        /// The property is spelled TipoDeclacao but is backed by the TipoDeclaracao column, so
        /// callers must use the property name exactly as written.
        /// </summary>
        public int TipoDeclacao
        {
            get { return m_TipoDeclaracao.GetInt32(); }
            set { m_TipoDeclaracao.Value = value; }
        }

        public int Versao
        {
            get { return m_Versao.GetInt32(); }
            set
            {
                m_Versao.Value = value;
            }
        }

        #endregion Propriedades

        #region Definição Table/Coluns

        public struct Definition
        {
            public static readonly string TableName = "DesNovaLimaMgSetting";
        }

        /// <summary>
        /// These strings are the first constructor argument of each field, so renaming one changes
        /// the column that field maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoDeclaracao = "TipoDeclaracao";
            public static readonly string Versao = "Versao";
        }

        /// <summary>
        /// These are the second constructor argument and can differ from the column name, as
        /// EntidadeId is labelled "Entidade".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoDeclaracao = "Tipo de Declaração";
            public static readonly string Versao = "Versao";
        }

        #endregion Definição Table/Coluns
    }
}
