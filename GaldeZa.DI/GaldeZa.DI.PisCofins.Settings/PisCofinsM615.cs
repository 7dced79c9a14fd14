/*
 * Maps one row of the PisCofinsM615 table onto typed properties over TableAdapter. The row holds
 * an adjustment value, indicator and code, a process number, two dates and several text details.
 * Columns are TableAdapterField objects keyed by FieldsName and labelled by FieldsDescription.
 * Numeric, date and boolean columns are declared with a DbType, while text columns receive a
 * numeric third argument instead. Two enum-typed properties share storage with their integer
 * columns. Only NumProcesso trims its input before storing it; every other string is written as
 * given.
 */
using System;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM615 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM615";
        }

        public PisCofinsM615()
            : base(Definition.TableName)
        { }

        /// <summary>
        /// Runs the default constructor first, so the table name and fields are in place, and then
        /// passes the source instance to CopyBy.
        /// </summary>
        public PisCofinsM615(PisCofinsM615 pisCofinsM615)
            : this() => CopyBy(pisCofinsM615);

        /// <summary>
        /// Keys for the 17 columns, each used as the first argument of the matching field below. A
        /// PisCofinsM610Id column of the same name also appears in PisCofinsM611.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string IndTipoAjusteId = "IndTipoAjusteId";
            public static readonly string ValorAjuste = "ValorAjuste";
            public static readonly string CodAjuste = "CodAjuste";
            public static readonly string NumProcesso = "NumProcesso";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string CodigoDaContaAnalitica = "CodigoDaContaAnalitica";
            public static readonly string CnpjDoEstabelecimento = "CnpjDoEstabelecimento";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string NumeroReciboEscrituracao = "NumeroReciboEscrituracao";
            public static readonly string CST = "CST";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Display labels for the same 17 columns. Some of them, such as PisCofinsM610Id and CST,
        /// simply repeat the key.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string IndTipoAjusteId = "Indicador do tipo de ajuste";
            public static readonly string ValorAjuste = "Valor Ajuste";
            public static readonly string CodAjuste = "Código do ajuste";
            public static readonly string NumProcesso = "Número do processo";
            public static readonly string DescricaoAjuste = "Descrição resumida do ajuste";
            public static readonly string DataReferencia = "Data de referência do ajuste";
            public static readonly string CodigoDaContaAnalitica = "Código da Conta Analítica";
            public static readonly string CnpjDoEstabelecimento = "Cnpj do estabelecimento";
            public static readonly string InformacaoComplementar = "Informação complementar do registro";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string NumeroReciboEscrituracao = "NumeroReciboEscrituracao";
            public static readonly string CST = "CST";
            public static readonly string CodigoContribSocial = "Código Contrib. Social";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }

        /// <summary>
        /// As in the other table classes, only the Id field uses the longer constructor with four
        /// extra arguments.
        /// </summary>
        private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_IndTipoAjusteId = new TableAdapterField(FieldsName.IndTipoAjusteId, FieldsDescription.IndTipoAjusteId, System.Data.DbType.Int32);
        private TableAdapterField m_ValorAjuste = new TableAdapterField(FieldsName.ValorAjuste, FieldsDescription.ValorAjuste, System.Data.DbType.Decimal);
        private TableAdapterField m_CodAjuste = new TableAdapterField(FieldsName.CodAjuste, FieldsDescription.CodAjuste, System.Data.DbType.Int32);
        /// <summary>
        /// Text columns pass an int where the other columns pass a DbType. The 20 here matches the
        /// cutoff applied by the NumProcesso setter, while the other text setters apply no limit of
        /// their own.
        /// </summary>
        private TableAdapterField m_NumProcesso = new TableAdapterField(FieldsName.NumProcesso, FieldsDescription.NumProcesso, 20);
        private TableAdapterField m_DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        private TableAdapterField m_CodigoDaContaAnalitica = new TableAdapterField(FieldsName.CodigoDaContaAnalitica, FieldsDescription.CodigoDaContaAnalitica, 255);
        private TableAdapterField m_CnpjDoEstabelecimento = new TableAdapterField(FieldsName.CnpjDoEstabelecimento, FieldsDescription.CnpjDoEstabelecimento, 20);
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 500);
        private TableAdapterField m_PisCofinsM610Id = new TableAdapterField(FieldsName.PisCofinsM610Id, FieldsDescription.PisCofinsM610Id, System.Data.DbType.Int32);
        private TableAdapterField m_NumeroReciboEscrituracao = new TableAdapterField(FieldsName.NumeroReciboEscrituracao, FieldsDescription.NumeroReciboEscrituracao, 80);
        private TableAdapterField m_CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 4);
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        #region Campos Propriedades
        public int Id
        {
            get { return m_id.GetInt32(); }
            set { m_id.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }
        public int PisCofinsM610Id
        {
            get { return m_PisCofinsM610Id.GetInt32(); }
            set { m_PisCofinsM610Id.Value = value; }
        }
        /// <summary>
        /// Raw integer for the adjustment indicator. IndicadorTipoAjusteEnum below reads and writes
        /// this same value.
        /// </summary>
        public int IndTipoAjusteId
        {
            get { return m_IndTipoAjusteId.GetInt32(); }
            set { m_IndTipoAjusteId.Value = value; }
        }
        /// <summary>
        /// The getter casts IndTipoAjusteId, with no check that the value is a defined member. The
        /// setter converts back with To&lt;int&gt; and stores the result through IndTipoAjusteId.
        /// </summary>
        public IndicadorTipoAjusteEnum IndicadorTipoAjusteEnum
        {
            get { return (IndicadorTipoAjusteEnum)IndTipoAjusteId; }
            set { IndTipoAjusteId = value.To<int>(); }
        }
        public decimal ValorAjuste
        {
            get { return m_ValorAjuste.GetDecimal(); }
            set { m_ValorAjuste.Value = value; }
        }
        public int CodAjuste
        {
            get { return m_CodAjuste.GetInt32(); }
            set { m_CodAjuste.Value = value; }
        }
        /// <summary>
        /// Typed as AjustesDaBaseDeCalculoEnum and backed by CodAjuste. A cast of any integer
        /// succeeds on read, and writes go back through CodAjuste, so the two properties always
        /// agree.
        /// </summary>
        public AjustesDaBaseDeCalculoEnum AjustesContribuicaoCreditosEnum
        {
            get { return (AjustesDaBaseDeCalculoEnum)CodAjuste; }
            set { CodAjuste = value.To<int>(); }
        }
        public string NumProcesso
        {
            get { return m_NumProcesso.GetString(); }
            // Strings longer than 20 characters keep only their first 20; for example, a
            // 25-character number stores its characters 0 to 19. Null and shorter values are
            // stored unchanged.
            set { if (value != null && value.Length > 20) { m_NumProcesso.Value = value.Substring(0, 20); return; } else { m_NumProcesso.Value = value; }; }
        }
        public string DescricaoAjuste
        {
            get { return m_DescricaoAjuste.GetString(); }
            set { m_DescricaoAjuste.Value = value; }
        }
        public DateTime DataReferencia
        {
            get { return m_DataReferencia.GetDateTime(); }
            set { m_DataReferencia.Value = value; }
        }
        public string CodigoDaContaAnalitica
        {
            get { return m_CodigoDaContaAnalitica.GetString(); }
            set { m_CodigoDaContaAnalitica.Value = value; }
        }
        public string CnpjDoEstabelecimento
        {
            get { return m_CnpjDoEstabelecimento.GetString(); }
            set { m_CnpjDoEstabelecimento.Value = value; }
        }
        public string InformacaoComplementar
        {
            get { return m_InformacaoComplementar.GetString(); }
            set { m_InformacaoComplementar.Value = value; }
        }
        public string NumeroReciboEscrituracao
        {
            get { return m_NumeroReciboEscrituracao.GetString(); }
            set { m_NumeroReciboEscrituracao.Value = value; }
        }

        /// <summary>
        /// CST is stored as text, declared with 4 as its numeric argument, and not as an integer.
        /// </summary>
        public string CST
        {
            get { return m_CST.GetString(); }
            set { m_CST.Value = value; }
        }
        /// <summary>
        /// Unlike PisCofinsM611, this class has no enum view of CodigoContribSocial, so callers
        /// work with the raw integer.
        /// </summary>
        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { m_CodigoContribSocial.Value = value; }
        }
        /// <summary>
        /// Read with GetBool, whereas PisCofinsM611 reads its flag of the same name with
        /// GetBoolean.
        /// </summary>
        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }
        #endregion
    }
}
