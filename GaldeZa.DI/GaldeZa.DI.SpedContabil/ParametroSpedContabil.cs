/*
 * Maps one row of the ParametroSpedContabil table to typed properties and keeps two child
 * collections, detail rows and auditor rows, in step with it. Each scalar property reads and
 * writes a TableAdapterField, and the enum properties are casts over the stored integer ids.
 * Events registered in the constructor hook the parent's add, update and remove. After an add or
 * update, each child in the lists is written according to its own state. After a remove, the
 * children are reloaded from the database and each one is removed. Children only take part in a
 * save if they are in the lists at that moment, so FillLines or manual filling has to come first.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedContabil
{
    public class ParametroSpedContabil : TableAdapter
    {
        /// <summary>
        /// This is the primary key column. GetByKey, FillLines and every child save use this value.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        TableAdapterField m_Ano = new TableAdapterField(FieldsName.Ano, null, 4);
        /// <summary>
        /// These hold the balance model id and the income-statement model id. In RegistroJ005 a
        /// zero here turns off the block J records that depend on that model, and zero in both
        /// turns off J005 entirely.
        /// </summary>
        TableAdapterField m_IDBalanco = new TableAdapterField(FieldsName.IDBalanco, null, DbType.Int32);
        TableAdapterField m_IDDre = new TableAdapterField(FieldsName.IDDRE, null, DbType.Int32);
        TableAdapterField m_IndicadorSituacaoEsp = new TableAdapterField(FieldsName.IndicadorSituacaoEsp, null, 2);
        TableAdapterField m_CodEntRef = new TableAdapterField(FieldsName.CodEntRef, null, 3);
        TableAdapterField m_CodInscricaoCadastral = new TableAdapterField(FieldsName.CodInscricaoCadastral, null, 50);

        TableAdapterField m_IndSitIniPeriodo = new TableAdapterField(FieldsName.IndSitIniPeriodoId, null, DbType.Int32);
        TableAdapterField m_IndPossuiNire = new TableAdapterField(FieldsName.IndPossuiNire, null, DbType.Boolean);
        TableAdapterField m_IndFinalidadeEscrit = new TableAdapterField(FieldsName.IndFinalidadeEscritId, null, DbType.Int32);
        TableAdapterField m_CodHash = new TableAdapterField(FieldsName.CodHash, null, 40);
        TableAdapterField m_NireSubstituida = new TableAdapterField(FieldsName.NireSubstituida, null, 11);
        TableAdapterField m_IndEmpresaGrandePorte = new TableAdapterField(FieldsName.IndEmpresaGrandePorte, null, DbType.Boolean);
        TableAdapterField m_TipoECDId = new TableAdapterField(FieldsName.TipoECDId, null, DbType.Int32);
        TableAdapterField m_CodSCP = new TableAdapterField(FieldsName.CodSCP, null, 14);
        TableAdapterField m_TipoPlanoReferencialId = new TableAdapterField(FieldsName.TipoPlanoReferencialId, null, DbType.Int32);
        TableAdapterField m_ConglomeradosEconomicos = new TableAdapterField(FieldsName.ConglomeradosEconomicos, null, DbType.Boolean);
        TableAdapterField m_EscrituracaoDesentralizada = new TableAdapterField(FieldsName.EscrituracaoDesentralizada, null, DbType.Boolean);
        TableAdapterField m_HouveMudancaPlanoContas = new TableAdapterField(FieldsName.HouveMudancaPlanoContas, null, DbType.Boolean);
        TableAdapterField m_TrazerSaldoDeExercicioAnteriorDre = new TableAdapterField(FieldsName.TrazerSaldoDeExercicioAnteriorDre, null, DbType.Boolean);
        /// <summary>
        /// RegistroJ005 reads this to let the final period of the book be written without a closing
        /// entry.
        /// </summary>
        TableAdapterField m_SemTransacoesDeResultado = new TableAdapterField(FieldsName.SemTransacoesDeResultado, null, DbType.Boolean);

        public ParametroSpedContabil() : base("ParametroSpedContabil")
        {
            // The lists start empty rather than null, so SaveLines can run on a new object that
            // never called FillLines.
            ParametroSpedContabilDetalhes = new List<ParametroSpedContabilDetalhes>();
            ParametroSpedContabilAuditores = new List<ParametroSpedContabilAuditores>();
            // These after-events make the child tables follow the parent's saves. Without them,
            // adding, updating or removing the parent would leave the detail and auditor rows
            // untouched.
            this.OnAfterAdd += ParametroSpedContabil_OnAfterAdd;
            this.OnAfterUpdate += ParametroSpedContabil_OnAfterUpdate;
            this.OnAfterRemove += ParametroSpedContabil_OnAfterRemove;
        }

        void ParametroSpedContabil_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            // This runs after the parent is removed, so the children are deleted after the parent,
            // not before.
            RemoveLines();
        }

        private void RemoveLines()
        {
            // The lists are reloaded from the database first and replace whatever was in memory.
            // That way every stored child of this ID is removed, including ones that were never
            // loaded.
            FillLines();
            foreach (var spedContabilDetalhes in ParametroSpedContabilDetalhes)
            {
                spedContabilDetalhes.Remove();
            }
            foreach (var spedContabilAuditor in ParametroSpedContabilAuditores)
            {
                spedContabilAuditor.Remove();
            }
        }

        /// <summary>
        /// Update and add share SaveLines, so a child in the New state is added even when the
        /// parent is only updated.
        /// </summary>
        void ParametroSpedContabil_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        void ParametroSpedContabil_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        private void SaveLines()
        {
            // Each child is handled according to its own state, and children in any other state
            // are skipped. The parent ID is stamped before each call so that new rows point to
            // this parameter.
            foreach (var spedContabilDetalhe in ParametroSpedContabilDetalhes)
            {
                switch (spedContabilDetalhe.StateRecord)
                {
                    // This runs after the parent's add, so ID holds whatever value the parent has
                    // once the add has finished.
                    case eState.New:
                        spedContabilDetalhe.ParametroSpedContabilID = this.ID;
                        spedContabilDetalhe.Add();
                        break;
                    case eState.Modified:
                        spedContabilDetalhe.ParametroSpedContabilID = this.ID;
                        spedContabilDetalhe.Update();
                        break;
                    case eState.Remove:
                        spedContabilDetalhe.ParametroSpedContabilID = this.ID;
                        spedContabilDetalhe.Remove();
                        break;
                }
            }
            // Auditors are handled by state exactly as details are.
            foreach (var spedContabilAuditor in ParametroSpedContabilAuditores)
            {
                switch (spedContabilAuditor.StateRecord)
                {
                    case eState.New:
                        spedContabilAuditor.ParametroSpedContabilID = this.ID;
                        spedContabilAuditor.Add();
                        break;
                    case eState.Modified:
                        spedContabilAuditor.ParametroSpedContabilID = this.ID;
                        spedContabilAuditor.Update();
                        break;
                    case eState.Remove:
                        spedContabilAuditor.ParametroSpedContabilID = this.ID;
                        spedContabilAuditor.Remove();
                        break;
                }
            }
        }

        /// <summary>
        /// Both lists are replaced with the rows stored for the current ID, and any unsaved changes
        /// in the old lists are discarded.
        /// </summary>
        public void FillLines()
        {
            ParametroSpedContabilDetalhes spedContabilDetalhes = DBTaxOne.CreateObject<ParametroSpedContabilDetalhes>();
            ParametroSpedContabilAuditores spedContabilAuditores = DBTaxOne.CreateObject<ParametroSpedContabilAuditores>();

            // Both lookups filter only on the parent ID column, so ID must be set, for example by
            // GetByKey, before this is called.
            this.ParametroSpedContabilDetalhes = spedContabilDetalhes.GetByParametroSpedContabilID(this.ID);
            this.ParametroSpedContabilAuditores = spedContabilAuditores.GetByParametroSpedContabilID(this.ID);
        }


        /// <summary>
        /// Setting ID alone loads nothing; GetByKey(int) and FillLines read it afterwards.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }




        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public string Ano
        {
            get { return m_Ano.GetString(); }
            set { m_Ano.Value = value; }
        }

        public int IDBalanco
        {
            get { return m_IDBalanco.GetInt32(); }
            set { m_IDBalanco.Value = value; }
        }

        public int IDDre
        {
            get { return m_IDDre.GetInt32(); }
            set { m_IDDre.Value = value; }
        }

        public string IndicadorSituacaoEsp
        {
            get { return m_IndicadorSituacaoEsp.GetString(); }
            set { m_IndicadorSituacaoEsp.Value = value; }
        }

        public string CodEntRef
        {
            get { return m_CodEntRef.GetString(); }
            set { m_CodEntRef.Value = value; }
        }

        public string CodInscricaoCadastral
        {
            get { return m_CodInscricaoCadastral.GetString(); }
            set { m_CodInscricaoCadastral.Value = value; }
        }

        public int IndSitIniPeriodoId
        {
            get { return m_IndSitIniPeriodo.GetInt32(); }
            set { m_IndSitIniPeriodo.Value = value; }
        }

        public SituacaoInicioPeriodoEnum SituacaoInicioPeriodoEnum
        {
            // This is a plain cast, so a stored number with no matching enum member comes back as
            // an unnamed enum value rather than failing.
            get { return (SituacaoInicioPeriodoEnum)IndSitIniPeriodoId; }
            // The enum's number is stored in IndSitIniPeriodoId, so the enum and id properties
            // always read the same column.
            set { IndSitIniPeriodoId = value.To<int>(); }
        }

        public bool IndPossuiNire
        {
            get { return m_IndPossuiNire.GetBoolean(); }
            set { m_IndPossuiNire.Value = value; }
        }

        public int IndFinalidadeEscritId
        {
            get { return m_IndFinalidadeEscrit.GetInt32(); }
            set { m_IndFinalidadeEscrit.Value = value; }
        }

        public IndicadorFinalidadeEscrituracaoEnum IndicadorFinalidadeEscrituracaoEnum
        {
            // Same cast pattern as SituacaoInicioPeriodoEnum, over IndFinalidadeEscritId.
            get { return (IndicadorFinalidadeEscrituracaoEnum)IndFinalidadeEscritId; }
            set { IndFinalidadeEscritId = value.To<int>(); }
        }

        public string CodHash
        {
            get { return m_CodHash.GetString(); }
            set { m_CodHash.Value = value; }
        }

        public string NireSubstituida
        {
            get { return m_NireSubstituida.GetString(); }
            set { m_NireSubstituida.Value = value; }
        }

        public bool IndEmpresaGrandePorte
        {
            get { return m_IndEmpresaGrandePorte.GetBoolean(); }
            set { m_IndEmpresaGrandePorte.Value = value; }
        }

        public int TipoECDId
        {
            get { return m_TipoECDId.GetInt32(); }
            set { m_TipoECDId.Value = value; }
        }

        public TipoECDEnum TipoECDEnum
        {
            // Same cast pattern, over TipoECDId.
            get { return (TipoECDEnum)TipoECDId; }
            set { TipoECDId = value.To<int>(); }
        }

        public string CodSCP
        {
            get { return m_CodSCP.GetString(); }
            set { m_CodSCP.Value = value; }
        }

        public bool ConglomeradosEconomicos
        {
            get { return m_ConglomeradosEconomicos.GetBool(); }
            set { m_ConglomeradosEconomicos.Value = value; }
        }

        public bool EscrituracaoDesentralizada
        {
            get { return m_EscrituracaoDesentralizada.GetBool(); }
            set { m_EscrituracaoDesentralizada.Value = value; }
        }

        public bool HouveMudancaPlanoContas
        {
            get { return m_HouveMudancaPlanoContas.GetBool(); }
            set { m_HouveMudancaPlanoContas.Value = value; }
        }

        public bool TrazerSaldoDeExercicioAnteriorDre
        {
            get { return m_TrazerSaldoDeExercicioAnteriorDre.GetBool(); }
            set { m_TrazerSaldoDeExercicioAnteriorDre.Value = value; }
        }

        public bool SemTransacoesDeResultado
        {
            get { return m_SemTransacoesDeResultado.GetBool(); }
            set { m_SemTransacoesDeResultado.Value = value; }
        }

        public int TipoPlanoRefencialId
        {
            get { return m_TipoPlanoReferencialId.GetInt32(); }
            set { m_TipoPlanoReferencialId.Value = value; }
        }

        public TipoPlanoReferencialEnum TipoPlanoReferencialEnum
        {
            // Same cast pattern, over TipoPlanoRefencialId, which reads the TipoPlanoReferencialId
            // column.
            get { return (TipoPlanoReferencialEnum)TipoPlanoRefencialId; }
            set { TipoPlanoRefencialId = value.To<int>(); }
        }

        /// <summary>
        /// FillLines fills these lists and SaveLines writes them. Replacing a list object discards
        /// whatever was pending in the old one.
        /// </summary>
        public List<ParametroSpedContabilDetalhes> ParametroSpedContabilDetalhes { get; set; }
        public List<ParametroSpedContabilAuditores> ParametroSpedContabilAuditores { get; set; }


        public List<ParametroSpedContabil> GetAll()
        {
            // Loads every row of the table, with no filter, into new instances.
            return FillCollection<ParametroSpedContabil>(GetData().Rows);
        }
        /// <summary>
        /// Looks the entity up by key on every read; the result is not cached.
        /// </summary>
        public Entidade ObterEntidade => DBTaxOne.GetByKey<Entidade>(Entidade);

        public bool GetByKey(int pID)
        {
            // The key is assigned first so the inherited GetByKey works from it, and its result is
            // passed through unchanged.
            this.ID = pID;
            return GetByKey();
        }

        /// <summary>
        /// These are the column names used to build the fields above. Changing one changes which
        /// database column the property reads and writes.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string Ano = "Ano";
            public static readonly string IDBalanco = "IDBalanco";
            public static readonly string IDDRE = "IDDre";
            public static readonly string IndicadorSituacaoEsp = "IndicadorSituacaoEsp";
            public static readonly string CodEntRef = "CodEntRef";
            public static readonly string CodInscricaoCadastral = "CodIncriscaoCadastral";
            public static readonly string IndSitIniPeriodoId = "IndSitIniPeriodoId";
            public static readonly string IndPossuiNire = "IndPossuiNire";
            public static readonly string IndFinalidadeEscritId = "IndFinalidadeEscritId";
            public static readonly string CodHash = "CodHash";
            public static readonly string NireSubstituida = "NireSubstituida";
            public static readonly string IndEmpresaGrandePorte = "IndEmpresaGrandePorte";
            public static readonly string TipoECDId = "TipoECDId";
            public static readonly string CodSCP = "CodSCP";
            public static readonly string TipoPlanoReferencialId = "TipoPlanoReferencialId";
            public static string ConglomeradosEconomicos = "ConglomeradosEconomicos";
            public static string EscrituracaoDesentralizada = "EscrituracaoDesentralizada";
            public static string HouveMudancaPlanoContas = "HouveMudancaPlanoContas";
            public static string TrazerSaldoDeExercicioAnteriorDre = "TrazerSaldoDeExercicioAnteriorDre";
            public static string SemTransacoesDeResultado = "SemTransacoesDeResultado";
        }

        /// <summary>
        /// Human-readable labels, matched by member name with FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string Ano = "Ano";
            public static readonly string IDBalanco = "Modelo Balanco";
            public static readonly string IDDRE = "Modelo DRE";
            public static readonly string IndicadorSituacaoEsp = "Indicador Situacao";
            public static readonly string CodEntRef = "CodEntRef";
            public static readonly string CodInscricaoCadastral = "Cod.Incriscao Cadastral";
            public static readonly string IndSitIniPeriodoId = "Indicador Situacao";
            public static readonly string IndPossuiNire = "Possui NIRE";
            public static readonly string IndFinalidadeEscritId = "Finalidade Escrituracao";
            public static readonly string CodHash = "Hash";
            public static readonly string NireSubstituida = "Nire Substituto";
            public static readonly string IndEmpresaGrandePorte = "Empresa de Grande Porte";
            public static readonly string TipoECDId = "Tipo ECD";
            public static readonly string CodSCP = "Codigo SCP";
            public static readonly string TipoPlanoReferencialId = "TipoPlanoReferencialId";
            public static string ConglomeradosEconomicos = "Conglomerados Econômicos";
            public static string EscrituracaoDesentralizada = "EscrituracaoDesentralizada";
            public static string HouveMudancaPlanoContas = "HouveMudancaPlanoContas";
            public static string TrazerSaldoDeExercicioAnteriorDre = "TrazerSaldoDeExercicioAnteriorDre";
            public static string SemTransacoesDeResultado = "SemTransacoesDeResultado";
        }

    }
}
