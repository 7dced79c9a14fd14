/*
 * Maps the DesScConfig table through TableAdapter. Each public property wraps a private
 * TableAdapterField, built from a column name in FieldsName, a label in FieldsDescription and a
 * DbType, so getters and setters read and write the field values. It holds the entity, the date
 * range, the flag for leaving out cancelled notes and the declaration type. The type is kept as an
 * int column and also exposed as TipoDeclaracaoServicoEnum, and both properties work on the same
 * field. The copy constructor fills a new instance through CopyBy.
 */
using System;
using Obberel.DI;
using Obberel.Framework;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public class DesScConfig : TableAdapter
    {
        /// <summary>
        /// Only Id is declared with the extra size and flag arguments; the other fields pass just
        /// name, label and type.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
            System.Data.DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
            FieldsDescription.EntidadeId, System.Data.DbType.Int32);

        private readonly TableAdapterField m_DataInicial =
            new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);

        private readonly TableAdapterField m_DataFinal =
            new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);

        private readonly TableAdapterField m_DesconsiderarNotasCanceladas =
            new TableAdapterField(FieldsName.DesconsiderarNotasCanceladas,
                FieldsDescription.DesconsiderarNotasCanceladas,
                System.Data.DbType.Boolean);

        private readonly TableAdapterField m_TipoDeclaracaoServico = new TableAdapterField(
            FieldsName.TipoDeclaracaoServico, FieldsDescription.TipoDeclaracaoServico,
            System.Data.DbType.Int32);

        public DesScConfig() : base("DesScConfig", false)
        {
        }

        public DesScConfig(DesScConfig setting)
        {
            CopyBy(setting);
        }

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

        public bool DesconsiderarNotasCanceladas
        {
            get { return m_DesconsiderarNotasCanceladas.GetBoolean(); }
            set { m_DesconsiderarNotasCanceladas.Value = value; }
        }

        /// <summary>
        /// Raw int kept in the column; TipoDeclaracaoServicoEnum is the typed view of this same
        /// field.
        /// </summary>
        public int TipoDeclaracaoServico
        {
            get { return m_TipoDeclaracaoServico.GetInt32(); }
            set { m_TipoDeclaracaoServico.Value = value; }
        }

        /// <summary>
        /// The getter casts without checking, so an int that matches no enum member still returns
        /// an enum value without error.
        /// </summary>
        public TipoDeclaracaoServicoEnum TipoDeclaracaoServicoEnum
        {
            get { return (TipoDeclaracaoServicoEnum)TipoDeclaracaoServico; }
            // Writes through TipoDeclaracaoServico, so setting either property changes the one
            // stored field.
            set { TipoDeclaracaoServico = value.To<int>(); }
        }

        /// <summary>
        /// Column names handed to each field; renaming an entry changes the column that field maps
        /// to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DesconsiderarNotasCanceladas = "DesconsiderarNotasCanceladas";
            public static readonly string TipoDeclaracaoServico = "TipoDeclaracaoServico";
        }

        /// <summary>
        /// Display labels only; changing them does not affect the column mapping.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DesconsiderarNotasCanceladas = "Desconsiderar Notas Canceladas";
            public static readonly string TipoDeclaracaoServico = "Tipo Declaração Serviço";
        }
    }
}
