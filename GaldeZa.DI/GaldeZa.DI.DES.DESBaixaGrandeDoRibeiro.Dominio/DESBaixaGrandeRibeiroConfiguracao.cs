/*
 * Maps one row of the configuration table for this DES to typed properties: the entity and the
 * start and end dates. The table and column names come from nameof, so they follow the C# names.
 * Each TableAdapterField pairs a name with a caption and a DbType, and each property reads or
 * writes the value of its field.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Dominio
{
    /// <summary>A configuração da DES de Baixa Grande do Ribeiro: a entidade e o período da declaração dos serviços tomados.</summary>
    public class DESBaixaGrandeRibeiroConfiguracao : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Because of nameof, renaming the class renames the table it maps. The table in the
            /// database must keep the same name.
            /// </summary>
            public static readonly string TableName = nameof(DESBaixaGrandeRibeiroConfiguracao);
        }

        public struct FieldsName
        {
            /// <summary>
            /// Each column name is the name of its property, so renaming a property also renames
            /// the column this class reads and writes.
            /// </summary>
            public static readonly string Id = nameof(DESBaixaGrandeRibeiroConfiguracao.Id);
            public static readonly string EntidadeId = nameof(DESBaixaGrandeRibeiroConfiguracao.EntidadeId);
            public static readonly string DataInicial = nameof(DESBaixaGrandeRibeiroConfiguracao.DataInicial);
            public static readonly string DataFinal = nameof(DESBaixaGrandeRibeiroConfiguracao.DataFinal);
        }

        /// <summary>
        /// The captions are given as literals here, because this class has no FieldsDescription
        /// struct like the other tables.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Código", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data Inicial", DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data Final", DbType.DateTime);

        public DESBaixaGrandeRibeiroConfiguracao() : base(Definition.TableName, false) { }

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }
    }
}
