/*
 * Per-entity settings record used to generate a Sintegra file. It stores the period dates, the
 * reimbursement start date, the inventory options, the state, the movement type and the
 * contributor type in a TableAdapter table. Integer columns for Natureza, Finalidade and
 * TipoContribuinte each have a paired enum property that casts the stored number to and from the
 * matching domain enum, tying this record to the lookup tables in the same namespace. A new
 * instance gets the server date as its default inventory and reimbursement dates.
 */
using System;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Sintegra
{
    public class SintegraSetting : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "SintegraSetting";
        }

        /// <summary>
        /// Column names used by the table mapping. Each member pairs with the same-named member of
        /// FielsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataInicialRessarcimento = "DataInicialRessarcimento";
            public static readonly string Natureza = "Natureza";
            public static readonly string Finalidade = "Finalidade";
            public static readonly string Inventario = "Inventario";
            public static readonly string DataInventario = "DataInventario";
            public static readonly string Estado = "Estado";
            public static readonly string TypeMov = "TypeMov";
            public static readonly string InvIcmsSt = "InvIcmsSt";
            public static readonly string TipoContribuinte = "TipoContribuinte";
            public static readonly string DecretoMGRessarcimentoSt = "DecretoMGRessarcimentoSt";
        }

        /// <summary>
        /// Labels shown to users for each column. DecretoMGRessarcimentoSt has no separate label
        /// and repeats its column name.
        /// </summary>
        public struct FielsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DataInicialRessarcimento = "Data Inicial Ressarcimento";
            public static readonly string Natureza = "Natureza";
            public static readonly string Finalidade = "Finalidade";
            public static readonly string Inventario = "Inventário";
            public static readonly string DataInventario = "Data Inventário";
            public static readonly string Estado = "Estado";
            public static readonly string TypeMov = "Tipo Movimentação";
            public static readonly string InvIcmsSt = "Inventário sujeito ao ICMS-ST";
            public static readonly string TipoContribuinte = "Tipo de Contribuinte";
            public static readonly string DecretoMGRessarcimentoSt = "DecretoMGRessarcimentoSt";
        }

        /// <summary>
        /// Primary column, built with the same arguments as the Id of the other TableAdapter
        /// records.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FielsDescription.Id, DbType.Int32, 11,
            0, true, true);

        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FielsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial =
            new TableAdapterField(FieldsName.DataInicial, FielsDescription.DataInicial, DbType.DateTime);

        private TableAdapterField m_DataFinal =
            new TableAdapterField(FieldsName.DataFinal, FielsDescription.DataFinal, DbType.DateTime);

        private TableAdapterField m_DataInicialRessarcimento =
            new TableAdapterField(FieldsName.DataInicialRessarcimento, FielsDescription.DataInicialRessarcimento,
                DbType.DateTime);

        private TableAdapterField m_Natureza =
            new TableAdapterField(FieldsName.Natureza, FielsDescription.Natureza, DbType.Int32);

        private TableAdapterField m_Finalidade =
            new TableAdapterField(FieldsName.Finalidade, FielsDescription.Finalidade, DbType.Int32);

        private TableAdapterField m_Inventario =
            new TableAdapterField(FieldsName.Inventario, FielsDescription.Inventario, DbType.Boolean);

        private TableAdapterField m_DataInventario =
            new TableAdapterField(FieldsName.DataInventario, FielsDescription.DataInventario, DbType.DateTime);

        /// <summary>
        /// Built through an overload that takes a number instead of a DbType. The Estado property
        /// reads and writes this column as a string.
        /// </summary>
        private TableAdapterField m_Estado =
            new TableAdapterField(FieldsName.Estado, FielsDescription.Estado, 5);
        
        /// <summary>
        /// Uses the same numeric overload as Estado and is also read as a string through TypeMov.
        /// </summary>
        private TableAdapterField m_TypeMov =
            new TableAdapterField(FieldsName.TypeMov, FielsDescription.TypeMov, 1);
        
        private TableAdapterField m_InvIcmsSt =
            new TableAdapterField(FieldsName.InvIcmsSt, FielsDescription.InvIcmsSt, DbType.Boolean);
        
        private TableAdapterField m_TipoContribuinte =
            new TableAdapterField(FieldsName.TipoContribuinte, FielsDescription.TipoContribuinte, DbType.Int32);
        
        private TableAdapterField m_DecretoMGRessarcimentoSt =
            new TableAdapterField(FieldsName.DecretoMGRessarcimentoSt, FielsDescription.DecretoMGRessarcimentoSt, DbType.Boolean);

        /// <summary>
        /// Both dates are filled from the database server's clock rather than the local clock.
        /// DataInicial and DataFinal stay unset until assigned.
        /// </summary>
        public SintegraSetting() : base(Definition.TableName, false)
        {
            DataInventario = DataBaseAdapter.GetServerDate();
            DataInicialRessarcimento = DataBaseAdapter.GetServerDate();
        }

        /// <summary>
        /// Chains to this() first, so any value CopyBy assigns overwrites the server-date defaults.
        /// </summary>
        public SintegraSetting(SintegraSetting setting) : this()
        {
            CopyBy(setting);
        }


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
        /// Start date for the reimbursement period. A new instance defaults it to the server date.
        /// </summary>
        public DateTime DataInicialRessarcimento
        {
            get => m_DataInicialRessarcimento.GetDateTime();
            set => m_DataInicialRessarcimento.Value = value;
        }

        public int Natureza
        {
            get => m_Natureza.GetInt32();
            set => m_Natureza.Value = value;
        }

        /// <summary>
        /// Casts the stored integer straight to the enum with no range check, so a number with no
        /// matching member yields an undefined enum value. The setter stores the enum back as its
        /// integer through To&lt;int&gt;.
        /// </summary>
        public SintegraNaturezaEnum SintegraNaturezaEnum
        {
            get => (SintegraNaturezaEnum)Natureza;
            set => Natureza = value.To<int>();
        }

        public int Finalidade
        {
            get => m_Finalidade.GetInt32();
            set => m_Finalidade.Value = value;
        }
        
        /// <summary>
        /// Typed view of Finalidade, using the same unchecked cast and To&lt;int&gt; store as
        /// SintegraNaturezaEnum.
        /// </summary>
        public SintegraFinalidadeEnum Sintegra1012Enum
        {
            get => (SintegraFinalidadeEnum)Finalidade;
            set => Finalidade = value.To<int>();        }
        
        /// <summary>
        /// String column. The property applies no length check.
        /// </summary>
        public string Estado
        {
            get => m_Estado.GetString();
            set => m_Estado.Value = value;        
        }

        public bool Inventario
        {
            get => m_Inventario.GetBoolean();
            set => m_Inventario.Value = value;
        }

        /// <summary>
        /// Date of the inventory. It is defaulted to the server date even when Inventario is false.
        /// </summary>
        public DateTime DataInventario
        {
            get => m_DataInventario.GetDateTime();
            set => m_DataInventario.Value = value;
        }

        public string TypeMov
        {
            get => m_TypeMov.GetString();
            set => m_TypeMov.Value = value;
        }
        
        /// <summary>
        /// Flag saying the inventory is subject to ICMS-ST, stored as a boolean column.
        /// </summary>
        public bool InvIcmsSt
        {
            get => m_InvIcmsSt.GetBoolean();
            set => m_InvIcmsSt.Value = value;
        }
        
        public int TipoContribuinte
        {
            get => m_TipoContribuinte.GetInt32();
            set => m_TipoContribuinte.Value = value;
        }

        /// <summary>
        /// Typed view of TipoContribuinte, matching the entries seeded by TipoContribuinteSintegra.
        /// </summary>
        public TipoContriuinteSintegraEnum TipoContriuinteSintegraEnum
        {
            get => (TipoContriuinteSintegraEnum)TipoContribuinte;
            set => TipoContribuinte = value.To<int>();
        }

        /// <summary>
        /// Boolean flag stored in its own column. Its label is the same as its column name.
        /// </summary>
        public bool DecretoMGRessarcimentoSt
        {
            get => m_DecretoMGRessarcimentoSt.GetBoolean();
            set => m_DecretoMGRessarcimentoSt.Value = value;
        }
    }
}
