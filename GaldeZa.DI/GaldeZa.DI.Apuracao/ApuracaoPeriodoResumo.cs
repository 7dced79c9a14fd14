/*
 * Maps one summary row, keyed by Entidade, Imposto and PeriodoApuracao, onto a table adapter. Each
 * column is a TableAdapterField built from a name in FieldsName and a label in FieldsDescription,
 * and each public property reads or writes that field's value. The constructor hooks three adapter
 * events: before an add the three key ids are checked for zero, before a remove the detail rows
 * tied to this row's PeriodoApuracao are loaded into ApuracaoPeriodoDetalheList and passed to
 * SaveLines, and after the remove that same list is set to the Remove state and saved again. The
 * two remove hooks therefore depend on running in that order on the same instance. Two query
 * methods read summaries by entity and tax: one can join the period table to limit by date range,
 * the other matches an exact period.
 */
#region using
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
#endregion

namespace GaldeZa.DI.Apuracao
{
    /// <summary>
    /// Every column is an instance field of type TableAdapterField, so each object carries its own
    /// set of column values. The properties are thin typed views over those fields, and the only
    /// other state is ApuracaoPeriodoDetalheList.
    /// </summary>
    public class ApuracaoPeriodoResumo : TableAdapter
    {
        /// <summary>
        /// Column names as stored in the table. The field constructors and the queries use these
        /// strings, so renaming one here changes which column is read and written. Static readonly
        /// strings in a struct act as a group of constants, and the shown code never creates an
        /// instance of it.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string Imposto = "Imposto";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string ValorDebitoMovFiscal = "ValorDebitoMovFiscal";
            public static readonly string ValorAjusteDebitoDocFiscal = "ValorAjusteDebitoDocFiscal";
            public static readonly string ValorAjusteDebito = "ValorAjusteDebito";  
            public static readonly string ValorEstornoCredito = "ValorEstornoCredito";
            public static readonly string ValorCreditoMovFiscal = "ValorCreditoMovFiscal";
            public static readonly string ValorAjusteCreditoDocFiscal = "ValorAjusteCreditoDocFiscal";
            public static readonly string ValorAjusteCredito = "ValorAjusteCredito";
            public static readonly string ValorEstornoDebito = "ValorEstornoDebito";
            public static readonly string ValorSaldoCredorAnterior = "ValorSaldoCredorAnterior";
            public static readonly string ValorSaldoApuracao = "ValorSaldoApuracao";
            public static readonly string ValorDeducoesApuracao = "ValorDeducoesApuracao";
            public static readonly string ValorImpostoRecolher = "ValorImpostoRecolher";
            public static readonly string ValorSaldoCredorTransp = "ValorSaldoCredorTransp";
            public static readonly string ValorSaldoCredorTranspAnt = "ValorSaldoCredorTranspAnt";
            public static readonly string ValorDebitoEspecial = "ValorDebitoEspecial";
            public static readonly string LancamentoContabil = "LancamentoContabil";
            public static readonly string DataVencimentoObrigacao = "DataVencimentoObrigacao";
            public static readonly string Observacao = "Observacao";
            public static readonly string UF = "UF";
            public static readonly string ValorDebitoFCP = "ValorDebitoFCP";
            public static readonly string ValorCreditoFCP = "ValorCreditoFCP";
            public static readonly string IndApuracaoICMSId = "IndApuracaoICMSId";
            public static readonly string ApuracaoDescricao = "ApuracaoDescricao";
            public static readonly string PercCreditoEstimulo = "PercCreditoEstimulo";
            public static readonly string ValorRessarcimento = "ValorRessarcimento";
            public static readonly string ValorDevolucoes = "ValorDevolucoes";
            public static readonly string ValorSaidasProducaoNacional = "ValorSaidasProducaoNacional";
            public static readonly string ValorSaidasProducaoInterestadual = "ValorSaidasProducaoInterestadual";
            public static readonly string CoeficienteCreditoICMSEstimulo = "CoeficienteCreditoICMSEstimulo";  
            public static readonly string ValorSaidasProducaoLocal = "ValorSaidasProducaoLocal";
            public static readonly string ValorSaidasProducaoLocalIntermediario = "ValorSaidasProducaoLocalIntermediario";  
            public static readonly string ValorSaidasProducaoLocalLiquido = "ValorSaidasProducaoLocalLiquido";
            public static readonly string ValorCreditoBaseCoefienteEstimulo = "ValorCreditoBaseCoefienteEstimulo";
            public static readonly string ValorSaidasProducaoLocalLiquidoTributado = "ValorSaidasProducaoLocalLiquidoTributado";
            public static readonly string ValorSaidasProducaoLocalLiquidoNTributado = "ValorSaidasProducaoLocalLiquidoNTributado";
            public static readonly string ValorCreditoCoefiente = "ValorCreditoCoefiente";
            public static readonly string BaseCalculoEntradas = "BaseCalculoEntradas";
            public static readonly string ValorIsentasEntradas = "ValorIsentasEntradas";
            public static readonly string ValorOutrasEntradas = "ValorOutrasEntradas";
            public static readonly string BaseCalculoSaidas = "BaseCalculoSaidas";
            public static readonly string ValorIsentasSaidas = "ValorIsentasSaidas";
            public static readonly string ValorOutrasSaidas = "ValorOutrasSaidas";
            public static readonly string TotalDebitos = "TotalDebitos";
            public static readonly string TotalCreditos = "TotalCreditos";
            public static readonly string ValorIssRetido = "ValorIssRetido";  
        }

        /// <summary>
        /// Readable labels, each passed as the second argument of a TableAdapterField next to the
        /// matching FieldsName entry. Several labels simply repeat the column name. The order of
        /// the coefficient entries differs from FieldsName, which has no effect because each field
        /// picks its label by member name, not by position.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string Imposto = "Imposto";
            public static readonly string PeriodoApuracao = "Código Período";
            public static readonly string ValorDebitoMovFiscal = "Valor Débitos";
            public static readonly string ValorAjusteDebitoDocFiscal = "Ajuste Débito Doc.Fiscal";
            public static readonly string ValorAjusteDebito = "Ajuste Débito";
            public static readonly string ValorEstornoCredito = "Estorno Crédito";
            public static readonly string ValorCreditoMovFiscal = "Valor Créditos";
            public static readonly string ValorAjusteCreditoDocFiscal = "Ajuste Crédito Doc.Fiscal";
            public static readonly string ValorAjusteCredito = "Ajuste Crédito";
            public static readonly string ValorEstornoDebito = "Estorno Débito";
            public static readonly string ValorSaldoCredorAnterior = "Saldo Credor Anterior";
            public static readonly string ValorSaldoApuracao = "Saldo Apuracao";
            public static readonly string ValorDeducoesApuracao = "Deducoes da Apuração";
            public static readonly string ValorImpostoRecolher = "Imposto a Recolher";
            public static readonly string ValorSaldoCredorTransp = "Saldo Credor a Transportar";
            public static readonly string ValorSaldoCredorTranspAnt = "Saldo Credor a Transportar Antecipado";
            public static readonly string ValorDebitoEspecial = "Débito Especial";
            public static readonly string LancamentoContabil = "Cód. Lançamento Contábil";
            public static readonly string DataVencimentoObrigacao = "Data Vencimento";
            public static readonly string Observacao = "Observacao";
            public static readonly string UF = "UF";
            public static readonly string ValorDebitoFCP = "Valor Débito Fundo Combate Pobreza";
            public static readonly string ValorCreditoFCP = "Valor Crédito Fundo Combate Pobreza";
            public static readonly string IndApuracaoICMSId = "Indicador Apuração ICMS";           
            public static readonly string ApuracaoDescricao = "Descrição da Apuração";
            public static readonly string PercCreditoEstimulo = "Percentual Credito Estimulo";
            public static readonly string ValorRessarcimento = "Valor Ressarcimento";
            public static readonly string ValorDevolucoes = "Valor Devoluções";
            public static readonly string ValorSaidasProducaoNacional = "Valor Saidas Producao Nacional";
            public static readonly string ValorSaidasProducaoInterestadual = "Valor Saidas Prod. Interestadual e Estadual Trib";
            public static readonly string CoeficienteCreditoICMSEstimulo = "Coeficiente Credito ICMSEstimulo";
            public static readonly string ValorSaidasProducaoLocal = "Valor Saidas Producao Local";
            public static readonly string ValorSaidasProducaoLocalIntermediario = "Valor Saidas Producao Local Intermediario";
            public static readonly string ValorSaidasProducaoLocalLiquido = "Valor Saidas ProducaoLocal Liquido";
            public static readonly string ValorSaidasProducaoLocalLiquidoTributado = "Valor Saidas ProducaoLocal Liquido Tributado";
            public static readonly string ValorSaidasProducaoLocalLiquidoNTributado = "Valor Saidas ProducaoLocal Liquido N.Tributado";
            public static readonly string ValorCreditoBaseCoefienteEstimulo = "Valor Credito Base Coefiente Estimulo";
            public static readonly string ValorCreditoCoefiente = "Valor Credito Coefiente";
            public static readonly string BaseCalculoEntradas = "BaseCalculoEntradas";
            public static readonly string ValorIsentasEntradas = "ValorIsentasEntradas";
            public static readonly string ValorOutrasEntradas = "ValorOutrasEntradas";
            public static readonly string BaseCalculoSaidas = "BaseCalculoSaidas";
            public static readonly string ValorIsentasSaidas = "ValorIsentasSaidas";
            public static readonly string ValorOutrasSaidas = "ValorOutrasSaidas";
            public static readonly string TotalDebitos = "Total Débitos";
            public static readonly string TotalCreditos = "Total Créditos";
            public static readonly string ValorIssRetido = "Valor Iss Retido";
        }

        /// <summary>
        /// Shared precision and scale for the decimal fields that pass them: 19 digits in total, 2
        /// of them after the decimal point, which leaves up to 17 before it.
        /// </summary>
        const int iDecimalPrecion = 19;
        const int iDecimalScale = 2;

        /// <summary>
        /// Only field built with the seven-argument constructor: a size of 11, a null fourth
        /// argument and two true flags. Whatever the base adapter does with those flags applies to
        /// ID alone, because the other columns use shorter overloads.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, null, true, true);

        /// <summary>
        /// Entidade, Imposto and PeriodoApuracao are the three ints that ValidField requires to be
        /// non-zero, and the query methods filter on them.
        /// </summary>
        TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        TableAdapterField m_Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, DbType.Int32);
        TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.Int32);
        /// <summary>
        /// From here the money columns pass iDecimalPrecion and iDecimalScale. Compare them with
        /// the block that starts at PercCreditoEstimulo.
        /// </summary>
        TableAdapterField m_ValorDebitoMovFiscal = new TableAdapterField(FieldsName.ValorDebitoMovFiscal, FieldsDescription.ValorDebitoMovFiscal, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorAjusteDebitoDocFiscal = new TableAdapterField(FieldsName.ValorAjusteDebitoDocFiscal, FieldsDescription.ValorAjusteDebitoDocFiscal, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorAjusteDebito = new TableAdapterField(FieldsName.ValorAjusteDebito, FieldsDescription.ValorAjusteDebito, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorEstornoCredito = new TableAdapterField(FieldsName.ValorEstornoCredito, FieldsDescription.ValorEstornoCredito, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorCreditoMovFiscal = new TableAdapterField(FieldsName.ValorCreditoMovFiscal, FieldsDescription.ValorCreditoMovFiscal, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorAjusteCreditoDocFiscal = new TableAdapterField(FieldsName.ValorAjusteCreditoDocFiscal, FieldsDescription.ValorAjusteCreditoDocFiscal, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorAjusteCredito = new TableAdapterField(FieldsName.ValorAjusteCredito, FieldsDescription.ValorAjusteCredito, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorEstornoDebito = new TableAdapterField(FieldsName.ValorEstornoDebito, FieldsDescription.ValorEstornoDebito, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorSaldoCredorAnterior = new TableAdapterField(FieldsName.ValorSaldoCredorAnterior, FieldsDescription.ValorSaldoCredorAnterior, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorSaldoApuracao = new TableAdapterField(FieldsName.ValorSaldoApuracao, FieldsDescription.ValorSaldoApuracao, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorDeducoesApuracao = new TableAdapterField(FieldsName.ValorDeducoesApuracao, FieldsDescription.ValorDeducoesApuracao, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorImpostoRecolher = new TableAdapterField(FieldsName.ValorImpostoRecolher, FieldsDescription.ValorImpostoRecolher, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorSaldoCredorTransp = new TableAdapterField(FieldsName.ValorSaldoCredorTransp, FieldsDescription.ValorSaldoCredorTransp, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorSaldoCredorTranspAnt = new TableAdapterField(FieldsName.ValorSaldoCredorTranspAnt, FieldsDescription.ValorSaldoCredorTranspAnt, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorDebitoEspecial = new TableAdapterField(FieldsName.ValorDebitoEspecial, FieldsDescription.ValorDebitoEspecial, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        /// <summary>
        /// LancamentoContabil is declared as Int32 even though it sits among the decimal columns,
        /// so its property returns an int.
        /// </summary>
        TableAdapterField m_LancamentoContabil = new TableAdapterField(FieldsName.LancamentoContabil, FieldsDescription.LancamentoContabil, DbType.Int32);
        TableAdapterField m_DataVencimentoObrigacao = new TableAdapterField(FieldsName.DataVencimentoObrigacao, FieldsDescription.DataVencimentoObrigacao,  DbType.DateTime);
        /// <summary>
        /// Observacao, UF and ApuracaoDescricao use the overload whose third argument is a number
        /// (200, 2 and 100) instead of a DbType, and their properties read them with GetString.
        /// </summary>
        TableAdapterField m_Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 200);
        TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        TableAdapterField m_ValorDebitoFCP = new TableAdapterField(FieldsName.ValorDebitoFCP, FieldsDescription.ValorDebitoFCP, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorCreditoFCP = new TableAdapterField(FieldsName.ValorCreditoFCP, FieldsDescription.ValorCreditoFCP, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_IndApuracaoICMSId = new TableAdapterField(FieldsName.IndApuracaoICMSId, FieldsDescription.IndApuracaoICMSId, DbType.Int32);
        TableAdapterField m_ApuracaoDescricao = new TableAdapterField(FieldsName.ApuracaoDescricao, FieldsDescription.ApuracaoDescricao, 100);
        /// <summary>
        /// PercCreditoEstimulo through ValorCreditoCoefiente pass DbType.Decimal without
        /// iDecimalPrecion or iDecimalScale. Their precision and scale are whatever that overload
        /// sets, not the 19 and 2 used by the other money columns.
        /// </summary>
        TableAdapterField m_PercCreditoEstimulo = new TableAdapterField(FieldsName.PercCreditoEstimulo, FieldsDescription.PercCreditoEstimulo, DbType.Decimal);
        TableAdapterField m_ValorRessarcimento = new TableAdapterField(FieldsName.ValorRessarcimento, FieldsDescription.ValorRessarcimento, DbType.Decimal);
        TableAdapterField m_ValorDevolucoes = new TableAdapterField(FieldsName.ValorDevolucoes, FieldsDescription.ValorDevolucoes, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoNacional = new TableAdapterField(FieldsName.ValorSaidasProducaoNacional, FieldsDescription.ValorSaidasProducaoNacional, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoInterestadual = new TableAdapterField(FieldsName.ValorSaidasProducaoInterestadual, FieldsDescription.ValorSaidasProducaoInterestadual, DbType.Decimal);
        TableAdapterField m_CoeficienteCreditoICMSEstimulo = new TableAdapterField(FieldsName.CoeficienteCreditoICMSEstimulo, FieldsDescription.CoeficienteCreditoICMSEstimulo, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoLocal = new TableAdapterField(FieldsName.ValorSaidasProducaoLocal, FieldsDescription.ValorSaidasProducaoLocal, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoLocalIntermediario = new TableAdapterField(FieldsName.ValorSaidasProducaoLocalIntermediario, FieldsDescription.ValorSaidasProducaoLocalIntermediario, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoLocalLiquido = new TableAdapterField(FieldsName.ValorSaidasProducaoLocalLiquido, FieldsDescription.ValorSaidasProducaoLocalLiquido, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoLocalLiquidoTributado = new TableAdapterField(FieldsName.ValorSaidasProducaoLocalLiquidoTributado, FieldsDescription.ValorSaidasProducaoLocalLiquidoTributado, DbType.Decimal);
        TableAdapterField m_ValorSaidasProducaoLocalLiquidoNTributado = new TableAdapterField(FieldsName.ValorSaidasProducaoLocalLiquidoNTributado, FieldsDescription.ValorSaidasProducaoLocalLiquidoNTributado, DbType.Decimal);        
        TableAdapterField m_ValorCreditoBaseCoefienteEstimulo = new TableAdapterField(FieldsName.ValorCreditoBaseCoefienteEstimulo, FieldsDescription.ValorCreditoBaseCoefienteEstimulo, DbType.Decimal);
        TableAdapterField m_ValorCreditoCoefiente = new TableAdapterField(FieldsName.ValorCreditoCoefiente, FieldsDescription.ValorCreditoCoefiente, DbType.Decimal);
        /// <summary>
        /// The entry and exit base, exempt, other and total columns go back to the shared 19 and 2.
        /// </summary>
        TableAdapterField m_BaseCalculoEntradas = new TableAdapterField(FieldsName.BaseCalculoEntradas, FieldsDescription.BaseCalculoEntradas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorIsentasEntradas = new TableAdapterField(FieldsName.ValorIsentasEntradas, FieldsDescription.ValorIsentasEntradas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorOutrasEntradas = new TableAdapterField(FieldsName.ValorOutrasEntradas, FieldsDescription.ValorOutrasEntradas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_BaseCalculoSaidas = new TableAdapterField(FieldsName.BaseCalculoSaidas, FieldsDescription.BaseCalculoSaidas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorIsentasSaidas = new TableAdapterField(FieldsName.ValorIsentasSaidas, FieldsDescription.ValorIsentasSaidas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorOutrasSaidas = new TableAdapterField(FieldsName.ValorOutrasSaidas, FieldsDescription.ValorOutrasSaidas, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_TotalDebitos = new TableAdapterField(FieldsName.TotalDebitos, FieldsDescription.TotalDebitos, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_TotalCreditos = new TableAdapterField(FieldsName.TotalCreditos, FieldsDescription.TotalCreditos, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        TableAdapterField m_ValorIssRetido = new TableAdapterField(FieldsName.ValorIssRetido, FieldsDescription.ValorIssRetido, DbType.Decimal, iDecimalPrecion, iDecimalScale);

        #region Construtor
        /// <summary>
        /// Passes the table name and false to the base adapter, then wires the add and remove
        /// hooks. The detail list starts as an empty list, so ApuracaoPeriodoDetalheList is not
        /// null right after construction, even before any load.
        /// </summary>
        public ApuracaoPeriodoResumo() : base("ApuracaoPeriodoResumo", false)
        {
            // ValidField is attached to the add event only, so its three checks run when a new row
            // is added.
            this.OnBeforeAdd += new TableAdapterEventHandler(ApuracaoPeriodoResumo_OnBeforeAdd);            
            // Both remove hooks share ApuracaoPeriodoDetalheList. The before-remove hook fills it
            // and the after-remove hook uses it, so they must run in that order on the same
            // instance.
            OnBeforeRemove += new TableAdapterEventHandler(ApuracaoPeriodoResumo_OnBeforeRemove);
            OnAfterRemove += new TableAdapterEventHandler(ApuracaoPeriodoResumo_OnAfterRemove);

            ApuracaoPeriodoDetalheList = new List<ApuracaoPeriodoDetalhe>();
        }

        /// <summary>
        /// Loads the details whose PeriodoApuracaoId equals this row's PeriodoApuracao into
        /// ApuracaoPeriodoDetalheList and passes them to SaveLines while the summary row still
        /// exists. The load must happen here, before the remove, because OnAfterRemove only works
        /// on the list already held in the property.
        /// </summary>
        private void ApuracaoPeriodoResumo_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            LoadApuracaoPeriodoDetalheList();
            SaveLines(ApuracaoPeriodoDetalheList);
        }

        /// <summary>
        /// Queries every ApuracaoPeriodoDetalhe whose PeriodoApuracaoId column equals this row's
        /// PeriodoApuracao value (not its ID), replaces ApuracaoPeriodoDetalheList with the result
        /// and returns that same list. Example: with PeriodoApuracao = 42, all details with
        /// PeriodoApuracaoId 42 are loaded. That key is the only filter; no Entidade or Imposto
        /// condition is added here.
        /// </summary>
        public List<ApuracaoPeriodoDetalhe> LoadApuracaoPeriodoDetalheList()
        {
            // Each call replaces the list object, so a reference taken earlier from
            // ApuracaoPeriodoDetalheList is no longer the one the property holds.
            ApuracaoPeriodoDetalheList = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, PeriodoApuracao));
            return ApuracaoPeriodoDetalheList;
        }

        /// <summary>
        /// Reloads the details from the database on every call, then keeps only those whose Origem
        /// equals origem. As a side effect, ApuracaoPeriodoDetalheList is left holding the full
        /// unfiltered list, while the caller receives a new filtered list. An origin with no
        /// matches gives an empty list, not null.
        /// </summary>
        public List<ApuracaoPeriodoDetalhe> ObterApuracaoPeriodoDetalhePorOrigem(OrigemStatusEnum origem)
        {
            return LoadApuracaoPeriodoDetalheList().Where(recolhimento => recolhimento.Origem == origem).ToList();
        }

        /// <summary>
        /// Sets the Remove state on the list that OnBeforeRemove loaded and passes it to SaveLines
        /// again, so the details are handled for removal only after the summary row's own remove.
        /// If the property still holds the empty list from the constructor, SaveLines receives no
        /// details.
        /// </summary>
        private void ApuracaoPeriodoResumo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            ApuracaoPeriodoDetalheList.SetState(eState.Remove);
            SaveLines(ApuracaoPeriodoDetalheList);
        }

        
        /// <summary>
        /// Any exception thrown by ValidField propagates out of this handler to whatever raised
        /// OnBeforeAdd.
        /// </summary>
        private void ApuracaoPeriodoResumo_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }

        /// <summary>
        /// Resets LogCollection to a new empty list, then checks Entidade, Imposto and
        /// PeriodoApuracao in that order. It throws a plain Exception at the first one equal to 0,
        /// so at most one message is reported. Example: Entidade = 5, Imposto = 0, PeriodoApuracao
        /// = 0 throws the Imposto message and never reaches the period check. LogCollection is
        /// replaced before any check, so it is empty even when validation fails.
        /// </summary>
        private void ValidField()
        {
            this.LogCollection = new System.Collections.Generic.List<Log>();
            if (this.Entidade == 0)
            {
                throw new Exception("O campo [Entidade] não pode ficar em branco");
            }

            if (this.Imposto == 0)
            {
                throw new Exception("O campo [Imposto] não pode ficar em branco");
            }

            if (this.PeriodoApuracao == 0)
            {
                throw new Exception("O campo [Periodo Apuração] não pode ficar em branco");
            }
        }

       #endregion

        /// <summary>
        /// Each property below is a typed view over its m_ field. The getter converts the stored
        /// value with GetInt32, GetDecimal, GetDateTime or GetString, and the setter stores the raw
        /// value. Adding a column therefore needs a field, a property and matching FieldsName and
        /// FieldsDescription entries.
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

        public int Imposto
        {
            get { return m_Imposto.GetInt32(); }
            set { m_Imposto.Value = value; }
        }

        /// <summary>
        /// PeriodoApuracao is the key used by LoadApuracaoPeriodoDetalheList and the column joined
        /// to ApuracaoPeriodo.ID in GetByEntity. Changing it on a loaded object changes which
        /// details the next load or remove picks up.
        /// </summary>
        public int PeriodoApuracao
        {
            get { return m_PeriodoApuracao.GetInt32(); }
            set { m_PeriodoApuracao.Value = value; }
        }

        public decimal ValorDebitoMovFiscal
        {
            get { return m_ValorDebitoMovFiscal.GetDecimal(); }
            set { m_ValorDebitoMovFiscal.Value = value; }
        }

        public decimal ValorAjusteDebitoDocFiscal
        {
            get { return m_ValorAjusteDebitoDocFiscal.GetDecimal(); }
            set { m_ValorAjusteDebitoDocFiscal.Value = value; }
        }

        public decimal ValorAjusteDebito
        {
            get { return m_ValorAjusteDebito.GetDecimal(); }
            set { m_ValorAjusteDebito.Value = value; }
        }

        public decimal ValorEstornoCredito
        {
            get { return m_ValorEstornoCredito.GetDecimal(); }
            set { m_ValorEstornoCredito.Value = value; }
        }

        public decimal ValorCreditoMovFiscal
        {
            get { return m_ValorCreditoMovFiscal.GetDecimal(); }
            set { m_ValorCreditoMovFiscal.Value = value; }
        }

        public decimal ValorAjusteCreditoDocFiscal
        {
            get { return m_ValorAjusteCreditoDocFiscal.GetDecimal(); }
            set { m_ValorAjusteCreditoDocFiscal.Value = value; }
        }

        public decimal ValorAjusteCredito
        {
            get { return m_ValorAjusteCredito.GetDecimal(); }
            set { m_ValorAjusteCredito.Value = value; }
        }

        public decimal ValorEstornoDebito
        {
            get { return m_ValorEstornoDebito.GetDecimal(); }
            set { m_ValorEstornoDebito.Value = value; }
        }

        public decimal ValorSaldoCredorAnterior
        {
            get { return m_ValorSaldoCredorAnterior.GetDecimal(); }
            set { m_ValorSaldoCredorAnterior.Value = value; }
        }

        public decimal ValorSaldoApuracao
        {
            get { return m_ValorSaldoApuracao.GetDecimal(); }
            set { m_ValorSaldoApuracao.Value = value; }
        }

        public decimal ValorDeducoesApuracao
        {
            get { return m_ValorDeducoesApuracao.GetDecimal(); }
            set { m_ValorDeducoesApuracao.Value = value; }
        }

        public decimal ValorImpostoRecolher
        {
            get { return m_ValorImpostoRecolher.GetDecimal(); }
            set { m_ValorImpostoRecolher.Value = value; }
        }

        public decimal ValorSaldoCredorTransp
        {
            get { return m_ValorSaldoCredorTransp.GetDecimal(); }
            set { m_ValorSaldoCredorTransp.Value = value; }
        }

        public decimal ValorSaldoCredorTranspAnt
        {
            get { return m_ValorSaldoCredorTranspAnt.GetDecimal(); }
            set { m_ValorSaldoCredorTranspAnt.Value = value; }
        }

        public decimal ValorDebitoEspecial
        {
            get { return m_ValorDebitoEspecial.GetDecimal(); }
            set { m_ValorDebitoEspecial.Value = value; }
        }

        /// <summary>
        /// Typed as int to match the Int32 field declared for LancamentoContabil.
        /// </summary>
        public int LancamentoContabil
        {
            get { return m_LancamentoContabil.GetInt32(); }
            set { m_LancamentoContabil.Value = value; }
        }

        /// <summary>
        /// Returns a non-nullable DateTime, so the property type cannot show an unset date as null.
        /// Its value comes entirely from GetDateTime.
        /// </summary>
        public DateTime DataVencimentoObrigacao
        {
            get { return m_DataVencimentoObrigacao.GetDateTime(); }
            set { m_DataVencimentoObrigacao.Value = value; }
        }

        /// <summary>
        /// Observacao and UF are plain strings. The properties pass values straight to the field,
        /// and this class does not compare them with the 200 and 2 given to those fields.
        /// </summary>
        public string Observacao
        {
            get { return m_Observacao.GetString(); }
            set { m_Observacao.Value = value; }
        }

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public int IndApuracaoICMSId
        {
            get { return m_IndApuracaoICMSId.GetInt32(); }
            set { m_IndApuracaoICMSId.Value = value; }
        }

        public string ApuracaoDescricao
        {
            get { return m_ApuracaoDescricao.GetString(); }
            set { m_ApuracaoDescricao.Value = value; }
        }

        /// <summary>
        /// PercCreditoEstimulo and the decimal properties after it read fields declared without the
        /// shared precision and scale. The getter still returns a full C# decimal.
        /// </summary>
        public decimal PercCreditoEstimulo
        {
            get { return m_PercCreditoEstimulo.GetDecimal(); }
            set { m_PercCreditoEstimulo.Value = value; }
        }

        public decimal ValorDebitoFCP
        {
            get { return m_ValorDebitoFCP.GetDecimal(); }
            set { m_ValorDebitoFCP.Value = value; }
        }

        public decimal ValorCreditoFCP
        {
            get { return m_ValorCreditoFCP.GetDecimal(); }
            set { m_ValorCreditoFCP.Value = value; }
        }

        public decimal ValorRessarcimento
        {
            get { return m_ValorRessarcimento.GetDecimal(); }
            set { m_ValorRessarcimento.Value = value; }
        }

        public decimal ValorDevolucoes
        {
            get { return m_ValorDevolucoes.GetDecimal(); }
            set { m_ValorDevolucoes.Value = value; }
        }

        public decimal ValorSaidasProducaoNacional
        {
            get {
                return m_ValorSaidasProducaoNacional.GetDecimal(); }
            set { m_ValorSaidasProducaoNacional.Value = value; }
        }

        public decimal ValorSaidasProducaoInterestadual
        {
            get { return m_ValorSaidasProducaoInterestadual.GetDecimal(); }
            set { m_ValorSaidasProducaoInterestadual.Value = value; }
        }

        public decimal CoeficienteCreditoICMSEstimulo
        {
            get { return m_CoeficienteCreditoICMSEstimulo.GetDecimal(); }
            set { m_CoeficienteCreditoICMSEstimulo.Value = value; }
        }

        public decimal ValorSaidasProducaoLocal
        {
            get { return m_ValorSaidasProducaoLocal.GetDecimal(); }
            set { m_ValorSaidasProducaoLocal.Value = value; }
        }

        public decimal ValorSaidasProducaoLocalIntermediario
        {
            get { return m_ValorSaidasProducaoLocalIntermediario.GetDecimal(); }
            set { m_ValorSaidasProducaoLocalIntermediario.Value = value; }
        }

        public decimal ValorSaidasProducaoLocalLiquido
        {
            get {
                return m_ValorSaidasProducaoLocalLiquido.GetDecimal(); }
            set { m_ValorSaidasProducaoLocalLiquido.Value = value; }
        }

        public decimal ValorSaidasProducaoLocalLiquidoTributado
        {
            get { return m_ValorSaidasProducaoLocalLiquidoTributado.GetDecimal(); }
            set { m_ValorSaidasProducaoLocalLiquidoTributado.Value = value; }
        }

        public decimal ValorSaidasProducaoLocalLiquidoNTributado
        {
            get { return m_ValorSaidasProducaoLocalLiquidoNTributado.GetDecimal(); }
            set { m_ValorSaidasProducaoLocalLiquidoNTributado.Value = value; }
        }

        public decimal ValorCreditoBaseCoefienteEstimulo
        {
            get { return m_ValorCreditoBaseCoefienteEstimulo.GetDecimal(); }
            set { m_ValorCreditoBaseCoefienteEstimulo.Value = value; }
        }

        public decimal ValorCreditoCoefiente
        {
            get { return m_ValorCreditoCoefiente.GetDecimal(); }
            set { m_ValorCreditoCoefiente.Value = value; }
        }

        public decimal BaseCalculoEntradas
        {
            get { return m_BaseCalculoEntradas.GetDecimal(); }
            set { m_BaseCalculoEntradas.Value = value; }
        }

        public decimal ValorIsentasEntradas
        {
            get { return m_ValorIsentasEntradas.GetDecimal(); }
            set { m_ValorIsentasEntradas.Value = value; }
        }

        public decimal ValorOutrasEntradas
        {
            get { return m_ValorOutrasEntradas.GetDecimal(); }
            set { m_ValorOutrasEntradas.Value = value; }
        }

        public decimal BaseCalculoSaidas
        {
            get { return m_BaseCalculoSaidas.GetDecimal(); }
            set { m_BaseCalculoSaidas.Value = value; }
        }

        public decimal ValorIsentasSaidas
        {
            get { return m_ValorIsentasSaidas.GetDecimal(); }
            set { m_ValorIsentasSaidas.Value = value; }
        }

        public decimal ValorOutrasSaidas
        {
            get { return m_ValorOutrasSaidas.GetDecimal(); }
            set { m_ValorOutrasSaidas.Value = value; }
        }

        /// <summary>
        /// TotalDebitos and TotalCreditos are stored columns set by the caller. Nothing in this
        /// class adds the debit or credit fields into them, so they hold whatever was loaded or
        /// assigned.
        /// </summary>
        public decimal TotalDebitos
        {
            get { return m_TotalDebitos.GetDecimal(); }
            set { m_TotalDebitos.Value = value; }
        }

        public decimal TotalCreditos
        {
            get { return m_TotalCreditos.GetDecimal(); }
            set { m_TotalCreditos.Value = value; }
        }

        public decimal ValorIssRetido
        {
            get { return m_ValorIssRetido.GetDecimal(); }
            set { m_ValorIssRetido.Value = value; }
        }

        /// <summary>
        /// Detail rows for this summary's period. LoadApuracaoPeriodoDetalheList fills it, and both
        /// remove hooks read it. It is a plain auto-property, not a TableAdapterField, so it is not
        /// one of this table's fields.
        /// </summary>
        public List<ApuracaoPeriodoDetalhe> ApuracaoPeriodoDetalheList { get; set; }

        /// <summary>
        /// Returns the summaries for one entity and tax, optionally limited to periods inside a
        /// date range. The main query is aliased T0. When either date is given, ApuracaoPeriodo is
        /// joined as T1 on T1.ID = T0.PeriodoApuracao and filtered by DataInicial &gt;= pDateStart
        /// and DataFinal &lt;= pDateEnd. With both dates null, no join is added and every period
        /// for that entity and tax is returned.
        /// </summary>
        public List<ApuracaoPeriodoResumo> GetByEntity(int pEntity, int pTax, DateTime? pDateStart, DateTime? pDateEnd)
        {
            TableQuery Query = new TableQuery(this, true, "T0");
            Query.Where.Add(new QueryParam(m_Entidade, pEntity));
            Query.Where.Add(new QueryParam(m_Imposto, pTax));

            // A period matches only when it lies fully inside the range. With start S and end E, a
            // period that begins one day before S is excluded even if it ends before E. When only
            // one date is given, the other is still passed to its QueryParam as null.
            if (pDateStart != null || pDateEnd != null)
            {
                ApuracaoPeriodo apuracao = DBTaxOne.CreateObject<ApuracaoPeriodo>();
                TableQuery join = new TableQuery(apuracao, false, "T1");
                join.Fields.Add(apuracao.Collumns[ApuracaoPeriodo.FieldsName.ID]);
                join.Where.Add(new QueryParam(apuracao.Collumns[ApuracaoPeriodo.FieldsName.DataInicial], eCondition.GreaterEqualThan, pDateStart));
                join.Where.Add(new QueryParam(apuracao.Collumns[ApuracaoPeriodo.FieldsName.DataFinal], eCondition.LessEqualThan, pDateEnd));
                // Join condition: the period's ID column is compared with this table's
                // PeriodoApuracao column through Value1Column, instead of with a constant value.
                QueryParam param = new QueryParam(apuracao.Collumns[ApuracaoPeriodo.FieldsName.ID]);
                param.Value1Column = new QueryParam(m_PeriodoApuracao);

                // The joined query selects only the period ID.
                Query.Joins.Add(new Join(join, new WhereCollection(param)));
            }

            return this.FillCollection<ApuracaoPeriodoResumo>(Query);
        }

        /// <summary>
        /// Exact lookup by entity, tax and period. Unlike GetByEntity, it builds the query without
        /// an alias and never joins the period table. The result is a list that can hold zero or
        /// several rows, because nothing here enforces a single match.
        /// </summary>
        public List<ApuracaoPeriodoResumo> GetByEntityTaxPeriod(int pEntity, int pTax, int pPeriod)
        {
            TableQuery Query = new TableQuery(this, false);
            Query.Where.Add(new QueryParam(m_Entidade, pEntity));
            Query.Where.Add(new QueryParam(m_Imposto, pTax));
            Query.Where.Add(new QueryParam(m_PeriodoApuracao, pPeriod));

            // Runs the query through GetData and fills the collection from the returned rows,
            // whereas GetByEntity passes the TableQuery itself to FillCollection.
            return this.FillCollection<ApuracaoPeriodoResumo>(this.GetData(Query).Rows);
        }
    }
}
