/*
 * Maps one row of the CartoesCredito table, which ties a business partner (code, name, CNPJ) and
 * an entity to a credit card and to four lookup codes: operation type, modality, integration type
 * and card brand. Each column lives in a TableAdapterField built from the FieldsName and
 * FieldsDescription constants. The public properties only read and write those fields. Each lookup
 * column is exposed twice, once as a raw int and once cast to its enum, and both views share the
 * same field.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.CartoesDeCredito
{
    public class CartoesCredito : TableAdapter
    {
        /// <summary>
        /// Only the Id field is built with the longer constructor: Int32 with 11 and 0 followed by
        /// two true flags. The other Int32 columns take only the type, and the string columns take
        /// a single length instead of a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 100);
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 100);
        /// <summary>
        /// The CNPJ column holds up to 18 characters.
        /// </summary>
        private readonly TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 18);
        private readonly TableAdapterField m_CreditCardId = new TableAdapterField(FieldsName.CreditCardId, FieldsDescription.CreditCardId, DbType.Int32);
        private readonly TableAdapterField m_CreditCardName = new TableAdapterField(FieldsName.CreditCardName, FieldsDescription.CreditCardName, 100);
        private readonly TableAdapterField m_TipoOperacaoId = new TableAdapterField(FieldsName.TipoOperacaoId, FieldsDescription.TipoOperacaoId, DbType.Int32);
        private readonly TableAdapterField m_ModalidadeId = new TableAdapterField(FieldsName.ModalidadeId, FieldsDescription.ModalidadeId, DbType.Int32);
        private readonly TableAdapterField m_TipoIntegracaoId = new TableAdapterField(FieldsName.TipoIntegracaoId, FieldsDescription.TipoIntegracaoId, DbType.Int32);
        private readonly TableAdapterField m_BandeiraOperadoraId = new TableAdapterField(FieldsName.BandeiraOperadoraId, FieldsDescription.BandeiraOperadoraId, DbType.Int32);

        /// <summary>
        /// Passes the table name from Definition and false to the base. Every field above is
        /// already initialised by then, because field initialisers run before the base constructor.
        /// </summary>
        public CartoesCredito()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and all field objects
        /// exist before CopyBy fills them from the source row.
        /// </summary>
        public CartoesCredito(CartoesCredito pCartoesCredito)
            : this()
        {
            CopyBy(pCartoesCredito);
        }

        /// <summary>
        /// Each property reads through the field's GetInt32 or GetString and writes by assigning
        /// Value, so no value is cached in this class.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string CardCode { get { return m_CardCode.GetString(); } set { m_CardCode.Value = value; } }
        public string CardName { get { return m_CardName.GetString(); } set { m_CardName.Value = value; } }
        public string Cnpj { get { return m_Cnpj.GetString(); } set { m_Cnpj.Value = value; } }
        public int CreditCardId { get { return m_CreditCardId.GetInt32(); } set { m_CreditCardId.Value = value; } }
        public string CreditCardName { get { return m_CreditCardName.GetString(); } set { m_CreditCardName.Value = value; } }
        public int TipoOperacaoId { get { return m_TipoOperacaoId.GetInt32(); } set { m_TipoOperacaoId.Value = value; } }
        /// <summary>
        /// Shares m_TipoOperacaoId with TipoOperacaoId. The getter casts the stored int to
        /// TipoDeOperacaoEnum and the setter stores the enum's int, so setting either property
        /// changes what both return.
        /// </summary>
        public TipoDeOperacaoEnum CartoesCreditoTipoOperacaoEnum { get { return (TipoDeOperacaoEnum)m_TipoOperacaoId.GetInt32(); } set { m_TipoOperacaoId.Value = (int)value; } }
        public int ModalidadeId { get { return m_ModalidadeId.GetInt32(); } set { m_ModalidadeId.Value = value; } }
        /// <summary>
        /// Same storage as ModalidadeId. Setting this to CartoesCreditoModalidadeEnum.Credito
        /// writes that member's int into m_ModalidadeId, and ModalidadeId then returns the same
        /// number.
        /// </summary>
        public CartoesCreditoModalidadeEnum CartoesCreditoModalidadeEnum { get { return (CartoesCreditoModalidadeEnum)m_ModalidadeId.GetInt32(); } set { m_ModalidadeId.Value = (int)value; } }

        public int TipoIntegracaoId { get { return m_TipoIntegracaoId.GetInt32(); } set { m_TipoIntegracaoId.Value = value; } }
        /// <summary>
        /// Same storage as TipoIntegracaoId. An int that matches no enum member is still cast
        /// without error and comes back as an unnamed enum value.
        /// </summary>
        public CartoesCreditoTipoIntegracaoEnum CartoesCreditoTipoIntegracaoEnum { get { return (CartoesCreditoTipoIntegracaoEnum)m_TipoIntegracaoId.GetInt32(); } set { m_TipoIntegracaoId.Value = (int)value; } }

        public int BandeiraOperadoraId { get { return m_BandeiraOperadoraId.GetInt32(); } set { m_BandeiraOperadoraId.Value = value; } }
        /// <summary>
        /// Same storage as BandeiraOperadoraId, cast to the brand enum whose labels
        /// CartoesCreditoBandeira supplies.
        /// </summary>
        public CartoesCreditoBandeiraEnum CartoesCreditoBandeiraEnum { get { return (CartoesCreditoBandeiraEnum)m_BandeiraOperadoraId.GetInt32(); } set { m_BandeiraOperadoraId.Value = (int)value; } }

        /// <summary>
        /// Holds the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CartoesCredito";
        }

        /// <summary>
        /// Column names, passed as the first argument of each TableAdapterField above. Renaming one
        /// here changes the column the field maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string CreditCardId = "CreditCardId";
            public static readonly string CreditCardName = "CreditCardName";
            public static readonly string ModalidadeId = "ModalidadeId";
            public static readonly string TipoIntegracaoId = "TipoIntegracaoId";
            public static readonly string BandeiraOperadoraId = "BandeiraOperadoraId";
            public static readonly string TipoOperacaoId = "TipoOperacaoId";
        }

        /// <summary>
        /// Human-readable labels, passed as the second argument of each field. They are Portuguese
        /// display text, not column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string CardCode = "Código Parceiro de Negócios";
            public static readonly string CardName = "Nome Parceiro de Negócios";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string CreditCardId = "Cartão de Crédito Código";
            public static readonly string CreditCardName = "Cartão de Crédito Nome";
            public static readonly string ModalidadeId = "Modalidade";
            public static readonly string TipoIntegracaoId = "Tipo de Integração para pagamento";
            public static readonly string BandeiraOperadoraId = "Bandeira da operadora do cartão";
            public static readonly string TipoOperacaoId = "Tipo da Operação";
        }
    }
}
