/*
 * Maps a two-column relation table, EntidadeResponsavel, that pairs an Entidade with a
 * Responsavel, both Int32, exposing each column as a typed property backed by a TableAdapterField.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using GaldeZa.DI;
using GaldeZa.DI.Dimensions;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
    public class EntidadeResponsavel : TableAdapter
    {
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32, 11, 0, true, false);
        private TableAdapterField m_Responsavel = new TableAdapterField(FieldsName.Responsavel, FieldsDescription.Responsavel, DbType.Int32, 11, 0, true, false);

        /// <summary>
        /// Every instance, copies included, asks the relation log service to create the log table
        /// for this adapter.
        /// </summary>
        public EntidadeResponsavel() : base("EntidadeResponsavel", false)
        {
            LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chaining to this() runs the log-table setup before CopyBy copies the column values from
        /// the given instance.
        /// </summary>
        public EntidadeResponsavel(EntidadeResponsavel pEntidadeResponsavel) : this() => CopyBy<EntidadeResponsavel>(pEntidadeResponsavel);

        #region Propriedades
        public int Entidade
        {
            // Reads the stored field value as Int32; the setter writes straight into the same
            // field.
            get => m_Entidade.GetInt32();
            set => m_Entidade.Value = value;
        }

        public int Responsavel
        {
            get => m_Responsavel.GetInt32();
            set => m_Responsavel.Value = value;
        }

        #endregion

        #region Nome e descrição dos campos
        /// <summary>
        /// These strings become the column names passed to the TableAdapterField constructors
        /// above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string Responsavel = "Responsavel";
        }

        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string Responsavel = "Responsavel";
        }
        #endregion
    }
}
