/*
 * Maps one row of the PerfilContribuinteSef table, a taxpayer profile holding an entity, a
 * start-of-validity date and a set of integer indicator codes. Each public property reads from or
 * writes to its own TableAdapterField, which carries the column name and Portuguese caption from
 * the two nested structs. Four of the integer codes also have enum-typed properties that cast the
 * stored int back and forth, so both views share one field. Before the base class adds or updates
 * a row, ValidField runs and throws if the entity or the validity date is not acceptable, which
 * stops the save.
 */
using System;
using Obberel.DI;
using GaldeZa.DI.SEFII.TabelaExternas;
using TaxOne.Tipos;

namespace GaldeZa.DI.SEFII
{
    /// <summary>
    /// The base constructor receives false along with the table name, the same as DeidSended and
    /// unlike the lookup table class.
    /// </summary>
    public class PerfilContribuinteSef : TableAdapter
    {
        /// <summary>
        /// The table name is kept in a nested struct so callers can refer to it without creating an
        /// instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PerfilContribuinteSef";
        }

        /// <summary>
        /// Column keys; each TableAdapterField below is built from the matching entry here and in
        /// FieldsDescription, so renaming a key here changes the column the field binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntityId = "EntityId";
            public static readonly string EntityName = "EntityName";
            public static readonly string DateDuration = "DateDuration";
            public static readonly string IndEdId = "IndEdId";
            public static readonly string PrfIssId = "PrfIssId";
            public static readonly string PrfIcmsId = "PrfIcmsId";
            public static readonly string PrfRidf = "PrfRidf";
            public static readonly string PrfRudf = "PrfRudf";
            public static readonly string PrfLmc = "PrfLmc";
            public static readonly string PrfRv = "PrfRv";
            public static readonly string PrfRi = "PrfRi";
            public static readonly string IndEcId = "IndEcId";
            public static readonly string IndIss = "IndIss";
            public static readonly string IndIcms = "IndIcms";
            public static readonly string IndSt = "IndSt";
            public static readonly string IndAt = "IndAt";
            public static readonly string IndIpi = "IndIpi";
            public static readonly string IndRi = "IndRi";
            public static readonly string IndRt = "IndRt";
        }

        /// <summary>
        /// Human-readable Portuguese captions for the same columns, paired one to one with
        /// FieldsName by member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntityId = "Nº Entidade";
            public static readonly string EntityName = "Entidade";
            public static readonly string DateDuration = "Data Vigência";
            public static readonly string IndEdId = "Entrada de dados";
            public static readonly string PrfIssId = "Exigibilidade da escrituração Iss";
            public static readonly string PrfIcmsId = "Exigibilidade da escrituração do Icms";
            public static readonly string PrfRidf = "Exigibilidade do registro de impressão de documentos fiscais";
            public static readonly string PrfRudf = "Exigibilidade do registro de utilização de documentos fiscais";
            public static readonly string PrfLmc = "Exigibilidade do livro de movimentação de combustíveis";
            public static readonly string PrfRv = "Exigibilidade de registro de veículos";
            public static readonly string PrfRi = "Exigibilidade anual do registro de inventário";
            public static readonly string IndEcId = "Apresentação da escrituração contábil";
            public static readonly string IndIss = "Operação sujeitas ao Iss";
            public static readonly string IndIcms = "Operação sujeita ao Icms";
            public static readonly string IndSt = "Operação sujeita a subst. tributária do Icms, na condição de contribuinte-subst.";
            public static readonly string IndAt = "Operãção sujeita à antecipação tributária do Icms, nas entradas";
            public static readonly string IndIpi = "Operação sujeita so Ipi";
            public static readonly string IndRi = "Apresentação avulsa do registro de inventário";
            public static readonly string IndRt = "Operações sujeitas a retenção trib. do Iss, na condição de contribuinte-subst.";
        }

        /// <summary>
        /// The only field built with the extra arguments 10, 0, true, true; every other integer
        /// field uses the shorter three-argument form.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 10, 0, true, true);
        private TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, System.Data.DbType.Int32);
        /// <summary>
        /// Built with 200 in place of a DbType, the same pattern DeidSended uses for its string key
        /// field.
        /// </summary>
        private TableAdapterField m_EntityName = new TableAdapterField(FieldsName.EntityName, FieldsDescription.EntityName, 200);
        /// <summary>
        /// ValidField rejects DateTime.MinValue for this field, so a profile whose date was never
        /// set cannot be added or updated.
        /// </summary>
        private TableAdapterField m_DateDuration = new TableAdapterField(FieldsName.DateDuration, FieldsDescription.DateDuration, System.Data.DbType.DateTime);
        private TableAdapterField m_IndEdId = new TableAdapterField(FieldsName.IndEdId, FieldsDescription.IndEdId, System.Data.DbType.Int32);
        private TableAdapterField m_PrfIssId = new TableAdapterField(FieldsName.PrfIssId, FieldsDescription.PrfIssId, System.Data.DbType.Int32);
        private TableAdapterField m_PrfIcmsId = new TableAdapterField(FieldsName.PrfIcmsId, FieldsDescription.PrfIcmsId, System.Data.DbType.Int32);
        private TableAdapterField m_PrfRidf = new TableAdapterField(FieldsName.PrfRidf, FieldsDescription.PrfRidf, System.Data.DbType.Int32);
        private TableAdapterField m_PrfRudf = new TableAdapterField(FieldsName.PrfRudf, FieldsDescription.PrfRudf, System.Data.DbType.Int32);
        private TableAdapterField m_PrfLmc = new TableAdapterField(FieldsName.PrfLmc, FieldsDescription.PrfLmc, System.Data.DbType.Int32);
        private TableAdapterField m_PrfRv = new TableAdapterField(FieldsName.PrfRv, FieldsDescription.PrfRv, System.Data.DbType.Int32);
        private TableAdapterField m_PrfRi = new TableAdapterField(FieldsName.PrfRi, FieldsDescription.PrfRi, System.Data.DbType.Int32);
        private TableAdapterField m_IndEcId = new TableAdapterField(FieldsName.IndEcId, FieldsDescription.IndEcId, System.Data.DbType.Int32);
        private TableAdapterField m_IndIss = new TableAdapterField(FieldsName.IndIss, FieldsDescription.IndIss, System.Data.DbType.Int32);
        private TableAdapterField m_IndIcms = new TableAdapterField(FieldsName.IndIcms, FieldsDescription.IndIcms, System.Data.DbType.Int32);
        private TableAdapterField m_IndSt = new TableAdapterField(FieldsName.IndSt, FieldsDescription.IndSt, System.Data.DbType.Int32);
        private TableAdapterField m_IndAt = new TableAdapterField(FieldsName.IndAt, FieldsDescription.IndAt, System.Data.DbType.Int32);
        private TableAdapterField m_IndIpi = new TableAdapterField(FieldsName.IndIpi, FieldsDescription.IndIpi, System.Data.DbType.Int32);
        private TableAdapterField m_IndRi = new TableAdapterField(FieldsName.IndRi, FieldsDescription.IndRi, System.Data.DbType.Int32);
        private TableAdapterField m_IndRt = new TableAdapterField(FieldsName.IndRt, FieldsDescription.IndRt, System.Data.DbType.Int32);

        /// <summary>
        /// Both validation handlers are wired in this constructor, so instances built through the
        /// copy constructor get them too.
        /// </summary>
        public PerfilContribuinteSef() : base(Definition.TableName, false)
        {
            OnBeforeAdd += PerfilContribuinteSef_OnBeforeAdd;
            // This subscription is to OnBeforeUpdate, so the handler runs before the update is
            // written even though its name says after.
            OnBeforeUpdate += PerfilContribuinteSef_OnAfterUpdate;
        }

        /// <summary>
        /// Runs this() first so the validation handlers exist before CopyBy copies the other
        /// profile's values.
        /// </summary>
        public PerfilContribuinteSef(PerfilContribuinteSef perfilContribuinte) : this()
        {
            CopyBy(perfilContribuinte);
        }

        /// <summary>
        /// Throwing from this handler is what blocks the update; the exception is left to reach the
        /// caller.
        /// </summary>
        private void PerfilContribuinteSef_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        private void PerfilContribuinteSef_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        /// <summary>
        /// Shared by the add and update paths; checks run in order, so a row missing both values
        /// reports the entity error first.
        /// </summary>
        private void ValidField()
        {
            // Zero is treated as blank; any non-zero entity number passes, negatives included.
            if (EntityId == 0)
            {
                throw new Exception("O campo [Entidade] não pode ficar em branco");
            }

            // The date must be the first day of its month: a date on the 15th fails, one on the
            // 1st of any month passes, and the time of day is not checked.
            if (DateDuration == DateTime.MinValue || DateDuration.Day != 1)
            {
                throw new Exception("O campo [Data vigência] não pode ficar em branco e deve ser " +
                                    "sempre o primeiro dia do mês de referência");
            }
        }

        /// <summary>
        /// Every accessor delegates to its TableAdapterField, so the value lives in the field
        /// object and not in a backing variable of this class.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntityId { get => m_EntityId.GetInt32(); set => m_EntityId.Value = value; }
        public string EntityName { get => m_EntityName.GetString(); set => m_EntityName.Value = value; }
        public DateTime DateDuration { get => m_DateDuration.GetDateTime(); set => m_DateDuration.Value = value; }
        public int IndEdId { get => m_IndEdId.GetInt32(); set => m_IndEdId.Value = value; }

        /// <summary>
        /// Enum view over IndEdId; reading and writing it changes the same stored column as the int
        /// property.
        /// </summary>
        public IndicadorEntradaDadosEnum IndicadorEntradaDados
        {
            // A plain cast with no range check, so a stored int that matches no enum member comes
            // back as an undefined enum value instead of failing.
            get => (IndicadorEntradaDadosEnum)IndEdId;
            // Writes through IndEdId, so the value goes into the same field as a direct int
            // assignment.
            set => IndEdId = value.To<int>();
        }

        public int PrfIssId { get => m_PrfIssId.GetInt32(); set => m_PrfIssId.Value = value; }

        public IndicadorExigibilidadeEscrituracaoIssEnum IndicadorExigibilidadeEscrituracaoIss
        {
            get => (IndicadorExigibilidadeEscrituracaoIssEnum)PrfIssId;
            set => PrfIssId = value.To<int>();
        }

        public int PrfIcmsId { get => m_PrfIcmsId.GetInt32(); set => m_PrfIcmsId.Value = value; }

        public IndicadorExigibilidadeEscrituracaoIcmsEnum IndicadorExigibilidadeEscrituracaoIcms
        {
            get => (IndicadorExigibilidadeEscrituracaoIcmsEnum)PrfIcmsId;
            set => PrfIcmsId = value.To<int>();
        }

        /// <summary>
        /// These five profile codes and the indicator ints below have no enum wrapper; callers work
        /// with the raw integers.
        /// </summary>
        public int PrfRidf { get => m_PrfRidf.GetInt32(); set => m_PrfRidf.Value = value; }
        public int PrfRudf { get => m_PrfRudf.GetInt32(); set => m_PrfRudf.Value = value; }
        public int PrfLmc { get => m_PrfLmc.GetInt32(); set => m_PrfLmc.Value = value; }
        public int PrfRv { get => m_PrfRv.GetInt32(); set => m_PrfRv.Value = value; }
        public int PrfRi { get => m_PrfRi.GetInt32(); set => m_PrfRi.Value = value; }
        public int IndEcId { get => m_IndEcId.GetInt32(); set => m_IndEcId.Value = value; }

        public IndicadorApresentacaoEscrituralContabilEnum IndicadorApresentacaoEscrituralContabil
        {
            get => (IndicadorApresentacaoEscrituralContabilEnum)IndEcId;
            set => IndEcId = value.To<int>();
        }

        /// <summary>
        /// Plain integer indicators with no range checks or validation; any int value is stored as
        /// given.
        /// </summary>
        public int IndIss { get => m_IndIss.GetInt32(); set => m_IndIss.Value = value; }
        public int IndIcms { get => m_IndIcms.GetInt32(); set => m_IndIcms.Value = value; }
        public int IndSt { get => m_IndSt.GetInt32(); set => m_IndSt.Value = value; }
        public int IndAt { get => m_IndAt.GetInt32(); set => m_IndAt.Value = value; }
        public int IndIpi { get => m_IndIpi.GetInt32(); set => m_IndIpi.Value = value; }
        public int IndRi { get => m_IndRi.GetInt32(); set => m_IndRi.Value = value; }
        public int IndRt { get => m_IndRt.GetInt32(); set => m_IndRt.Value = value; }
    }
}
