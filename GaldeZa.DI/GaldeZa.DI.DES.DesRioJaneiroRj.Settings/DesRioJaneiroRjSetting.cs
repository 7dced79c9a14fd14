/*
 * Maps one row of the DesRioJaneiroRjSetting table, which holds the period, file version and
 * Simples Nacional flag for an entity. Each column is a TableAdapterField built from the matching
 * FieldsName and FieldsDescription entries. Each typed property reads its field through a GetX
 * conversion and writes by setting the field's Value.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public class DesRioJaneiroRjSetting : TableAdapter
    {
        #region Fields

        public struct Definition
        {
            public static readonly string TableName = "DesRioJaneiroRjSetting";
        }

        /// <summary>
        /// Column names; each field below is built from the entry with the same member name here
        /// and in FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string VersaodoArquivo = "VersaodoArquivo";
            public static readonly string SimplesNacional = "SimplesNacional";
        }

        /// <summary>
        /// Labels shown for the columns, which can differ from the column name, as EntidadeId is
        /// labelled Entidade.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string VersaodoArquivo = "Versão do Arquivo";
            public static readonly string SimplesNacional = "Simples Nacional";
        }

        /// <summary>
        /// Only Id passes the extra size and flag arguments; the other five fields give just the
        /// name, label and DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id
            , FieldsDescription.Id
            , DbType.Int32
            , 11
            , 0
            , true
            , true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId
                            , FieldsDescription.EntidadeId
                            , DbType.Int32);

        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial
                    , FieldsDescription.DataInicial
                    , DbType.DateTime);

        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal
                , FieldsDescription.DataFinal
                , DbType.DateTime);

        private readonly TableAdapterField m_VersaodoArquivo = new TableAdapterField(FieldsName.VersaodoArquivo
            , FieldsDescription.VersaodoArquivo
            , DbType.Int32);

        private readonly TableAdapterField m_SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional
            , FieldsDescription.SimplesNacional
            , DbType.Boolean);

        #endregion

        #region Construtores

        /// <summary>
        /// Passes the table name from Definition to the base class.
        /// </summary>
        public DesRioJaneiroRjSetting()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Takes its values from setting through CopyBy, instead of passing the table name to the
        /// base constructor as the parameterless constructor does.
        /// </summary>
        public DesRioJaneiroRjSetting(DesRioJaneiroRjSetting setting)
        {
            CopyBy(setting);
        }
        #endregion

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

        /// <summary>
        /// Stored as DbType.DateTime and read back through GetDateTime; DataFinal works the same
        /// way.
        /// </summary>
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

        public int VersaodoArquivo
        {
            get { return m_VersaodoArquivo.GetInt32(); }
            set { m_VersaodoArquivo.Value = value; }
        }

        /// <summary>
        /// The only Boolean column, read through GetBoolean.
        /// </summary>
        public bool SimplesNacional
        {
            get { return m_SimplesNacional.GetBoolean(); }
            set { m_SimplesNacional.Value = value; }
        }
    }
}
