/*
 * Maps rows of the "AjusteApuracaoMovimento" table onto typed properties, each backed by a
 * TableAdapterField built from a column name in FieldsName and a label in FieldsDescription. Each
 * instance raises OnAfterUpdate after an update, and its handler runs ValidConstraint. That check
 * requires an entity, a tax, an open period whose date range holds the document date, and a UF.
 * The read methods build TableQuery filters on this instance's fields and fill lists of this same
 * type; the head-office lookup also joins Entidade and rewrites the entity and, optionally, the
 * period of each returned row in memory. ObterColunasExcel returns a name-to-name map for a subset
 * of the columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System;
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Each instance plays two roles: it holds one row's values, and it is the starting point for
    /// queries. The read methods pass this instance to TableQuery and use its m_ fields as column
    /// references, so any instance, even an empty one, can run GetAll or GetByFilter.
    /// </summary>
    public class AjusteApuracaoMovimento : TableAdapter
    {
        #region Declaração dos campos

        /// <summary>
        /// Key column, read back through ID. It is the only field given the extra trailing
        /// arguments (11, null, true, true), and GetAll sorts its result by this column.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, null, true, true);
        /// <summary>
        /// Entity column. ValidConstraint treats zero as empty. Every read method filters on it,
        /// and BuscarAjusteApuracaoMovimentoFiliais also joins it to Entidade.ID.
        /// </summary>
        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// These decimal columns (BaseImposto, AliqImposto, ValorOutros, ValorIcmsDevido) are
        /// declared without the precision and scale arguments that m_Valor and the VIVInt to VCV
        /// group pass.
        /// </summary>
        private readonly TableAdapterField m_BaseImposto = new TableAdapterField(FieldsName.BaseImposto, FieldsDescription.BaseImposto, DbType.Decimal);
        private readonly TableAdapterField m_AliqImposto = new TableAdapterField(FieldsName.AliqImposto, FieldsDescription.AliqImposto, DbType.Decimal);
        private readonly TableAdapterField m_ValorOutros = new TableAdapterField(FieldsName.ValorOutros, FieldsDescription.ValorOutros, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsDevido = new TableAdapterField(FieldsName.ValorIcmsDevido, FieldsDescription.ValorIcmsDevido, DbType.Decimal);
        private readonly TableAdapterField m_Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, DbType.Int32);
        private readonly TableAdapterField m_TipoImposto = new TableAdapterField(FieldsName.TipoImposto, FieldsDescription.TipoImposto, DbType.Int32);
        /// <summary>
        /// Stored as the raw text given to the setter. The AjusteApuracao getter passes it through
        /// ComZerosAEsquerda(3) before returning it, so the stored value and the value read back
        /// can differ.
        /// </summary>
        private readonly TableAdapterField m_AjusteApuracao = new TableAdapterField(FieldsName.AjusteApuracao, FieldsDescription.AjusteApuracao, DbType.String, 10, "", false, false);
        /// <summary>
        /// Built with the name, label and a single integer, the form used for most text columns
        /// here; its property reads and writes it as a string.
        /// </summary>
        private readonly TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, FieldsDescription.ModeloFiscal, 2);
        /// <summary>
        /// Key of the ApuracaoPeriodo that ValidConstraint loads to check the period's status and
        /// date bounds. BuscarAjusteApuracaoMovimentoFiliais may overwrite it in memory.
        /// </summary>
        private readonly TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.Int32);
        private readonly TableAdapterField m_NumeroDeclaracao = new TableAdapterField(FieldsName.NumeroDeclaracao, FieldsDescription.NumeroDeclaracao, 50);
        private readonly TableAdapterField m_ProcessoNumero = new TableAdapterField(FieldsName.ProcessoNumero, FieldsDescription.ProcessoNumero, 30);
        private readonly TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 4);
        private readonly TableAdapterField m_SubSerie = new TableAdapterField(FieldsName.SubSerie, FieldsDescription.SubSerie, 3);
        private readonly TableAdapterField m_NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, 100);
        /// <summary>
        /// Compared by calendar date against the period bounds in ValidConstraint. It is also the
        /// range column in GetByFilter, GetByPeriod and BuscarAjusteApuracaoMovimentoFiliais.
        /// </summary>
        private readonly TableAdapterField m_DataDocumento = new TableAdapterField(FieldsName.DataDocumento, FieldsDescription.DataDocumento, DbType.DateTime);
        private readonly TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 100);
        private readonly TableAdapterField m_ProcessoComplemento = new TableAdapterField(FieldsName.ProcessoComplemento, FieldsDescription.ProcessoComplemento, 50);
        private readonly TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        /// <summary>
        /// Uses iDecimalPrecion and iDecimalScale, which are declared near the end of the class.
        /// Because they are const, their values are fixed at compile time and are usable in these
        /// field initializers wherever they appear.
        /// </summary>
        private readonly TableAdapterField m_Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, System.Data.DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        private readonly TableAdapterField m_GIA = new TableAdapterField(FieldsName.GIA, FieldsDescription.GIA, System.Data.DbType.Int32);
        /// <summary>
        /// Boolean column that the head-office branch of BuscarAjusteApuracaoMovimentoFiliais uses
        /// in its combined condition, compared both with NotEqual and with false.
        /// </summary>
        private readonly TableAdapterField m_OrigemMovimentoAjuste = new TableAdapterField(FieldsName.OrigemMovimentoAjuste, FieldsDescription.OrigemMovimentoAjuste, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_IeCentralizadora = new TableAdapterField(FieldsName.IECentralizadora, FieldsDescription.IECentralizadora, 14);
        private readonly TableAdapterField m_CodigoAutorizacao = new TableAdapterField(FieldsName.CodigoAutorizacao, FieldsDescription.CodigoAutorizacao, 14);
        private readonly TableAdapterField m_CodigoComplemento = new TableAdapterField(FieldsName.CodigoComplemento, FieldsDescription.CodigoComplemento, 7);
        /// <summary>
        /// Required: ValidConstraint throws when UF.IsEmpty() is true.
        /// </summary>
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        /// <summary>
        /// The column name taken from FieldsName here is the string "IndApuracaoICMSid", with a
        /// lower-case "id". The public property that wraps this field is also spelled
        /// IndApuracaoICMSid.
        /// </summary>
        private readonly TableAdapterField m_IndApuracaoICMSId = new TableAdapterField(FieldsName.IndApuracaoICMSId, FieldsDescription.IndApuracaoICMSId, DbType.Int32);
        /// <summary>
        /// Single Int32 column behind two properties, IndicadorOperacao (raw int) and
        /// IndicadorOperacaoEnum (cast to IndicadorOperacaoEnum). Writing through either one
        /// changes what both return.
        /// </summary>
        private readonly TableAdapterField m_IndicadorOperacao = new TableAdapterField(FieldsName.IndicadorOperacao, FieldsDescription.IndicadorOperacao, DbType.Int32);
        private readonly TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        private readonly TableAdapterField m_TipoDado1 = new TableAdapterField(FieldsName.TipoDado1, FieldsDescription.TipoDado1, 200);
        private readonly TableAdapterField m_TipoDado2 = new TableAdapterField(FieldsName.TipoDado2, FieldsDescription.TipoDado2, 200);
        private readonly TableAdapterField m_TipoDado3 = new TableAdapterField(FieldsName.TipoDado3, FieldsDescription.TipoDado3, 200);
        /// <summary>
        /// The participant and address columns run from here to m_CodIBGE. Several of them
        /// (SUFRAMA, Municipio, Endereco, Numero, ComplementoEndereco, Bairro, Cep, Pais, CodIBGE)
        /// pass null where the others pass a FieldsDescription label.
        /// </summary>
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        private TableAdapterField m_BPUF = new TableAdapterField(FieldsName.BPUF, FieldsDescription.BPUF, 2);
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, FieldsDescription.Participante, 200);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 200);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 50);
        private TableAdapterField m_ComplementoEndereco = new TableAdapterField(FieldsName.ComplementoEndereco, null, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 50);
        /// <summary>
        /// The constructor sets this and m_TipoObrigacaoIssId to -1, so a new instance carries -1
        /// rather than zero until a caller assigns a value.
        /// </summary>
        private TableAdapterField m_TipoDeducaoApuracaoIssId = new TableAdapterField(FieldsName.TipoDeducaoApuracaoIssId, FieldsDescription.TipoDeducaoApuracaoIssId, DbType.Int32);
        private TableAdapterField m_TipoObrigacaoIssId = new TableAdapterField(FieldsName.TipoObrigacaoIssId, FieldsDescription.TipoObrigacaoIssId, DbType.Int32);
        private TableAdapterField m_OrigemProcessoFiscalId = new TableAdapterField(FieldsName.OrigemProcessoFiscalId, FieldsDescription.OrigemProcessoFiscalId, DbType.Int32);
        private TableAdapterField m_CodigoMotivoEstornoDAPI = new TableAdapterField(FieldsName.CodigoMotivoEstornoDAPI, FieldsDescription.CodigoMotivoEstornoDAPI, 3);
        private TableAdapterField m_TipoProcessoFiscalId = new TableAdapterField(FieldsName.TipoProcessoFiscalId, FieldsDescription.TipoProcessoFiscalId, DbType.Int32);
        /// <summary>
        /// VIVInt, VTB, BaseEntradas, BCO and VCV share precision 19 and scale 2 with m_Valor. In
        /// the usual decimal(p, s) sense that gives two fraction digits and up to 17 integer
        /// digits.
        /// </summary>
        private TableAdapterField m_VIVInt = new TableAdapterField(FieldsName.VIVInt, FieldsDescription.VIVInt, DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        private TableAdapterField m_VTB = new TableAdapterField(FieldsName.VTB, FieldsDescription.VTB, DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        private TableAdapterField m_BaseEntradas = new TableAdapterField(FieldsName.BaseEntradas, FieldsDescription.BaseEntradas, DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        private TableAdapterField m_BCO = new TableAdapterField(FieldsName.BCO, FieldsDescription.BCO, DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        private TableAdapterField m_VCV = new TableAdapterField(FieldsName.VCV, FieldsDescription.VCV, DbType.Decimal, AjusteApuracaoMovimento.iDecimalPrecion, AjusteApuracaoMovimento.iDecimalScale);
        /// <summary>
        /// CodigoAjusteSefaz, CodInfAdicional, DescInfAdicional, Cfop, NumDocArrecadacaoEstadual
        /// and TipoDocArrecadacao are text columns declared with a null label.
        /// </summary>
        private TableAdapterField m_CodigoAjusteSefaz = new TableAdapterField(FieldsName.CodigoAjusteSefaz, null, 20);
        private TableAdapterField m_CodInfAdicional = new TableAdapterField(FieldsName.CodInfAdicional, null, 200);
        private TableAdapterField m_DescInfAdicional = new TableAdapterField(FieldsName.DescInfAdicional, null, 200);
        private TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, null, 5);
        private TableAdapterField m_UsageId = new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32);
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 50);
        private TableAdapterField m_NumDocArrecadacaoEstadual = new TableAdapterField(FieldsName.NumDocArrecadacaoEstadual, null, 30);
        private TableAdapterField m_TipoDocArrecadacao = new TableAdapterField(FieldsName.TipoDocArrecadacao, null, 2);

        /// <summary>
        /// The DataDocumentoVinculado setter turns DateTime.MinValue into null. So assigning
        /// default(DateTime) clears this column instead of storing the minimum date.
        /// </summary>
        private readonly TableAdapterField m_DataDocumentoVinculado = new TableAdapterField(FieldsName.DataDocumentoVinculado, FieldsDescription.DataDocumentoVinculado, DbType.DateTime);
        /// <summary>
        /// Set to DateTime.Now by the constructor. Unlike m_DataDocumentoVinculado, its setter has
        /// no MinValue-to-null step.
        /// </summary>
        private readonly TableAdapterField m_DataVencimentoObrigacao = new TableAdapterField(FieldsName.DataVencimentoObrigacao, FieldsDescription.DataVencimentoObrigacao, DbType.DateTime);
        private readonly TableAdapterField m_CodigoObrigacao = new TableAdapterField(FieldsName.CodigoObrigacao, FieldsDescription.CodigoObrigacao, 3);
        /// <summary>
        /// Boolean flag read through NaoGerarDebEspec. It is not among the columns returned by
        /// ObterColunasExcel.
        /// </summary>
        private TableAdapterField m_NaoGerarDebEspec = new TableAdapterField(FieldsName.NaoGerarDebEspec, FieldsDescription.NaoGerarDebEspec, DbType.Boolean);
        /// <summary>
        /// TipoAjuste, CatImposto and DiasVencimento are plain Int32 columns. All three appear at
        /// the end of ObterColunasExcel.
        /// </summary>
        private TableAdapterField m_TipoAjuste = new TableAdapterField(FieldsName.TipoAjuste, FieldsDescription.TipoAjuste, DbType.Int32);
        private TableAdapterField m_CatImposto = new TableAdapterField(FieldsName.CatImposto, FieldsDescription.CatImposto, DbType.Int32);
        private TableAdapterField m_DiasVencimento = new TableAdapterField(FieldsName.DiasVencimento, FieldsDescription.DiasVencimento, DbType.Int32);
        #endregion

        #region Construtor

        /// <summary>
        /// Passes the table name "AjusteApuracaoMovimento" and false to TableAdapter, wires both
        /// event handlers, then assigns defaults through the public setters. Going through the
        /// setters means any setter logic, such as the MinValue check on DataDocumentoVinculado,
        /// also runs for these defaults.
        /// </summary>
        public AjusteApuracaoMovimento()
            : base("AjusteApuracaoMovimento", false)
        {
            // Each instance subscribes its own handler, so validation runs for whichever instance
            // raises OnAfterUpdate. Any exception thrown inside it surfaces from that event call.
            this.OnAfterUpdate += AjusteApuracaoMovimento_OnAfterUpdate;
            this.OnAfterRemove += AjusteApuracaoMovimento_OnAfterRemove;
            // -1 is the starting value for both ISS id columns. Code that treats zero as "not set"
            // will see -1 on a fresh instance.
            this.TipoObrigacaoIssId = -1;
            this.TipoDeducaoApuracaoIssId = -1;
            // Both date columns start at the current date and time, including the time of day.
            // DateTime.Now is never MinValue, so DataDocumentoVinculado keeps this value instead
            // of becoming null.
            this.DataVencimentoObrigacao = System.DateTime.Now;
            this.DataDocumentoVinculado = System.DateTime.Now;
        }
        #endregion

        private void AjusteApuracaoMovimento_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {

        }

        /// <summary>
        /// Runs after an update and delegates entirely to ValidConstraint. A failed check therefore
        /// surfaces as an exception from the update's event, not as a return value.
        /// </summary>
        private void AjusteApuracaoMovimento_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            this.ValidConstraint();
        }

        /// <summary>
        /// Runs its checks in a fixed order and throws a plain System.Exception with a Portuguese
        /// message at the first one that fails. So only one problem is reported per call, even if
        /// several fields are wrong; for example, a record with no entity and no UF reports only
        /// the entity.
        /// </summary>
        private void ValidConstraint()
        {
            // Zero is the value treated as an empty entity. No lookup is attempted for it.
            if (Entidade == 0)
            {
                throw new Exception("O Campo [entidade] não pode ser vazio.");
            }
            // The loaded Entidade is not kept; the call stands only as a lookup of the key, with
            // "Entidade" passed as its label.
            DBTaxOne.GetByKey<Entidade>(Entidade, "Entidade");
            if (Imposto == 0)
            {
                throw new Exception("O Campo [imposto] não pode ser vazio.");
            }
            // Same pattern as the entity: the loaded Imposto is discarded and only the lookup with
            // the "Imposto" label remains.
            DBTaxOne.GetByKey<Imposto>(Imposto, "Imposto");
            if (PeriodoApuracao == 0)
            {
                throw new Exception("O Campo [Periodo de Apuracação] não pode ser vazio.");
            }
            // The period is kept, unlike the entity and tax, because its status and both date
            // bounds are needed for the checks that follow.
            var p = DBTaxOne.GetByKey<ApuracaoPeriodo>(PeriodoApuracao, "Periodo Apuração");
            // A period whose StatusEnum is Fechado blocks the movement, whatever its dates.
            if (p.StatusEnum == StatusPeriodoEnum.Fechado)
            {
                throw new Exception("O Periodo de apuração está fechado por isso o movimento não pode ser editado.");
            }
            // Only the calendar date of DataDocumento is compared. Take a document stamped 15:30
            // on the period's last day, with DataFinal at 00:00 that day: its Date equals
            // DataFinal, so the check on the next lines passes. Comparing the full timestamp would
            // have rejected it.
            if (DataDocumento.Date < p.DataInicial)
            {
                throw new Exception("A data do documento está menor do que a data de inicio do periodo.");
            }
            if (DataDocumento.Date > p.DataFinal)
            {
                throw new Exception("A data do documento está maior do que a data de termino do periodo.");
            }
            // UF is checked last, so a missing UF is reported only once the entity, tax, period
            // status and date checks have all passed.
            if (this.UF.IsEmpty())
            {
                throw new Exception("UF Obrigatória para movimento de ajuste");
            }
        }

        #region Propriedades
        /// <summary>
        /// Key value of the row, read through the Int32 accessor of m_ID.
        /// </summary>
        public int ID
        {
            get { return this.m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }

        public string ModeloFiscal
        {
            get { return this.m_ModeloFiscal.GetString(); }
            set { this.m_ModeloFiscal.Value = value; }
        }

        public int ObjType
        {
            get { return this.m_ObjType.GetInt32(); }
            set { this.m_ObjType.Value = value; }

        }

        public int DocEntry
        {
            get { return this.m_DocEntry.GetInt32(); }
            set { this.m_DocEntry.Value = value; }
        }

        public decimal BaseImposto
        {
            get { return this.m_BaseImposto.GetDecimal(); }
            set { this.m_BaseImposto.Value = value; }
        }

        public decimal AliqImposto
        {
            get { return this.m_AliqImposto.GetDecimal(); }
            set { this.m_AliqImposto.Value = value; }
        }

        public decimal ValorOutros
        {
            get { return this.m_ValorOutros.GetDecimal(); }
            set { this.m_ValorOutros.Value = value; }
        }

        /// <summary>
        /// Key of the ApuracaoPeriodo checked by ValidConstraint.
        /// BuscarAjusteApuracaoMovimentoFiliais may replace it on the rows it returns.
        /// </summary>
        public int PeriodoApuracao
        {
            get { return this.m_PeriodoApuracao.GetInt32(); }
            set { this.m_PeriodoApuracao.Value = value; }
        }

        /// <summary>
        /// Zero fails ValidConstraint. BuscarAjusteApuracaoMovimentoFiliais sets this to the head
        /// entity's id on every returned row, whatever entity the row was stored under.
        /// </summary>
        public int Entidade
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
        }

        public int Imposto
        {
            get { return this.m_Imposto.GetInt32(); }
            set { this.m_Imposto.Value = value; }
        }

        public int TipoImposto
        {
            get { return this.m_TipoImposto.GetInt32(); }
            set { this.m_TipoImposto.Value = value; }
        }

        /// <summary>
        /// Reading and writing are not symmetric. The setter stores the text as given, while the
        /// getter returns ComZerosAEsquerda(3) of it, so a value written and then read back may not
        /// match. GetByFilter compares its parameter with the stored column, not with this
        /// formatted form.
        /// </summary>
        public string AjusteApuracao
        {
            get
            {
                return m_AjusteApuracao.GetString().ComZerosAEsquerda(3);
            }
            set { this.m_AjusteApuracao.Value = value; }
        }

        public string NumeroDeclaracao
        {
            get { return this.m_NumeroDeclaracao.GetString(); }
            set { this.m_NumeroDeclaracao.Value = value; }
        }

        public string ProcessoNumero
        {
            get { return this.m_ProcessoNumero.GetString(); }
            set { this.m_ProcessoNumero.Value = value; }
        }

        public string Serie
        {
            get { return this.m_Serie.GetString(); }
            set { this.m_Serie.Value = value; }
        }

        public string SubSerie
        {
            get { return this.m_SubSerie.GetString(); }
            set { this.m_SubSerie.Value = value; }
        }

        public string NumeroDocumento
        {
            get { return this.m_NumeroDocumento.GetString(); }
            set { this.m_NumeroDocumento.Value = value; }
        }

        /// <summary>
        /// Compared by .Date against the period bounds in ValidConstraint. The queries filter on
        /// the full value, which is why they widen the end bound to cover the whole last day.
        /// </summary>
        public DateTime DataDocumento
        {
            get { return this.m_DataDocumento.GetDateTime(); }
            set { this.m_DataDocumento.Value = value; }
        }

        /// <summary>
        /// Only the setter adds logic; the getter simply returns GetDateTime of the field.
        /// </summary>
        public DateTime DataDocumentoVinculado
        {
            get
            {
                return this.m_DataDocumentoVinculado.GetDateTime();
            }
            set
            {
                // The value is stored first and then inspected. Any input equal to
                // DateTime.MinValue is replaced with null, so the column holds no date for it.
                this.m_DataDocumentoVinculado.Value = value;
                if ((DateTime)this.m_DataDocumentoVinculado.Value == DateTime.MinValue)
                    this.m_DataDocumentoVinculado.Value = null;
            }
        }

        public string Item
        {
            get { return this.m_Item.GetString(); }
            set { this.m_Item.Value = value; }
        }

        public string ProcessoComplemento
        {
            get { return this.m_ProcessoComplemento.GetString(); }
            set { this.m_ProcessoComplemento.Value = value; }
        }

        public string Complemento
        {
            get { return this.m_Complemento.GetString(); }
            set { this.m_Complemento.Value = value; }
        }

        /// <summary>
        /// Stored with precision 19 and scale 2 via the class constants; see m_Valor.
        /// </summary>
        public decimal Valor
        {
            get { return this.m_Valor.GetDecimal(); }
            set { this.m_Valor.Value = value; }
        }

        public int GIA
        {
            get { return this.m_GIA.GetInt32(); }
            set { this.m_GIA.Value = value; }
        }

        public decimal ValorIcmsDevido
        {
            get { return this.m_ValorIcmsDevido.GetDecimal(); }
            set { this.m_ValorIcmsDevido.Value = value; }
        }

        /// <summary>
        /// Boolean column that the head-office query compares against false and with NotEqual when
        /// it selects rows.
        /// </summary>
        public bool OrigemMovimentoAjuste
        {
            get { return this.m_OrigemMovimentoAjuste.GetBoolean(); }
            set { this.m_OrigemMovimentoAjuste.Value = value; }
        }

        public string IECentralizadora
        {
            get { return this.m_IeCentralizadora.GetString(); }
            set { this.m_IeCentralizadora.Value = value; }
        }

        public string CodigoAutorizacao
        {
            get { return this.m_CodigoAutorizacao.GetString(); }
            set { this.m_CodigoAutorizacao.Value = value; }
        }

        public string CodigoComplemento
        {
            get { return this.m_CodigoComplemento.GetString(); }
            set { this.m_CodigoComplemento.Value = value; }
        }

        /// <summary>
        /// Required before ValidConstraint passes. An empty string counts as missing through
        /// IsEmpty.
        /// </summary>
        public string UF
        {
            get { return this.m_UF.GetString(); }
            set { this.m_UF.Value = value; }
        }

        /// <summary>
        /// Wraps m_IndApuracaoICMSId. The property name shares the lower-case "id" ending of the
        /// column name string.
        /// </summary>
        public int IndApuracaoICMSid
        {
            get { return this.m_IndApuracaoICMSId.GetInt32(); }
            set { this.m_IndApuracaoICMSId.Value = value; }
        }

        /// <summary>
        /// Raw integer view of m_IndicadorOperacao. IndicadorOperacaoEnum below reads and writes
        /// the same field.
        /// </summary>
        public int IndicadorOperacao
        {
            get { return this.m_IndicadorOperacao.GetInt32(); }
            set { this.m_IndicadorOperacao.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer to IndicadorOperacaoEnum without checking it. A stored number
        /// with no matching enum member still comes back, as an unnamed enum value.
        /// </summary>
        public IndicadorOperacaoEnum IndicadorOperacaoEnum
        {
            get { return (IndicadorOperacaoEnum)m_IndicadorOperacao.GetInt32(); }
            set { this.m_IndicadorOperacao.Value = (int)value; }
        }

        /// <summary>
        /// Text column declared with the integer 44; it is read and written as a plain string.
        /// </summary>
        public string ChaveAcesso
        {
            get { return this.m_ChaveAcesso.GetString(); }
            set { this.m_ChaveAcesso.Value = value; }
        }
        /// <summary>
        /// TipoDado1 to TipoDado3 are three free text columns with the same declaration, each with
        /// the integer 200.
        /// </summary>
        public string TipoDado1
        {
            get { return this.m_TipoDado1.GetString(); }
            set { this.m_TipoDado1.Value = value; }
        }

        public string TipoDado2
        {
            get { return this.m_TipoDado2.GetString(); }
            set { this.m_TipoDado2.Value = value; }
        }

        public string TipoDado3
        {
            get { return this.m_TipoDado3.GetString(); }
            set { this.m_TipoDado3.Value = value; }
        }
        /// <summary>
        /// BPCode and the properties down to CodIBGE hold participant and address data as plain
        /// strings. None of them are checked by ValidConstraint, and of these only Participante is
        /// listed by ObterColunasExcel.
        /// </summary>
        public string BPCode
        {
            get { return this.m_BPCode.GetString(); }
            set { this.m_BPCode.Value = value; }
        }

        public string Participante
        {
            get { return this.m_Participante.GetString(); }
            set { this.m_Participante.Value = value; }
        }

        public string CardName
        {
            get { return this.m_CardName.GetString(); }
            set { this.m_CardName.Value = value; }
        }

        public string CNPJ
        {
            get { return this.m_CNPJ.GetString(); }
            set { this.m_CNPJ.Value = value; }
        }

        public string CPF
        {
            get { return this.m_CPF.GetString(); }
            set { this.m_CPF.Value = value; }
        }

        public string SUFRAMA
        {
            get { return this.m_SUFRAMA.GetString(); }
            set { this.m_SUFRAMA.Value = value; }
        }

        public string IE
        {
            get { return this.m_IE.GetString(); }
            set { this.m_IE.Value = value; }
        }

        public string BPUF
        {
            get { return this.m_BPUF.GetString(); }
            set { this.m_BPUF.Value = value; }
        }

        public string Municipio
        {
            get { return this.m_Municipio.GetString(); }
            set { this.m_Municipio.Value = value; }
        }

        public string Endereco
        {
            get { return this.m_Endereco.GetString(); }
            set { this.m_Endereco.Value = value; }
        }

        public string Numero
        {
            get { return this.m_Numero.GetString(); }
            set { this.m_Numero.Value = value; }
        }

        public string ComplementoEndereco
        {
            get { return this.m_ComplementoEndereco.GetString(); }
            set { this.m_ComplementoEndereco.Value = value; }
        }

        public string Bairro
        {
            get { return this.m_Bairro.GetString(); }
            set { this.m_Bairro.Value = value; }
        }

        public string Cep
        {
            get { return this.m_Cep.GetString(); }
            set { this.m_Cep.Value = value; }
        }

        public string Pais
        {
            get { return this.m_Pais.GetString(); }
            set { this.m_Pais.Value = value; }
        }

        public string CodIBGE
        {
            get { return this.m_CodIBGE.GetString(); }
            set { this.m_CodIBGE.Value = value; }
        }

        /// <summary>
        /// Starts at -1 from the constructor rather than zero.
        /// </summary>
        public int TipoDeducaoApuracaoIssId
        {
            get { return this.m_TipoDeducaoApuracaoIssId.GetInt32(); }
            set { this.m_TipoDeducaoApuracaoIssId.Value = value; }
        }

        /// <summary>
        /// Starts at -1 from the constructor, like TipoDeducaoApuracaoIssId.
        /// </summary>
        public int TipoObrigacaoIssId
        {
            get { return this.m_TipoObrigacaoIssId.GetInt32(); }
            set { this.m_TipoObrigacaoIssId.Value = value; }
        }

        public int OrigemProcessoFiscalId
        {
            get { return this.m_OrigemProcessoFiscalId.GetInt32(); }
            set { this.m_OrigemProcessoFiscalId.Value = value; }
        }

        public string CodigoMotivoEstornoDAPI
        {
            get { return this.m_CodigoMotivoEstornoDAPI.GetString(); }
            set { this.m_CodigoMotivoEstornoDAPI.Value = value; }
        }

        public int TipoProcessoFiscalId
        {
            get { return this.m_TipoProcessoFiscalId.GetInt32(); }
            set { this.m_TipoProcessoFiscalId.Value = value; }
        }

        /// <summary>
        /// VIVInt, VTB, BaseEntradas, BCO and VCV are decimals with precision 19 and scale 2. None
        /// of them are listed by ObterColunasExcel.
        /// </summary>
        public decimal VIVInt
        {
            get { return this.m_VIVInt.GetDecimal(); }
            set { this.m_VIVInt.Value = value; }
        }

        public decimal VTB
        {
            get { return this.m_VTB.GetDecimal(); }
            set { this.m_VTB.Value = value; }
        }

        public decimal BaseEntradas
        {
            get { return this.m_BaseEntradas.GetDecimal(); }
            set { this.m_BaseEntradas.Value = value; }
        }

        public decimal BCO
        {
            get { return this.m_BCO.GetDecimal(); }
            set { this.m_BCO.Value = value; }
        }

        public decimal VCV
        {
            get { return this.m_VCV.GetDecimal(); }
            set { this.m_VCV.Value = value; }
        }

        public string CodigoAjusteSefaz
        {
            get { return this.m_CodigoAjusteSefaz.GetString(); }
            set { this.m_CodigoAjusteSefaz.Value = value; }
        }

        public string CodInfAdicional
        {
            get { return this.m_CodInfAdicional.GetString(); }
            set { this.m_CodInfAdicional.Value = value; }
        }

        public string DescInfAdicional
        {
            get { return this.m_DescInfAdicional.GetString(); }
            set { this.m_DescInfAdicional.Value = value; }
        }

        public string Cfop
        {
            get { return this.m_Cfop.GetString(); }
            set { this.m_Cfop.Value = value; }
        }

        public int UsageId
        {
            get { return this.m_UsageId.GetInt32(); }
            set { this.m_UsageId.Value = value; }
        }

        public string CodigoReceita
        {
            get { return this.m_CodigoReceita.GetString(); }
            set { this.m_CodigoReceita.Value = value; }
        }

        public string NumDocArrecadacaoEstadual
        {
            get { return this.m_NumDocArrecadacaoEstadual.GetString(); }
            set { this.m_NumDocArrecadacaoEstadual.Value = value; }
        }

        public string TipoDocArrecadacao
        {
            get { return this.m_TipoDocArrecadacao.GetString(); }
            set { this.m_TipoDocArrecadacao.Value = value; }
        }

        /// <summary>
        /// Starts at DateTime.Now from the constructor. Assigning MinValue stores MinValue here,
        /// unlike DataDocumentoVinculado.
        /// </summary>
        public DateTime DataVencimentoObrigacao
        {
            get { return this.m_DataVencimentoObrigacao.GetDateTime(); }
            set { this.m_DataVencimentoObrigacao.Value = value; }
        }

        public string CodigoObrigacao
        {
            get { return this.m_CodigoObrigacao.GetString(); }
            set { this.m_CodigoObrigacao.Value = value; }
        }
        /// <summary>
        /// Boolean flag with no default set in the constructor.
        /// </summary>
        public bool NaoGerarDebEspec
        {
            get { return this.m_NaoGerarDebEspec.GetBoolean(); }
            set { this.m_NaoGerarDebEspec.Value = value; }
        }

        public int CatImposto
        {
            get { return this.m_CatImposto.GetInt32(); }
            set { this.m_CatImposto.Value = value; }
        }
        public int DiasVencimento
        {
            get { return this.m_DiasVencimento.GetInt32(); }
            set { this.m_DiasVencimento.Value = value; }
        }
        /// <summary>
        /// TipoAjuste, CatImposto and DiasVencimento are plain integer columns with no checks in
        /// ValidConstraint.
        /// </summary>
        public int TipoAjuste
        {
            get { return this.m_TipoAjuste.GetInt32(); }
            set { this.m_TipoAjuste.Value = value; }
        }
        #endregion

        #region Retorno de Dados
        /// <summary>
        /// Returns every row of the table with no filter, ordered by ID through an OrderBy on m_ID.
        /// </summary>
        public List<AjusteApuracaoMovimento> GetAll()
        {
            TableQuery Query = new TableQuery(this);
            Query.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));
            return FillCollection<AjusteApuracaoMovimento>(Query);
        }

        /// <summary>
        /// All three values are matched as given, with no special case for zero. Unlike the other
        /// read methods, it fetches the data with GetData and hands the resulting Rows to
        /// FillCollection instead of passing the query itself.
        /// </summary>
        public List<AjusteApuracaoMovimento> GetByEntityTaxPeriod(int pEntity, int pTax, int pPeriod)
        {
            var Query = new Obberel.DI.TableQuery(this);
            Query.Where.Add(new QueryParam(m_Entidade, pEntity));
            Query.Where.Add(new QueryParam(m_Imposto, pTax));
            Query.Where.Add(new QueryParam(m_PeriodoApuracao, pPeriod));
            return FillCollection<AjusteApuracaoMovimento>(GetData(Query).Rows);
        }

        /// <summary>
        /// Filters by entity and optionally by tax, adjustment code and a date range. An argument
        /// that is 0, blank, or a half-given date pair adds no condition for its column.
        /// </summary>
        public List<AjusteApuracaoMovimento> GetByFilter(int pEntity, int pTax, string pAjusteApuracao, DateTime? pDateStart, DateTime? pDateEnd)
        {
            var Query = new TableQuery(this);
            // The entity is always matched, so passing 0 selects only rows stored with entity 0.
            Query.Where.Add(new QueryParam(m_Entidade, pEntity));
            // A tax of 0 means any tax.
            if (pTax != 0)
                Query.Where.Add(new QueryParam(m_Imposto, pTax));
            // Null, empty or whitespace means any code. A given code is compared with the stored
            // column value, which is the raw text and not the padded form returned by the
            // AjusteApuracao getter.
            if (!string.IsNullOrWhiteSpace(pAjusteApuracao))
                Query.Where.Add(new QueryParam(m_AjusteApuracao, pAjusteApuracao));
            // Both bounds must be present. If either one is null, the date filter is dropped
            // entirely rather than applied one-sided.
            if (pDateStart.HasValue && pDateEnd.HasValue)
            {
                //Adicionando a diferença de 23 horas e 59 segundos para que seja montada a query de intervalo completo varrendo os horários.
                DateTime lastDay = pDateEnd ?? default(DateTime);
                // With an end of day D at 00:00:00, adding a day gives D+1 at 00:00:00, and the
                // next line steps back one second to D at 23:59:59. If pDateEnd already carries a
                // time, say 10:00, the bound becomes D+1 at 09:59:59.
                lastDay = lastDay.AddDays(1);
                lastDay = lastDay.AddSeconds(-1);
                // The start bound is passed as given, time part included, together with the
                // computed end as the two values for DataDocumento.
                Query.Where.Add(new QueryParam(m_DataDocumento, pDateStart, lastDay));
            }
            return FillCollection<AjusteApuracaoMovimento>(Query);
        }

        /// <summary>
        /// Same entity and date-range handling as GetByFilter, without the tax and adjustment-code
        /// filters.
        /// </summary>
        public List<AjusteApuracaoMovimento> GetByPeriod(int pEntity, DateTime? pDateStart, DateTime? pDateEnd)
        {
            var Query = new TableQuery(this);
            Query.Where.Add(new QueryParam(m_Entidade, pEntity));

            if (pDateStart.HasValue && pDateEnd.HasValue)
            {
                //Adicionando a diferença de 23 horas e 59 segundos para que seja montada a query de intervalo completo varrendo os horários.
                DateTime lastDay = pDateEnd ?? default(DateTime);
                lastDay = lastDay.AddDays(1);
                lastDay = lastDay.AddSeconds(-1);
                Query.Where.Add(new QueryParam(m_DataDocumento, pDateStart, lastDay));
            }
            return FillCollection<AjusteApuracaoMovimento>(Query);
        }

        /// <summary>
        /// Returns movements dated from dataInicio through dataFinal for the given entity, or, when
        /// ehMatriz is true, for the entities tied to it as head office. Every result is rewritten
        /// to carry idMatriz as its entity and, if periodoApuracaoId is given, that period.
        /// </summary>
        public List<AjusteApuracaoMovimento> BuscarAjusteApuracaoMovimentoFiliais(int idMatriz, DateTime dataInicio, DateTime dataFinal, bool ehMatriz, int? periodoApuracaoId = null)
        {
            // The range is half-open on whole days. A dataInicio of D at 09:00 becomes D at 00:00,
            // and a dataFinal of E at 18:00 becomes E+1 at 00:00. The filters below then use >=
            // start and < end, which takes in every time on day E.
            dataInicio = dataInicio.Date;
            dataFinal = dataFinal.Date.AddDays(1);

            // Fresh instances supply the column references and run the fill, so the values held by
            // the instance this is called on play no part in the query.
            var xAjusteApuracaoMovimento = DBTaxOne.CreateObject<AjusteApuracaoMovimento>();
            var xEntidade = DBTaxOne.CreateObject<Entidade>();

            // The movement table is aliased T0 and Entidade is aliased T1. The two TableQuery
            // constructors differ only in their second argument, true for the main query and false
            // for the joined one.
            var xQuery = new TableQuery(xAjusteApuracaoMovimento, true, "T0");

            var xQueryEntidade = new TableQuery(xEntidade, false, "T1");

            // Setting Value1Column makes this a column-to-column comparison, T0.Entidade against
            // T1.ID, rather than a comparison with a constant.
            var xJoinParam = new QueryParam(xAjusteApuracaoMovimento.Collumns[FieldsName.Entidade])
            {
                Value1Column = new QueryParam(xEntidade.Collumns[Entidades.Entidade.FieldsName.ID])
            };

            xQuery.Joins.Add(new Join(xQueryEntidade, new WhereCollection(xJoinParam)));

            // Lower bound, inclusive, on the truncated start date.
            xQuery.Where.Add(new QueryParam(xAjusteApuracaoMovimento.Collumns[FieldsName.DataDocumento], eCondition.GreaterEqual, dataInicio));
            // Upper bound, exclusive, on the day after dataFinal; see the normalisation at the top
            // of this method.
            xQuery.Where.Add(new QueryParam(xAjusteApuracaoMovimento.Collumns[FieldsName.DataDocumento], eCondition.LessThan, dataFinal));

            // The head-office branch restricts entities by MatrizConsolidadora and adds a grouped
            // condition. The other branch matches only the head entity's own rows.
            if (ehMatriz)
            {
                // Only rows whose joined entity names idMatriz as its MatrizConsolidadora pass
                // this plain condition.
                xQuery.Where.Add(new QueryParam(xEntidade.Collumns[Entidades.Entidade.FieldsName.MatrizConsolidadora], idMatriz));

                // Group that starts with the entity ID equal to idMatriz, marked with the Or
                // relationship. The escrituração group and an OrigemMovimentoAjuste test are
                // merged into it below.
                var xWhereMatriz = new WhereCollection
                {
                    new QueryParam(xEntidade.Collumns[Entidades.Entidade.FieldsName.ID], idMatriz) { Relationship = eRelationship.Or }
                };

                // Inner pair: the entity's EscrituracaoMatriz flag equal to true (Or), and
                // OrigemMovimentoAjuste with NotEqual (And). The whole pair is tied to the rest
                // with Or on the next line.
                var xWhereEscrituracao = new WhereCollection
                {
                    new QueryParam(xEntidade.Collumns[Entidades.Entidade.FieldsName.EscrituracaoMatriz], true) { Relationship = eRelationship.Or },
                    new QueryParam(xAjusteApuracaoMovimento.Collumns[FieldsName.OrigemMovimentoAjuste], eCondition.NotEqual) { Relationship = eRelationship.And }
                };
                xWhereEscrituracao.Relation = eRelationship.Or;

                // AddRange copies the items of the inner group into xWhereMatriz alongside the ID
                // test.
                xWhereMatriz.AddRange(xWhereEscrituracao);
                // Adds OrigemMovimentoAjuste equal to false, with the Or relationship, as the last
                // item of the group.
                xWhereMatriz.Add(new QueryParam(xAjusteApuracaoMovimento.Collumns[FieldsName.OrigemMovimentoAjuste], false) { Relationship = eRelationship.Or });
                // The assembled group is joined to the plain conditions with And when it is added
                // through Wheres.
                xWhereMatriz.Relation = eRelationship.And;

                xQuery.Wheres.Add(xWhereMatriz);
            }
            else
            {
                // Outside the head-office branch, only rows whose joined entity ID is idMatriz are
                // returned, with no MatrizConsolidadora test.
                xQuery.Where.Add(new QueryParam(xEntidade.Collumns[Entidades.Entidade.FieldsName.ID], idMatriz));
            }

            // Fills through the query's own instance. The ToList call gives the loop below a
            // concrete list to change and return.
            var adapter = xAjusteApuracaoMovimento.FillCollection<AjusteApuracaoMovimento>(xQuery).ToList();

            foreach (var item in adapter)
            {
                // Each row is reassigned to the head entity in memory, so the entity it was stored
                // under is no longer visible on the returned object.
                item.Entidade = idMatriz;

                // With a null periodoApuracaoId each row keeps the period it was read with;
                // otherwise every row gets the given period.
                if (periodoApuracaoId != null)
                {
                    item.PeriodoApuracao = periodoApuracaoId.Value;
                }
            }

            return adapter;
        }
        #endregion

        #region Atributos Auxiliares
        /// <summary>
        /// CodAjuste, NumDocArrecadacao and CodUtilizacao are plain auto-properties. No
        /// TableAdapterField stands behind them, unlike the properties above, and the methods of
        /// this class never read or set them.
        /// </summary>
        public string CodAjuste { get; set; }
        public int NumDocArrecadacao { get; set; }
        public int CodUtilizacao { get; set; }
        #endregion

        /// <summary>
        /// Column-name strings used to build the m_ fields and to look columns up in Collumns, as
        /// BuscarAjusteApuracaoMovimentoFiliais does. Changing a value here renames the column for
        /// both uses. The members are static, so the struct is never instantiated.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string BaseImposto = "BaseImposto";
            public static readonly string AliqImposto = "AliqImposto";
            public static readonly string ValorOutros = "ValorOutros";
            public static readonly string ValorIcmsDevido = "ValorIcmsDevido";
            public static readonly string Imposto = "Imposto";
            public static readonly string TipoImposto = "TipoImposto";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string AjusteApuracao = "AjusteApuracao";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string NumeroDeclaracao = "NumeroDeclaracao";
            public static readonly string ProcessoNumero = "ProcessoNumero";
            public static readonly string Serie = "Serie";
            public static readonly string SubSerie = "SubSerie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataDocumento = "DataDocumento";
            public static readonly string Item = "Item";
            public static readonly string ProcessoComplemento = "ProcessoComplemento";
            public static readonly string Complemento = "Complemento";
            public static readonly string Valor = "Valor";
            public static readonly string GIA = "GIA";
            public static readonly string OrigemMovimentoAjuste = "OrigemMovimentoAjuste";
            public static readonly string IECentralizadora = "IECentralizadora";
            public static readonly string CodigoAutorizacao = "CodigoAutorizacao";
            public static readonly string CodigoComplemento = "CodigoComplemento";
            public static readonly string UF = "UF";
            /// <summary>
            /// The only value whose spelling differs from its member name: "IndApuracaoICMSid",
            /// with a lower-case "id".
            /// </summary>
            public static readonly string IndApuracaoICMSId = "IndApuracaoICMSid";
            public static readonly string IndicadorOperacao = "IndicadorOperacao";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string TipoDado1 = "TipoDado1";
            public static readonly string TipoDado2 = "TipoDado2";
            public static readonly string TipoDado3 = "TipoDado3";
            public static readonly string BPCode = "BPCode";
            public static readonly string Participante = "Participante";
            public static readonly string CardName = "CardName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string BPUF = "BPUF";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string ComplementoEndereco = "ComplementoEndereco";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string TipoDeducaoApuracaoIssId = "TipoDeducaoApuracaoIssId";
            public static readonly string TipoObrigacaoIssId = "TipoObrigacaoIssId";
            public static readonly string OrigemProcessoFiscalId = "OrigemProcessoFiscalId";
            public static readonly string CodigoMotivoEstornoDAPI = "CodigoMotivoEstornoDAPI";
            public static readonly string TipoProcessoFiscalId = "TipoProcessoFiscalId";
            public static readonly string VIVInt = "VIVInt";
            public static readonly string VTB = "VTB";
            public static readonly string BaseEntradas = "BaseEntradas";
            public static readonly string BCO = "BCO";
            public static readonly string VCV = "VCV";
            public static readonly string CodigoAjusteSefaz = "CodigoAjusteSefaz";
            public static readonly string CodInfAdicional = "CodInfAdicional";
            public static readonly string DescInfAdicional = "DescInfAdicional";
            public static readonly string Cfop = "Cfop";
            public static readonly string UsageId = "UsageId";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string NumDocArrecadacaoEstadual = "NumDocArrecadacaoEstadual";
            public static readonly string TipoDocArrecadacao = "TipoDocArrecadacao";
            public static readonly string DataDocumentoVinculado = "DataDocumentoVinculado";
            public static readonly string DataVencimentoObrigacao = "DataVencimentoObrigacao";
            public static readonly string CodigoObrigacao = "CodigoObrigacao";
            public static readonly string NaoGerarDebEspec = "NaoGerarDebEspec";
            public static readonly string TipoAjuste = "TipoAjuste";
            public static readonly string CatImposto = "CatImposto";
            public static readonly string DiasVencimento = "DiasVencimento";
        }

        /// <summary>
        /// Labels passed as the second argument of the m_ field constructors. CodigoPN and
        /// TipoDeGeracao are labels that no field in this class passes.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "Tipo objeto";
            public static readonly string DocEntry = "Doc. Entrada";
            public static readonly string BaseImposto = "Base Imposto";
            public static readonly string AliqImposto = "Aliq. Imposto";
            public static readonly string ValorIcmsDevido = "Valor Icms Devido";
            public static readonly string ValorOutros = "Valor Outros";
            public static readonly string Imposto = "Imposto";
            public static readonly string TipoImposto = "Tipo do Imposto";
            public static readonly string PeriodoApuracao = "Periodo Apuracao";
            public static readonly string AjusteApuracao = "Ajuste Apuracao";
            public static readonly string ModeloFiscal = "Modelo Fiscal";
            public static readonly string NumeroDeclaracao = "Numero Declaracao";
            public static readonly string ProcessoNumero = "Processo Número";
            public static readonly string Serie = "Série";
            public static readonly string SubSerie = "Sub Série";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataDocumento = "Data Documento";
            public static readonly string Item = "Item";
            public static readonly string ProcessoComplemento = "Processo Complemento";
            public static readonly string Complemento = "Complemento";
            public static readonly string Valor = "Valor Ajuste";
            public static readonly string GIA = "GIA";
            public static readonly string OrigemMovimentoAjuste = "Origem";
            public static readonly string IECentralizadora = "IE Centralizadora";
            public static readonly string CodigoAutorizacao = "Código de Autorização";
            public static readonly string CodigoComplemento = "Código do Complemento";
            public static readonly string UF = "UF";
            public static readonly string IndApuracaoICMSId = "Indicador da Apuração ICMS";
            public static readonly string IndicadorOperacao = "Indicador Operação";
            public static readonly string ChaveAcesso = "Chave Doc.Eletrônico";
            public static readonly string TipoDado1 = "TipoDado 1";
            public static readonly string TipoDado2 = "TipoDado 2";
            public static readonly string TipoDado3 = "TipoDado 3";
            public static readonly string CodigoPN = "CodigoPN";
            public static readonly string BPCode = "BPCode";
            public static readonly string Participante = "Participante";
            public static readonly string CardName = "CardName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string BPUF = "BPUF";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string ComplementoEndereco = "ComplementoEndereco";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string TipoDeducaoApuracaoIssId = "Tipo Deducao Apuracao Iss";
            public static readonly string TipoObrigacaoIssId = "Tipo Obrigacao Iss";
            public static readonly string OrigemProcessoFiscalId = "Origem Processo";
            public static readonly string CodigoMotivoEstornoDAPI = "Motivo Estorno DAPI";
            public static readonly string TipoProcessoFiscalId = "Tipo Processo";
            public static readonly string VIVInt = "VI/VINT";
            public static readonly string VTB = "Valor Vendas Tributadas";
            public static readonly string BaseEntradas = "Base Das Entradas";
            public static readonly string BCO = "BCO";
            public static readonly string VCV = "VCV";
            public static readonly string CodigoAjusteSefaz = "CodigoAjusteSefaz";
            public static readonly string CodInfAdicional = "CodInfAdicional";
            public static readonly string DescInfAdicional = "DescInfAdicional";
            public static readonly string Cfop = "Cfop";
            public static readonly string UsageId = "UsageId";
            public static readonly string CodigoReceita = "Código Receita";
            public static readonly string NumDocArrecadacaoEstadual = "Número do Documento de Arrecadação";
            public static readonly string TipoDocArrecadacao = "Tipo de Documento de Arrecadação";
            public static readonly string DataDocumentoVinculado = "Data Documento Vinculado";
            public static readonly string TipoDeGeracao = "Tipo de Geração";
            public static readonly string DataVencimentoObrigacao = "Data Vencimento Obrigação";
            public static readonly string CodigoObrigacao = "Código da Obrigação";
            public static readonly string NaoGerarDebEspec = "Não gerar debíto especial";
            public static readonly string TipoAjuste = "TipoAjuste";
            public static readonly string CatImposto = "Categoria de Imposto";
            public static readonly string DiasVencimento = "Dias para Vencimento";
        }

        /// <summary>
        /// Precision and scale passed to m_Valor and to the VIVInt, VTB, BaseEntradas, BCO and VCV
        /// fields.
        /// </summary>
        private const int iDecimalPrecion = 19;
        private const int iDecimalScale = 2;

        /// <summary>
        /// Builds a new dictionary on each call that maps each listed column name to itself, taken
        /// from FieldsName, so the key for IndApuracaoICMSId is "IndApuracaoICMSid". It lists a
        /// subset of the columns: it leaves out, among others, CodigoComplemento,
        /// IndicadorOperacao, the participant and address columns except Participante, VIVInt to
        /// VCV, and NaoGerarDebEspec. Adding a key twice would make the initializer throw an
        /// ArgumentException when the method runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>()
            {
                {AjusteApuracaoMovimento.FieldsName.ID,AjusteApuracaoMovimento.FieldsName.ID },
                {AjusteApuracaoMovimento.FieldsName.Entidade,AjusteApuracaoMovimento.FieldsName.Entidade },
                {AjusteApuracaoMovimento.FieldsName.Imposto,AjusteApuracaoMovimento.FieldsName.Imposto },
                {AjusteApuracaoMovimento.FieldsName.TipoImposto,AjusteApuracaoMovimento.FieldsName.TipoImposto },
                {AjusteApuracaoMovimento.FieldsName.PeriodoApuracao,AjusteApuracaoMovimento.FieldsName.PeriodoApuracao },
                {AjusteApuracaoMovimento.FieldsName.AjusteApuracao,AjusteApuracaoMovimento.FieldsName.AjusteApuracao },
                {AjusteApuracaoMovimento.FieldsName.ModeloFiscal,AjusteApuracaoMovimento.FieldsName.ModeloFiscal },
                {AjusteApuracaoMovimento.FieldsName.ObjType, AjusteApuracaoMovimento.FieldsName.ObjType},
                {AjusteApuracaoMovimento.FieldsName.OrigemProcessoFiscalId, AjusteApuracaoMovimento.FieldsName.OrigemProcessoFiscalId },
                {AjusteApuracaoMovimento.FieldsName.TipoProcessoFiscalId,AjusteApuracaoMovimento.FieldsName.TipoProcessoFiscalId },
                {AjusteApuracaoMovimento.FieldsName.TipoObrigacaoIssId,AjusteApuracaoMovimento.FieldsName.TipoObrigacaoIssId },
                {AjusteApuracaoMovimento.FieldsName.TipoDeducaoApuracaoIssId,AjusteApuracaoMovimento.FieldsName.TipoDeducaoApuracaoIssId },
                {AjusteApuracaoMovimento.FieldsName.DocEntry,AjusteApuracaoMovimento.FieldsName.DocEntry },
                {AjusteApuracaoMovimento.FieldsName.AliqImposto,AjusteApuracaoMovimento.FieldsName.AliqImposto },
                {AjusteApuracaoMovimento.FieldsName.BaseImposto,AjusteApuracaoMovimento.FieldsName.BaseImposto },
                {AjusteApuracaoMovimento.FieldsName.GIA,AjusteApuracaoMovimento.FieldsName.GIA },
                {AjusteApuracaoMovimento.FieldsName.ValorIcmsDevido,AjusteApuracaoMovimento.FieldsName.ValorIcmsDevido },
                {AjusteApuracaoMovimento.FieldsName.ValorOutros,AjusteApuracaoMovimento.FieldsName.ValorOutros },
                {AjusteApuracaoMovimento.FieldsName.NumeroDeclaracao,AjusteApuracaoMovimento.FieldsName.NumeroDeclaracao },
                {AjusteApuracaoMovimento.FieldsName.ProcessoNumero,AjusteApuracaoMovimento.FieldsName.ProcessoNumero },
                {AjusteApuracaoMovimento.FieldsName.Item,AjusteApuracaoMovimento.FieldsName.Item },
                {AjusteApuracaoMovimento.FieldsName.ProcessoComplemento,AjusteApuracaoMovimento.FieldsName.ProcessoComplemento },
                {AjusteApuracaoMovimento.FieldsName.Complemento,AjusteApuracaoMovimento.FieldsName.Complemento },
                {AjusteApuracaoMovimento.FieldsName.DataDocumento,AjusteApuracaoMovimento.FieldsName.DataDocumento },
                {AjusteApuracaoMovimento.FieldsName.NumeroDocumento,AjusteApuracaoMovimento.FieldsName.NumeroDocumento },
                {AjusteApuracaoMovimento.FieldsName.Serie,AjusteApuracaoMovimento.FieldsName.Serie },
                {AjusteApuracaoMovimento.FieldsName.SubSerie,AjusteApuracaoMovimento.FieldsName.SubSerie },
                {AjusteApuracaoMovimento.FieldsName.Valor,AjusteApuracaoMovimento.FieldsName.Valor },
                {AjusteApuracaoMovimento.FieldsName.IECentralizadora,AjusteApuracaoMovimento.FieldsName.IECentralizadora },
                {AjusteApuracaoMovimento.FieldsName.CodigoAutorizacao,AjusteApuracaoMovimento.FieldsName.CodigoAutorizacao },
                {AjusteApuracaoMovimento.FieldsName.UF, AjusteApuracaoMovimento.FieldsName.UF},
                {AjusteApuracaoMovimento.FieldsName.IndApuracaoICMSId, AjusteApuracaoMovimento.FieldsName.IndApuracaoICMSId},
                {AjusteApuracaoMovimento.FieldsName.ChaveAcesso,AjusteApuracaoMovimento.FieldsName.ChaveAcesso },
                {AjusteApuracaoMovimento.FieldsName.TipoDado1, AjusteApuracaoMovimento.FieldsName.TipoDado1},
                {AjusteApuracaoMovimento.FieldsName.TipoDado2,AjusteApuracaoMovimento.FieldsName.TipoDado2 },
                {AjusteApuracaoMovimento.FieldsName.TipoDado3,AjusteApuracaoMovimento.FieldsName.TipoDado3 },
                {AjusteApuracaoMovimento.FieldsName.CodigoMotivoEstornoDAPI, AjusteApuracaoMovimento.FieldsName.CodigoMotivoEstornoDAPI},
                {AjusteApuracaoMovimento.FieldsName.Participante,AjusteApuracaoMovimento.FieldsName.Participante },
                {AjusteApuracaoMovimento.FieldsName.DataDocumentoVinculado,AjusteApuracaoMovimento.FieldsName.DataDocumentoVinculado },
                {AjusteApuracaoMovimento.FieldsName.TipoDocArrecadacao,AjusteApuracaoMovimento.FieldsName.TipoDocArrecadacao },
                {AjusteApuracaoMovimento.FieldsName.NumDocArrecadacaoEstadual,AjusteApuracaoMovimento.FieldsName.NumDocArrecadacaoEstadual },
                {AjusteApuracaoMovimento.FieldsName.TipoAjuste, AjusteApuracaoMovimento.FieldsName.TipoAjuste},
                {AjusteApuracaoMovimento.FieldsName.CatImposto, AjusteApuracaoMovimento.FieldsName.CatImposto},
                {AjusteApuracaoMovimento.FieldsName.DiasVencimento, AjusteApuracaoMovimento.FieldsName.DiasVencimento},
            };
        }
    }
}
