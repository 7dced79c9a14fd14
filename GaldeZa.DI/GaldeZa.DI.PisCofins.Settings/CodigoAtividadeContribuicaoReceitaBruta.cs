/*
 * Maps one row of the activity-code table, holding the code, description, NCM, rate and validity
 * start and end dates. Each public property reads or writes its own private TableAdapterField.
 * Column names are taken with nameof from the matching property names.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Código de atividade da contribuição previdenciária sobre a receita bruta (bloco P da EFD Contribuições):
    /// a alíquota e o NCM sujeitos, na vigência; as linhas vêm da planilha importada.
    /// </summary>
    public class CodigoAtividadeContribuicaoReceitaBruta : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// The table name is the class name through nameof, so renaming the class makes the
            /// adapter use another table.
            /// </summary>
            public static readonly string TableName = nameof(CodigoAtividadeContribuicaoReceitaBruta);
        }

        /// <summary>
        /// Each column name equals its property's name, so renaming a property also renames the
        /// column it reads and writes.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Codigo = nameof(CodigoAtividadeContribuicaoReceitaBruta.Codigo);
            public static readonly string Descricao = nameof(CodigoAtividadeContribuicaoReceitaBruta.Descricao);
            public static readonly string Ncm = nameof(CodigoAtividadeContribuicaoReceitaBruta.Ncm);
            public static readonly string Aliquota = nameof(CodigoAtividadeContribuicaoReceitaBruta.Aliquota);
            public static readonly string DataInicio = nameof(CodigoAtividadeContribuicaoReceitaBruta.DataInicio);
            public static readonly string DataFim = nameof(CodigoAtividadeContribuicaoReceitaBruta.DataFim);
        }

        /// <summary>
        /// Only Codigo is marked as key, so DataInicio and DataFim are not part of the key even
        /// though they carry the validity.
        /// </summary>
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, "Código da atividade", 8) { Key = true };
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, "Descrição", 4000);
        private readonly TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, "NCM", 10);
        private readonly TableAdapterField m_Aliquota = new TableAdapterField(FieldsName.Aliquota, "Alíquota", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, "Data de início", DbType.DateTime);
        private readonly TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, "Data de fim", DbType.DateTime);

        public CodigoAtividadeContribuicaoReceitaBruta() : base(Definition.TableName)
        {
        }

        public string Codigo { get => m_Codigo.GetString(); set => m_Codigo.Value = value; }
        public string Descricao { get => m_Descricao.GetString(); set => m_Descricao.Value = value; }
        public string Ncm { get => m_Ncm.GetString(); set => m_Ncm.Value = value; }
        public decimal Aliquota { get => m_Aliquota.GetDecimal(); set => m_Aliquota.Value = value; }
        public DateTime DataInicio { get => m_DataInicio.GetDateTime(); set => m_DataInicio.Value = value; }
        public DateTime DataFim { get => m_DataFim.GetDateTime(); set => m_DataFim.Value = value; }
    }
}
