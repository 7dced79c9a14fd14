/*
 * Persisted row of a mandado or retificação linked to a DCI setting and invoice, with typed
 * properties over TableAdapterField columns. Tipo tells the kinds apart: DCISetting lists Tipo 0
 * as mandados judiciais and Tipo 1 as retificações. The IValidableItem members check required
 * values field by field and reject a second line with the same Modalidade and Descricao. Both
 * report through InvalideLineException with the field name involved.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DCI
{
    public class DCIMandadoRetificacao : TableAdapter, IValidableItem
    {
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_InvoiceID = new TableAdapterField(FieldsName.InvoiceID, FieldsDescription.InvoiceID, DbType.Int32);
        private TableAdapterField m_Modalidade = new TableAdapterField(FieldsName.Modalidade, FieldsDescription.Modalidade, 40);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 40);
        /// <summary>
        /// Decimal column declared with 15 and 2; ValidateField requires it to be above zero.
        /// </summary>
        private TableAdapterField m_Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 15, 2);
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, DbType.Int32);
        private TableAdapterField m_SettingId = new TableAdapterField(FieldsName.SettingId, FieldsDescription.SettingId, DbType.Int32);

        public const string TABLE_NAME = "DCIMandadoRetificacao";
        public DCIMandadoRetificacao() : base(TABLE_NAME, false)
        {

        }
        /// <summary>
        /// Column keys: the values passed to each TableAdapterField and used with Collumns[...]
        /// when building queries, as DCIStore does with SettingId.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string InvoiceID = "InvoiceID";
            public static readonly string Modalidade = "Modalidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string Valor = "Valor";
            public static readonly string Tipo = "Tipo";
            public static readonly string SettingId = "SettingId";
        }

        /// <summary>
        /// Human-readable labels; ValidateField builds its messages from these.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string InvoiceID = "Invoice ID";
            public static readonly string Modalidade = "Modalidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string Valor = "Valor";
            public static readonly string Tipo = "Tipo";
            public static readonly string SettingId = "SettingId";
        }
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public int InvoiceID
        {
            get { return m_InvoiceID.GetInt32(); }
            set { m_InvoiceID.Value = value; }
        }

        public string Modalidade
        {
            get { return m_Modalidade.GetString(); }
            set { m_Modalidade.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        public decimal Valor
        {
            get { return m_Valor.GetDecimal(); }
            set { m_Valor.Value = value; }
        }

        /// <summary>
        /// 0 and 1 are the values DCISetting filters on; other values appear in neither of its
        /// lists.
        /// </summary>
        public int Tipo
        {
            get { return m_Tipo.GetInt32(); }
            set { m_Tipo.Value = value; }
        }
        /// <summary>
        /// Checks only the named fields, in the given order, and stops at the first failure. Names
        /// other than Modalidade, Descricao and Valor pass with no check, and an empty list checks
        /// nothing.
        /// </summary>
        public void ValidateFields(List<string> fieldsNames)
        {
            foreach (var fieldName in fieldsNames)
            {
                ValidateField(fieldName);
            }
        }

        public int SettingId
        {
            get { return m_SettingId.GetInt32(); }
            set { m_SettingId.Value = value; }
        }

        private void ValidateField(string fieldName)
        {
            if (fieldName == FieldsName.Modalidade)
            {
                // Null and empty fail alike; text of only whitespace passes.
                if (string.IsNullOrEmpty(this.Modalidade))
                {
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Modalidade + " deve ser preenchido!");
                }
            }
            else if (fieldName == FieldsName.Descricao)
            {
                if (string.IsNullOrEmpty(this.Descricao))
                {
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Descricao + " deve ser preenchido!");
                }
            }
            else if (fieldName == FieldsName.Valor)
            {
                // Zero and negative values both fail, so Valor 0.00 throws.
                if (this.Valor <= 0)
                {
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Valor + " deve ser maior que zero!");
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is another type. String equality is exact
        /// and case-sensitive, so "A" and "a" differ. A match on both Modalidade and Descricao
        /// throws, reported against Descricao.
        /// </summary>
        public void CheckIfIsEqual(object obj)
        {
            var line = (DCIMandadoRetificacao)obj;
            if (line.Modalidade == this.Modalidade && line.Descricao == this.Descricao)
            {
                throw new InvalideLineException(FieldsName.Descricao, "Já existe uma linha com a mesma modalidade e descrição!");
            }
        }
    }
}
