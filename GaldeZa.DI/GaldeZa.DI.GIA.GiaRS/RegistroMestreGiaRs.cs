/*
 * Builds the master record of a GIA-RS file: an ordered set of typed, fixed-size fields that is
 * written as one line, followed by the lines of its child movement records. The constructor keeps
 * the parameter object and the movement records, sets the constant fields, registers every field
 * with the base record, and hands the movement records to the base as children. The ICMS totals,
 * period data and indicators are not filled at construction. Append copies them from the
 * parameters and from sums over the parameter movements, and only then writes the line. So any
 * value that must appear in the output has to be set in Append before AppendLine is called.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using static GaldeZa.DI.GIA.GiaPR.GiaExtentionsPR;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// Master GIA-RS record. It keeps its own field objects as private members so that Append can
    /// assign their values right before writing.
    /// </summary>
    public class RegistroMestreGiaRs : RegistroGiaRS
    {
        /// <summary>
        /// Source of period dates, company data, apuration summary and movements. It is read only
        /// inside Append, so values that change after construction still reach the output.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// The same movement records that the constructor passes to AddRecords. Append iterates
        /// this list so that each record can write itself with the parameter movements.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        /// <summary>
        /// The text fields below get their values from SetCamposFixos or Append. In each of
        /// SetCamposFixos's constant values, the string length equals the second constructor
        /// argument: "****" has 4 characters, "08" has 2 and "00000000" has 8.
        /// </summary>
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly AlphaGiaRS _dataEntrega = new AlphaGiaRS("DataEntrega", 8);
        private readonly AlphaGiaRS _indicadoRetificacao = new AlphaGiaRS("Retificacao", 1);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        /// <summary>
        /// The IE value assigned in Append comes from the parameter entity's IE property.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS(
            "IE", 10);
        /// <summary>
        /// Its value comes from the parameter object's GetSequencial each time Append runs, not
        /// once at construction.
        /// </summary>
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        /// <summary>
        /// The monetary fields from here on share the constructor arguments (15, true, true, 2).
        /// The stock fields further down use 16 in the second argument instead of 15.
        /// </summary>
        private readonly NumericoGiaRS _creditoEntrada = new NumericoGiaRS("CreditoEntrada", 15, true, true, 2);
        private readonly NumericoGiaRS _creditoImportacao = new NumericoGiaRS("CreditoImportacao", 15, true, true, 2);
        private readonly NumericoGiaRS _creditoTransferencias = new NumericoGiaRS("CreditoTransferencias", 15, true, true, 2);
        private readonly NumericoGiaRS _creditoPresumido = new NumericoGiaRS("CreditoPresumido", 15, true, true, 2);
        private readonly NumericoGiaRS _creditoCompensacao = new NumericoGiaRS("CreditoEntrada", 15, true, true, 2);
        private readonly NumericoGiaRS _outrosCreditos = new NumericoGiaRS("OutrosCreditos", 15, true, true, 2);
        /// <summary>
        /// Not a live sum of the fields above it. Append computes it separately as entry ICMS plus
        /// the two credit adjustments.
        /// </summary>
        private readonly NumericoGiaRS _totalCreditos = new NumericoGiaRS("TotalCreditos", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosSaidas = new NumericoGiaRS("DebitosSaidas", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosImportacao = new NumericoGiaRS("DebitosImportacao", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosRespCompensaveis = 
            new NumericoGiaRS("DebitosResponsabilidadeCompensaveis", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosTransferencias = new NumericoGiaRS(
            "DebitosTransferencias", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosCompensacao = new NumericoGiaRS("DebitosCompensacao", 15, true, true, 2);
        private readonly NumericoGiaRS _outrosDebitos = new NumericoGiaRS("OutrosDebitos", 15, true, true, 2);
        /// <summary>
        /// Computed in Append as exit ICMS plus the two debit adjustments, with the same structure
        /// as the credit total.
        /// </summary>
        private readonly NumericoGiaRS _totalDebitos = new NumericoGiaRS("TotalDebitos", 15, true, true, 2);
        private readonly AlphaGiaRS _realizouOperSubsTrib = new AlphaGiaRS("RealizouOperSubsTrib", 1);
        private readonly NumericoGiaRS _saldoCRTranspPeriodosAnteriores = new NumericoGiaRS(
            "SaldoCRTranspPeriodosAnteriores", 15, true, true, 2);
        private readonly NumericoGiaRS _saldoDevedorAcumulado = new NumericoGiaRS("SaldoDevedorAcumulado", 15, true, true, 2);
        private readonly NumericoGiaRS _pagamentoMesRef = new NumericoGiaRS("PagamentoMesRef", 15, true, true, 2);
        private readonly NumericoGiaRS _debitosVencimento = new NumericoGiaRS("DebitosVencimento", 15, true, true, 2);
        private readonly NumericoGiaRS _icmsSubsTrib = new NumericoGiaRS("IcmsSubsTrib", 15, true, true, 2);
        private readonly NumericoGiaRS _icmsProprio = new NumericoGiaRS("IcmsProprio", 15, true, true, 2);
        private readonly NumericoGiaRS _totalIcmsProprio = new NumericoGiaRS("TotalIcmsProprio", 15, true, true, 2);
        private readonly NumericoGiaRS _cRNaoCompensaveisTransp = new NumericoGiaRS("CRNaoCompensaveisTransp", 15, true, true, 2);
        private readonly NumericoGiaRS _saldoCRSubstTrib = new NumericoGiaRS("SaldoCRSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaRS _saldoCredorTransp = new NumericoGiaRS("SaldoCredorTransp", 15, true, true, 2);
        private readonly NumericoGiaRS _saldoDevedorAcum = new NumericoGiaRS("SaldoDevedorAcum", 15, true, true, 2);
        private readonly NumericoGiaRS _faturamentoMes = new NumericoGiaRS("FaturamentoMes", 15, true, true, 2);
        private readonly NumericoGiaRS _qtdeEmpregados = new NumericoGiaRS("QtdeEmpregados", 6, true, true, 2);
        private readonly NumericoGiaRS _valorFolhaPagamentosMes = new NumericoGiaRS(
            "ValorFolhaPagamentosMes", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoInternaEntrada = new NumericoGiaRS(
            "OperPrestOrigemDestinoInternaEntrada", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoInternaSaida = new NumericoGiaRS(
            "OperPrestOrigemDestinoInternaSaida", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoOutrosUFEntrada = new NumericoGiaRS(
            "OperPrestOrigemDestinoOutrosUFEntrada", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoOutrosUFSaida = new NumericoGiaRS(
            "OperPrestOrigemDestinoOutrosUFSaida", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoOutrosPaisesEntrada = 
            new NumericoGiaRS("OperPrestOrigemDestinoOutrosPaisesEntrada", 15, true, true, 2);
        private readonly NumericoGiaRS _operPrestOrigemDestinoOutrosPaisesSaida = new NumericoGiaRS(
            "OperPrestOrigemDestinoOutrosPaisesSaida", 15, true, true, 2);
        private readonly NumericoGiaRS _totalEntradas = new NumericoGiaRS("TotalEntradas", 15, true, true, 2);
        private readonly NumericoGiaRS _totalSaidas = new NumericoGiaRS("TotalSaidas", 15, true, true, 2);
        private readonly NumericoGiaRS _pgtoOcorrFatoGeradorIcmsProprio = new NumericoGiaRS(
            "PgtoOcorrFatoGeradorIcmsProprio", 15, true, true, 2);
        private readonly NumericoGiaRS _pgtoOcorrFatoGeradorIcmsSubsTrib = new NumericoGiaRS(
            "PgtoOcorrFatoGeradorIcmsSubsTrib", 15, true, true, 2);
        private readonly AlphaGiaRS _transpSaldoDevedorIcmsProprioProximoMes =
            new AlphaGiaRS("TranspSaldoDevedorIcmsProprioProximoMes", 1);
        /// <summary>
        /// The eight stock fields use 16 as the second argument, while the other monetary fields
        /// here use 15.
        /// </summary>
        private readonly NumericoGiaRS _estoqueInicialPropTrib = new NumericoGiaRS(
            "EstoqueInicialPropTrib", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueInicialPropIsento = new NumericoGiaRS(
            "EstoqueInicialPropIsento", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueInicialPertencenteEstab = new NumericoGiaRS(
            "EstoqueInicialPertencenteEstab", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueInicialPertencenteTerc = new NumericoGiaRS(
            "EstoqueInicialPertencenteTerc", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueFinalPropTrib = new NumericoGiaRS(
            "EstoqueFinalPropTrib", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueFinalPropIsento = new NumericoGiaRS(
            "EstoqueFinalPropIsento", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueFinalPertencenteEstab = new NumericoGiaRS(
            "EstoqueFinalPertencenteEstab", 16, true, true, 2);
        private readonly NumericoGiaRS _estoqueFinalPertencenteTerc = new NumericoGiaRS(
            "EstoqueFinalPertencenteTerc", 16, true, true, 2);
        /// <summary>
        /// The line-count fields below are registered in AddFields, but no code in this class
        /// assigns them a value.
        /// </summary>
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoI = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoI", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoIc = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoI", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoII = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoII", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoIII = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoIII", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoIIIa = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoIIIa", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoIV = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoIV", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoV = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoV", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVa = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVa", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVb = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVb", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVI = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVb", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVII = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVII", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVIIa = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVIIa", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVIIb = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVIIb", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoVIII = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoVIII", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoIX = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoIX", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoX = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoX", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoXIV = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoXIV", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoXV = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoXV", 3, true, true, 2);
        private readonly NumericoGiaRS _qtdeTotalLinhasAnexoXVI = new NumericoGiaRS(
            "QtdeTotalLinhasAnexoXVI", 3, true, true, 2);
        /// <summary>
        /// Of these four indicators, SetCamposFixos sets the system and Sintegra flags to
        /// constants, and Append sets the start and end flags from the parameters.
        /// </summary>
        private readonly AlphaGiaRS _indicadorSistemaProprio = new AlphaGiaRS("IndicadorSistemaProprio", 1);
        private readonly AlphaGiaRS _indicadorSintegra = new AlphaGiaRS("IndicadorSintegra", 1);
        private readonly AlphaGiaRS _indicadorInicioAtiv = new AlphaGiaRS("IndicadorInicioAtiv", 1);
        private readonly AlphaGiaRS _indicadorFimAtiv = new AlphaGiaRS("IndicadorFimAtiv", 1);
        /// <summary>
        /// Unlike the other fields, the three fields from here on use descriptive labels with
        /// spaces and punctuation as their names.
        /// </summary>
        private readonly NumericoGiaRS _fundoAmpara = new NumericoGiaRS("Fundo Ampara–RS", 15, true, true, 2);
        private readonly NumericoGiaRS _pagamentoIcmsAmpara = new NumericoGiaRS(
            "Pgto. Ocorr. Fato Gerador – ICMS Próprio Ampara", 15, true, true, 2);
        private readonly NumericoGiaRS _pagamentoIcmsStAmpara = new NumericoGiaRS(
            "Pgto. Ocorr. Fato Gerador – ICMS-St Próprio Ampara", 15, true, true, 2);

        /// <summary>
        /// Takes the parameters and the movement records, then prepares the record in three steps:
        /// constant values, field registration, child registration. An empty string is passed to
        /// the base constructor. If registroMovimentoGias is null, the LINQ ToList call throws
        /// ArgumentNullException.
        /// </summary>
        public RegistroMestreGiaRs(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;
            // Only the field objects' values are set here. They are already constructed as field
            // initializers, so this call does not depend on AddFields having run.
            SetCamposFixos();
            AddFields();
            // ToList<IRegistroGia> makes a new list typed as the base interface, because the base
            // expects that element type. The list holds the same record objects that
            // _registroMovimentos holds.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        /// <summary>
        /// Registers every field with the base record in one fixed sequence. Moving, adding or
        /// removing a call changes the field set the base record holds. The sequence is kept in
        /// step with the field declarations above.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_tP);
            this.AddField(_versao);
            this.AddField(_dataEntrega);
            this.AddField(_indicadoRetificacao);
            this.AddField(_diaInicialMesReferencia);
            this.AddField(_diaFinalMesReferência);
            this.AddField(_mesEAnoDoMesReferencia);
            this.AddField(_iscricaoEstadual);
            this.AddField(_sequencia);
            this.AddField(_idRegistro);
            this.AddField(_creditoEntrada);
            this.AddField(_creditoImportacao);
            this.AddField(_creditoTransferencias);
            this.AddField(_creditoPresumido);
            this.AddField(_creditoCompensacao);
            this.AddField(_outrosCreditos);
            this.AddField(_totalCreditos);
            this.AddField(_debitosSaidas);
            this.AddField(_debitosImportacao);
            this.AddField(_debitosRespCompensaveis);
            this.AddField(_debitosTransferencias);
            this.AddField(_debitosCompensacao);
            this.AddField(_outrosDebitos);
            this.AddField(_totalDebitos);
            this.AddField(_realizouOperSubsTrib);
            this.AddField(_saldoCRTranspPeriodosAnteriores);
            this.AddField(_saldoDevedorAcumulado);
            this.AddField(_pagamentoMesRef);
            this.AddField(_debitosVencimento);
            this.AddField(_icmsSubsTrib);
            this.AddField(_icmsProprio);
            this.AddField(_totalIcmsProprio);
            this.AddField(_cRNaoCompensaveisTransp);
            this.AddField(_saldoCRSubstTrib);
            this.AddField(_saldoCredorTransp);
            this.AddField(_saldoDevedorAcum);
            this.AddField(_faturamentoMes);
            this.AddField(_qtdeEmpregados);
            this.AddField(_valorFolhaPagamentosMes);
            this.AddField(_operPrestOrigemDestinoInternaEntrada);
            this.AddField(_operPrestOrigemDestinoInternaSaida);
            this.AddField(_operPrestOrigemDestinoOutrosUFEntrada);
            this.AddField(_operPrestOrigemDestinoOutrosUFSaida);
            this.AddField(_operPrestOrigemDestinoOutrosPaisesEntrada);
            this.AddField(_operPrestOrigemDestinoOutrosPaisesSaida);
            this.AddField(_totalEntradas);
            this.AddField(_totalSaidas);
            this.AddField(_pgtoOcorrFatoGeradorIcmsProprio);
            this.AddField(_pgtoOcorrFatoGeradorIcmsSubsTrib);
            this.AddField(_transpSaldoDevedorIcmsProprioProximoMes);
            this.AddField(_estoqueInicialPropTrib);
            this.AddField(_estoqueInicialPropIsento);
            this.AddField(_estoqueInicialPertencenteEstab);
            this.AddField(_estoqueInicialPertencenteTerc);
            this.AddField(_estoqueFinalPropTrib);
            this.AddField(_estoqueFinalPropIsento);
            this.AddField(_estoqueFinalPertencenteEstab);
            this.AddField(_estoqueFinalPertencenteTerc);
            this.AddField(_qtdeTotalLinhasAnexoI);
            this.AddField(_qtdeTotalLinhasAnexoIc);
            this.AddField(_qtdeTotalLinhasAnexoII);
            this.AddField(_qtdeTotalLinhasAnexoIII);
            this.AddField(_qtdeTotalLinhasAnexoIIIa);
            this.AddField(_qtdeTotalLinhasAnexoIV);
            this.AddField(_qtdeTotalLinhasAnexoV);
            this.AddField(_qtdeTotalLinhasAnexoVa);
            this.AddField(_qtdeTotalLinhasAnexoVb);
            this.AddField(_qtdeTotalLinhasAnexoVI);
            this.AddField(_qtdeTotalLinhasAnexoVII);
            this.AddField(_qtdeTotalLinhasAnexoVIIa);
            this.AddField(_qtdeTotalLinhasAnexoVIIb);
            this.AddField(_qtdeTotalLinhasAnexoVIII);
            this.AddField(_qtdeTotalLinhasAnexoIX);
            this.AddField(_qtdeTotalLinhasAnexoX);
            this.AddField(_qtdeTotalLinhasAnexoXIV);
            this.AddField(_qtdeTotalLinhasAnexoXV);
            this.AddField(_qtdeTotalLinhasAnexoXVI);
            this.AddField(_indicadorSistemaProprio);
            this.AddField(_indicadorSintegra);
            this.AddField(_indicadorInicioAtiv);
            this.AddField(_indicadorFimAtiv);
            this.AddField(_fundoAmpara);
            this.AddField(_pagamentoIcmsAmpara);
            this.AddField(_pagamentoIcmsStAmpara);
        }

        /// <summary>
        /// Fills the period, company, indicator and ICMS fields from the current parameters, then
        /// writes this record and its children. Every call recomputes the values, so repeated calls
        /// reflect parameter changes and call GetSequencial again each time.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Read once into a local so that the credit sum, the debit sum and the child records
            // all work on the same collection.
            var movimentos = _parametroGiaRs.Movimentos;
            _faturamentoMes.Value = _parametroGiaRs.Faturamento;
            _qtdeEmpregados.Value = _parametroGiaRs.QuantidadeFuncionarios;
            _valorFolhaPagamentosMes.Value = _parametroGiaRs.ValorFolhaPagamento;
            // The start day, the end day and the month-and-year field are set from three separate
            // parameter values. Their conversion to digits is handled by the numeric day and year
            // field types.
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            _realizouOperSubsTrib.Value = _parametroGiaRs.RealizouOperSubsTrib;
            _indicadorInicioAtiv.Value = _parametroGiaRs.InicioAtividade;
            _indicadorFimAtiv.Value = _parametroGiaRs.TerminoAtividade;
            // Only the Retificadora GIA type gives "S". Every other TipoGiaRsEnum value gives "N".
            _indicadoRetificacao.Value = (_parametroGiaRs.TipoGiaId == TipoGiaRsEnum.Retificadora) ? "S" : "N";
            _realizouOperSubsTrib.Value = _parametroGiaRs.RealizouOperSubsTrib;
            // Entries, with those matched as unspecified other merchandise entries taken out.
            // Except is a LINQ set difference, so it also yields distinct elements: an entry that
            // appears twice under the element type's equality is counted once. The query is
            // deferred and runs again at each Sum below.
            var movimentoEntrada = movimentos.SomenteEntradas().Except(movimentos.OutraEntradaMercadoriaNaoEspecificada());
            // Example: entries with ICMS 100 and 50, where the 50 entry is an unspecified other
            // entry, give a credit of 100.
            _creditoEntrada.Value = movimentoEntrada.Sum(c => c.ValorIcms);
            var movimentoSaida = movimentos.SomenteSaidas();
            // Exits are summed in full, with no exclusion like the one applied to entries.
            _debitosSaidas.Value = movimentoSaida.Sum(c => c.ValorIcms);
            // The carried-over credit balance and the ICMS payable are copied directly from the
            // apuration summary, not computed from movements.
            _saldoCRTranspPeriodosAnteriores.Value = _parametroGiaRs.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            _icmsProprio.Value = _parametroGiaRs.ResumoApuracaoIcms.ValorImpostoRecolher;
            // Other credits is the sum of the general credit adjustment and the fiscal-document
            // credit adjustment. Example: 10 + 5 gives 15.
            _outrosCreditos.Value = _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteCredito +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteCreditoDocFiscal;
            _outrosDebitos.Value = _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteDebito +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteDebitoDocFiscal;
            // Recomputes the entry sum instead of reading _creditoEntrada, so it equals credit
            // plus other credits. With the numbers above: 100 + 10 + 5 = 115.
            _totalCreditos.Value = movimentoEntrada.Sum(c => c.ValorIcms) +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteCredito +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteCreditoDocFiscal;
            // Works the same way on the debit side: exit ICMS plus both debit adjustments. For
            // example, exits 200 with adjustments 20 and 0 give 220.
            _totalDebitos.Value = movimentoSaida.Sum(c => c.ValorIcms) +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteDebito +
                _parametroGiaRs.ResumoApuracaoIcms.ValorAjusteDebitoDocFiscal;
            // The fields are all assigned before this call, since the line is produced from their
            // current values. The callback then has each movement record append itself with the
            // full parameter movement collection, in the order of _registroMovimentos.
            AppendLine(stringBuilder, stringBuilderChield =>
                _registroMovimentos.ForEach(c => c.Append(stringBuilderChield, movimentos)));
        }

        /// <summary>
        /// Sets the fields whose values never depend on the parameters. It runs once, in the
        /// constructor, and Append does not overwrite any of these fields.
        /// </summary>
        private void SetCamposFixos()
        {
            // Each constant fills its field's full length exactly, so no padding rule applies to
            // it.
            _tP.Value = "****";
            _versao.Value = "08";
            _dataEntrega.Value = "00000000";
            _idRegistro.Value = "ABCE";
            // The carry-over indicator and the two system indicators below always get the same
            // constants, whatever the parameter values.
            _transpSaldoDevedorIcmsProprioProximoMes.Value = "N";
            _indicadorSistemaProprio.Value = "S";
            _indicadorSintegra.Value = "N";
        }
    }
}
