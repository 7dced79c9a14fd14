/*
 * Carries the result of a Receita lookup for one CNPJ: trade name, situation and message in
 * TableAdapterField values, plus a list of Responsavel and a linked Entidade. The four scalar
 * properties read through GetString and write the field's Value. The list and Entidade are plain
 * auto-properties outside the adapter fields.
 */
using System.Collections.Generic;
using Obberel.DI;
using static System.String;

namespace GaldeZa.DI.Entidades.Assistente
{
    public class EntidadeDaReceita : TableAdapter
    {

        private readonly TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 18);
        private readonly TableAdapterField m_NomeFantasia = new TableAdapterField(FieldsName.NomeFantasia, FieldsDescription.NomeFantasia, 60);
        private readonly TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao, FieldsDescription.Situacao, 60);
        private readonly TableAdapterField m_Mensagem = new TableAdapterField(FieldsName.Mensagem, FieldsDescription.Mensagem, 200);
        public override void Create() {}

        public struct FieldsName
        {
            public static readonly string CNPJ = "CNPJ";
            public static readonly string NomeFantasia = "NomeFantasia";
            public static readonly string Situacao = "Situacao";
            public static readonly string Mensagem = "Mensagem";
        }

        public struct FieldsDescription
        {
            public static readonly string CNPJ = "CNPJ";
            public static readonly string NomeFantasia = "Nome Fantasia";
            /// <summary>
            /// The label keeps the accented spelling, while the column name stays unaccented.
            /// </summary>
            public static readonly string Situacao = "Situação";
            public static readonly string Mensagem = "Mensagem";
        }

        /// <summary>
        /// Null until a caller assigns a list; it is not one of the adapter fields.
        /// </summary>
        public List<Responsavel> Responsaveis { get; set; }
        public string CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }
        public string NomeFantasia
        {
            get { return m_NomeFantasia.GetString(); }
            set { m_NomeFantasia.Value = value; }
        }
        public string Situacao
        {
            get { return m_Situacao.GetString(); }
            set { m_Situacao.Value = value; }
        }

        public string Mensagem
        {
            get { return m_Mensagem.GetString(); }
            set { m_Mensagem.Value = value; }
        }

        /// <summary>
        /// Also a plain property, null unless set.
        /// </summary>
        public Entidade Entidade { get; set; }
    }
}
