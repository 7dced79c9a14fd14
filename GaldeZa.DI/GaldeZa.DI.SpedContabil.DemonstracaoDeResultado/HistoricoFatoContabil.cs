/*
 * Maps the HistoricoFatoContabil table, a simple code-and-description list. Its key is a string of
 * up to 30 characters, and its description is a string of up to 100 characters.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class HistoricoFatoContabil : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "HistoricoFatoContabil";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descrição";
        }

        /// <summary>
        /// Unlike the integer keys in the other tables here, this key is DbType.String, size 30.
        /// </summary>
        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 30, 0, true, false);

        private readonly TableAdapterField m_Descricao
            = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);

        public HistoricoFatoContabil() : base(Definition.TableName, false)
        {
        }

        public string Id
        {
            get => m_Id.GetString();
            set => m_Id.Value = value;
        }

        public string Descricao
        {
            get => m_Descricao.GetString();
            set => m_Descricao.Value = value;
        }
    }
}
