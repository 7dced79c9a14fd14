/*
 * Table adapter for ImpostoRecolhimento rows. Each row carries integer ImpostoId and EntidadeId
 * columns and text columns for Entidade, CodigoRecolhimento, DiasVencimento, Estado, three
 * CodigoReceita variants and DiasVencimentoSubstituto. All values pass through TableAdapterField
 * members built from the FieldsName and FieldsDescription structs, and the properties only read
 * and write those fields. ValidateFields holds the blank checks for CodigoRecolhimento and
 * DiasVencimento.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Impostos
{
    public class ImpostoRecolhimento : TableAdapter
    {
        /// <summary>
        /// The fields are readonly, which fixes each field object for the life of the instance;
        /// their Value still changes through the property setters.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_ImpostoId = new TableAdapterField(FieldsName.ImpostoId, FieldsDescription.ImpostoId, DbType.Int32);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Entidade is a separate text column next to EntidadeId, and setting one does not update
        /// the other.
        /// </summary>
        readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, 100);
        readonly TableAdapterField m_CodigoRecolhimento = new TableAdapterField(FieldsName.CodigoRecolhimento, FieldsDescription.CodigoRecolhimento, 3);
        /// <summary>
        /// DiasVencimento and DiasVencimentoSubstituto are text fields, so callers must parse them
        /// before any date arithmetic, and this class does not reject a non-numeric value.
        /// </summary>
        readonly TableAdapterField m_DiasVencimento = new TableAdapterField(FieldsName.DiasVencimento, FieldsDescription.DiasVencimento, 4);
        readonly TableAdapterField m_Estado = new TableAdapterField(FieldsName.Estado, FieldsDescription.Estado, 2);
        readonly TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 30);
        readonly TableAdapterField m_CodigoReceitaSubstituto = new TableAdapterField(FieldsName.CodigoReceitaSubstituto, FieldsDescription.CodigoReceitaSubstituto, 30);
        readonly TableAdapterField m_DiasVencimentoSubstituto = new TableAdapterField(FieldsName.DiasVencimentoSubstituto, FieldsDescription.DiasVencimentoSubstituto, 4);
        readonly TableAdapterField m_CodigoReceitaSubstituido = new TableAdapterField(FieldsName.CodigoReceitaSubstituido, FieldsDescription.CodigoReceitaSubstituido, 30);


        /// <summary>
        /// Passes true as the second base argument, as ImpostoAccount does.
        /// </summary>
        public ImpostoRecolhimento()
            : base(Definition.TableName, true)
        {
            OnBeforeAdd += ImpostoRecolhimento_OnBeforeAdd;
        }

        private void ImpostoRecolhimento_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// CodigoRecolhimento fails only when GetString returns null, so an empty string passes,
        /// while DiasVencimento fails on both null and empty. The checks run in that order, so when
        /// both are blank the CodigoRecolhimento message is the one raised.
        /// </summary>
        private void ValidateFields()
        {
            if (CodigoRecolhimento == null)
                throw new System.Exception("O campo [Código do Recolhimento] não pode ficar em branco");

            if(string.IsNullOrEmpty(DiasVencimento))
                throw new System.Exception("O campo [Dias de Vencimento] não pode ficar em branco");
        }

        /// <summary>
        /// Each getter converts through GetInt32 or GetString, and each setter writes Value
        /// directly with no validation.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int ImpostoId
        {
            get { return m_ImpostoId.GetInt32(); }
            set { m_ImpostoId.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public string Entidade
        {
            get { return m_Entidade.GetString(); }
            set { m_Entidade.Value = value; }
        }
        public string CodigoRecolhimento
        {
            get { return m_CodigoRecolhimento.GetString(); }
            set { m_CodigoRecolhimento.Value = value; }
        }
        public string DiasVencimento
        {
            get { return m_DiasVencimento.GetString(); }
            set { m_DiasVencimento.Value = value; }
        }
        public string Estado
        {
            get { return m_Estado.GetString(); }
            set { m_Estado.Value = value; }
        }
        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }
        /// <summary>
        /// CodigoReceitaSubstituto and CodigoReceitaSubstituido are distinct columns with
        /// near-identical names, so check FieldsName when mapping them.
        /// </summary>
        public string CodigoReceitaSubstituto
        {
            get { return m_CodigoReceitaSubstituto.GetString(); }
            set { m_CodigoReceitaSubstituto.Value = value; }
        }
        public string DiasVencimentoSubstituto
        {
            get { return m_DiasVencimentoSubstituto.GetString(); }
            set { m_DiasVencimentoSubstituto.Value = value; }
        }
        public string CodigoReceitaSubstituido
        {
            get { return m_CodigoReceitaSubstituido.GetString(); }
            set { m_CodigoReceitaSubstituido.Value = value; }
        }
        #region Defines
        public struct Definition
        {
            public static readonly string TableName = "ImpostoRecolhimento";
        }
        /// <summary>
        /// These values are the column names handed to each field; FieldsDescription holds the
        /// matching labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ImpostoId = "ImpostoId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Entidade = "Entidade";
            public static readonly string CodigoRecolhimento = "CodigoRecolhimento";
            public static readonly string DiasVencimento = "DiasVencimento";
            public static readonly string Estado = "Estado";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string CodigoReceitaSubstituto = "CodigoReceitaSubstituto";
            public static readonly string DiasVencimentoSubstituto = "DiasVencimentoSubstituto";
            public static readonly string CodigoReceitaSubstituido = "CodigoReceitaSubstituido";

        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ImpostoId = "Imposto";
            public static readonly string EntidadeId = "N° Entidade";
            public static readonly string Entidade = "Entidade";
            public static readonly string CodigoRecolhimento = "Código do Recolhimento";
            public static readonly string DiasVencimento = "Dias de Vencimento";
            public static readonly string Estado = "Estado";
            public static readonly string CodigoReceita = "Código de Receita";
            public static readonly string CodigoReceitaSubstituto = "Código de Receita Substituto";
            public static readonly string DiasVencimentoSubstituto = "Dias de Vencimento Substituto";
            public static readonly string CodigoReceitaSubstituido = "Código de Receita Substituído";
        }
        #endregion
    }
}
