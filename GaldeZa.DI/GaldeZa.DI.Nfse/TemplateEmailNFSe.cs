/*
 * Stores a named set of e-mail templates in the TemplateEmailNfse table: a subject and body for
 * authorization, a subject and body for cancellation, plus an Id and a creation date. Both
 * non-copy constructors set InicialValue, name Id as InicialFieldName and call ActiveEvents.
 * ActiveEvents attaches a single validator to both OnBeforeAdd and OnBeforeUpdate. That validator
 * throws on the first blank name, subject or body, with a Portuguese message naming what is
 * missing.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Nfse
{
    public class TemplateEmailNfse : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "TemplateEmailNfse";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NomeTemplate = "NomeTemplate";
            public static readonly string TituloDoEmailDeAutorizacao = "TituloDoEmailDeAutorizacao";
            public static readonly string CorpoDoEmailDeAutorizacao = "CorpoDoEmailDeAutorizacao";
            public static readonly string TituloDoEmailDeCancelamento = "TituloDoEmailDeCancelamento";
            public static readonly string CorpoDoEmailDeCancelamento = "CorpoDoEmailDeCancelamento";
            public static readonly string DataCriacao = "DataCriacao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string NomeTemplate = "Nome do Template";
            public static readonly string TituloDoEmailDeAutorizacao = "Titulo do E-mail de Autorização";
            public static readonly string CorpoDoEmailDeAutorizacao = "Corpo do E-mail de Autorização";
            public static readonly string TituloDoEmailDeCancelamento = "Titulo do E-mail de Cancelamento";
            public static readonly string CorpoDoEmailDeCancelamento = "Corpo do E-mail de Cancelamento";
            public static readonly string DataCriacao = "Data de Criação";
        }

        /// <summary>
        /// Integer Id column with size 11 and default 0. InicialFieldName points at this column in
        /// both constructors.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The number argument on these text fields sets their length: 100 for the name, 500 for
        /// subjects and 4000 for bodies. The validator checks only that they are not blank, not
        /// that they fit these lengths.
        /// </summary>
        readonly TableAdapterField m_NomeTemplate = new TableAdapterField(FieldsName.NomeTemplate, FieldsDescription.NomeTemplate, 100);
        readonly TableAdapterField m_TituloDoEmailDeAutorizacao = new TableAdapterField(FieldsName.TituloDoEmailDeAutorizacao, FieldsDescription.TituloDoEmailDeAutorizacao, 500);
        readonly TableAdapterField m_CorpoDoEmailDeAutorizacao = new TableAdapterField(FieldsName.CorpoDoEmailDeAutorizacao, FieldsDescription.CorpoDoEmailDeAutorizacao, 4000);
        readonly TableAdapterField m_TituloDoEmailDeCancelamento = new TableAdapterField(FieldsName.TituloDoEmailDeCancelamento, FieldsDescription.TituloDoEmailDeCancelamento, 500);
        readonly TableAdapterField m_CorpoDoEmailDeCancelamento = new TableAdapterField(FieldsName.CorpoDoEmailDeCancelamento, FieldsDescription.CorpoDoEmailDeCancelamento, 4000);
        /// <summary>
        /// DataCriacao is neither set nor validated in this class; its value comes from whoever
        /// fills the record.
        /// </summary>
        readonly TableAdapterField m_DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);

        public TemplateEmailNfse() : base(Definition.TableName)
        {
            InicialValue = true;
            InicialFieldName = FieldsName.Id;
            ActiveEvents();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but assigns DBName first so the record is
        /// tied to the given database name.
        /// </summary>
        public TemplateEmailNfse(string dbName) : base(Definition.TableName)
        {
            DBName = dbName;
            InicialValue = true;
            InicialFieldName = FieldsName.Id;
            ActiveEvents();
        }

        /// <summary>
        /// Hooks one handler to both events, so insert and update apply identical rules.
        /// </summary>
        void ActiveEvents()
        {
            OnBeforeAdd += TemplateEmail_OnBeforeSave;
            OnBeforeUpdate += TemplateEmail_OnBeforeSave;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first blank field throws. For example, a record
        /// missing both its name and its cancellation body reports only the name. Whitespace-only
        /// text counts as blank. Id and DataCriacao are not checked.
        /// </summary>
        public void TemplateEmail_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(NomeTemplate))
                throw new Exception("Informe o nome do template personalizado.");

            if (string.IsNullOrWhiteSpace(TituloDoEmailDeAutorizacao))
                throw new Exception("Informe o assunto do e-mail personalizado da autorização.");

            if (string.IsNullOrWhiteSpace(CorpoDoEmailDeAutorizacao))
                throw new Exception("Informe a mensagem do e-mail personalizada da autorização.");

            if (string.IsNullOrWhiteSpace(TituloDoEmailDeCancelamento))
                throw new Exception("Informe o assunto do e-mail personalizado do cancelamento.");

            if (string.IsNullOrWhiteSpace(CorpoDoEmailDeCancelamento))
                throw new Exception("Informe a mensagem do e-mail personalizada do cancelamento.");
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the copy is set up with its settings and
        /// validators before CopyBy runs; it never passes through the dbName constructor.
        /// </summary>
        public TemplateEmailNfse(TemplateEmailNfse pTemplateEmail) : this() { CopyBy(pTemplateEmail); }
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public string TituloDoEmailDeAutorizacao { get { return m_TituloDoEmailDeAutorizacao.GetString(); } set { m_TituloDoEmailDeAutorizacao.Value = value; } }
        public string NomeTemplate { get { return m_NomeTemplate.GetString(); } set { m_NomeTemplate.Value = value; } }
        public string TituloDoEmailDeCancelamento { get { return m_TituloDoEmailDeCancelamento.GetString(); } set { m_TituloDoEmailDeCancelamento.Value = value; } }
        public string CorpoDoEmailDeAutorizacao { get { return m_CorpoDoEmailDeAutorizacao.GetString(); } set { m_CorpoDoEmailDeAutorizacao.Value = value; } }
        public string CorpoDoEmailDeCancelamento { get { return m_CorpoDoEmailDeCancelamento.GetString(); } set { m_CorpoDoEmailDeCancelamento.Value = value; } }
        public DateTime DataCriacao { get { return m_DataCriacao.GetDateTime(); } set { m_DataCriacao.Value = value; } }

    }
}
