/*
 * Maps one row of the DesPrSetting table through the TableAdapter base. Each setting is a
 * TableAdapterField built from a FieldsName name, a FieldsDescription label and a DbType. The
 * public properties read each field with the typed getter that matches its DbType and write it by
 * assigning Value. Adding a setting takes a name, a description, a field with the right DbType and
 * a property, all kept in step.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public class DesPrSetting : TableAdapter
    {
        /// <summary>
        ///  Construtor para essa classe.
        /// </summary>
        public DesPrSetting() 
            : base(Definition.TableName, false) { }

        /// <summary>
        /// Chains to the base parameterless constructor rather than the one taking the table name,
        /// then passes the source to CopyBy to take over its values.
        /// </summary>
        public DesPrSetting(DesPrSetting setting)
        {
            CopyBy(setting);
        }

        /// <summary>
        ///  Definição de tabela.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This is the table name the parameterless constructor passes to the base.
            /// </summary>
            public static readonly String TableName = "DesPrSetting";
        }

        /// <summary>
        /// Only the Id field passes the extra size and flag arguments to TableAdapterField; the
        /// other fields use the three-argument form.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// TipoDeclaracao is stored as a plain Int32, and this class defines none of its values.
        /// </summary>
        private readonly TableAdapterField m_TipoDeclaracao = new TableAdapterField(FieldsName.TipoDeclaracao,FieldsDescription.TipoDeclaracao, DbType.Int32 );
        private readonly TableAdapterField m_DesconsiderarNotas = new TableAdapterField(FieldsName.DesconsiderarNotas, FieldsDescription.DesconsiderarNotas, DbType.Boolean);
        private readonly TableAdapterField m_ConsiderarNotasDeServicosPrestados = new TableAdapterField(FieldsName.ConsiderarNotasDeServicosPrestados, FieldsDescription.ConsiderarNotasDeServicosPrestados, DbType.Boolean);
        private readonly TableAdapterField m_DesconsiderarNotasCanceladasDeServicosPrestados = new TableAdapterField(FieldsName.DesconsiderarNotasCanceladasDeServicosPrestados, FieldsDescription.DesconsiderarNotasCanceladasDeServicosPrestados, DbType.Boolean);

        /// <summary>
        ///  Nomes dos campos.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each value is the first argument of exactly one TableAdapterField above, so a name
            /// here and its field correspond one to one.
            /// </summary>
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String DataInicial = "DataInicial";
            public static readonly String DataFinal = "DataFinal";
            public static readonly String TipoDeclaracao = "TipoDeclaracao";
            public static readonly String DesconsiderarNotas = "DesconsiderarNotas";
            public static readonly String ConsiderarNotasDeServicosPrestados = "ConsiderarNotasDeServicosPrestados";
            public static readonly String DesconsiderarNotasCanceladasDeServicosPrestados = "DesconsiderarNotasCanceladasDeServicosPrestados";
        }

        /// <summary>
        ///  Descrições dos campos.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Each label is the second argument of the field with the same member name in
            /// FieldsName.
            /// </summary>
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String DataInicial = "Data Inicial";
            public static readonly String DataFinal = "Data Final";
            public static readonly String TipoDeclaracao = "Tipo de Declaração";
            public static readonly String DesconsiderarNotas = "Desconsiderar Notas";
            public static readonly String ConsiderarNotasDeServicosPrestados = "Considerar Notas de Serviços Prestados";
            public static readonly String DesconsiderarNotasCanceladasDeServicosPrestados = "Desconsiderar Notas Canceladas (Serviços Prestados)";
        }


        /// <summary>
        /// Each getter uses the accessor that matches its field's DbType: GetInt32 for Int32,
        /// GetDateTime for DateTime and GetBoolean for Boolean.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// DataInicial and DataFinal are stored independently, and nothing here checks that the
        /// start comes before the end.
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

        public Int32 TipoDeclaracao
        {
            get { return m_TipoDeclaracao.GetInt32(); }
            set { m_TipoDeclaracao.Value = value; }
        }

        /// <summary>
        /// The three flags are Boolean columns read through GetBoolean and written by assigning
        /// Value.
        /// </summary>
        public bool DesconsiderarNotas
        {
            get { return m_DesconsiderarNotas.GetBoolean(); }
            set { m_DesconsiderarNotas.Value = value; }
        }

        public bool ConsiderarNotasDeServicosPrestados
        {
            get { return m_ConsiderarNotasDeServicosPrestados.GetBoolean(); }
            set { m_ConsiderarNotasDeServicosPrestados.Value = value; }
        }

        public bool DesconsiderarNotasCanceladasDeServicosPrestados
        {
            get { return m_DesconsiderarNotasCanceladasDeServicosPrestados.GetBoolean(); }
            set { m_DesconsiderarNotasCanceladasDeServicosPrestados.Value = value; }
        }
    }
}
