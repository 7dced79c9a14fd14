/*
 * Maps one row of the DesBarueriSetting table to typed properties. Each private TableAdapterField
 * describes a column by name, label and database type, and each public property reads or writes
 * that field's value. The name and label strings live in the nested structs, so the field
 * definitions refer to them instead of repeating literals.
 */
using System;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public class DesBarueriSetting : TableAdapter
    {
        /// <summary>
        /// The fields are created with each instance, so every DesBarueriSetting carries its own
        /// set of column values.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_VersaodoArquivo = new TableAdapterField(FieldsName.VersaodoArquivo, FieldsDescription.VersaodoArquivo, DbType.Int32);
        private readonly TableAdapterField m_SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional, DbType.Boolean);
        private readonly TableAdapterField m_TipoPeracao = new TableAdapterField(FieldsName.TipoOperacao, FieldsName.TipoOperacao, DbType.Int32);

        /// <summary>
        /// The parameterless constructor binds the adapter to the table name held in Definition.
        /// </summary>
        public DesBarueriSetting() : base(Definition.TableName) { }

        /// <summary>
        /// The copy constructor first runs this(), so the table binding and fields exist, and then
        /// copies the given setting's values into them with CopyBy.
        /// </summary>
        public DesBarueriSetting(DesBarueriSetting setting) : this() {CopyBy(setting); }

        /// <summary>
        /// Each getter converts the stored field value with the matching typed reader (GetInt32,
        /// GetDateTime or GetBoolean), and each setter stores the value on the field, so the
        /// properties keep no state of their own.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value; 
        }

        public DateTime DataInicial
        {
            get => m_DataInicial.GetDateTime();
            set => m_DataInicial.Value = value;
        }

        public DateTime DataFinal
        {
            get => m_DataFinal.GetDateTime();
            set => m_DataFinal.Value = value; 
        }

        /// <summary>
        /// TipoOperacao is backed by the field m_TipoPeracao, whose label argument is the column
        /// name string TipoOperacao.
        /// </summary>
        public int TipoOperacao
        {
            get => m_TipoPeracao.GetInt32();
            set => m_TipoPeracao.Value = value;
        }

        public int VersaodoArquivo
        {
            get => m_VersaodoArquivo.GetInt32();
            set => m_VersaodoArquivo.Value = value;
        }
        public bool SimplesNacional
        {
            get => m_SimplesNacional.GetBoolean();
            set => m_SimplesNacional.Value = value;
        }

        /// <summary>
        /// Holds the table name used by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesBarueriSetting";
        }
        /// <summary>
        /// Column names as stored in the table; changing one here changes which column the matching
        /// field binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string VersaodoArquivo = "VersaodoArquivo";
            public static readonly string SimplesNacional = "SimplesNacional";
            public static readonly string TipoOperacao = "TipoOperacao";
        }
        /// <summary>
        /// Labels passed as the second argument of each field definition, paired by member name
        /// with FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string VersaodoArquivo = "Versão do Arquivo";
            public static readonly string SimplesNacional = "Simples Nacional";
            public static readonly string TipoOperacao = "Tipo de operação";
        }

    }
}
