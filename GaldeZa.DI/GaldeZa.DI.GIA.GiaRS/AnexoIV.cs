/*
 * Builds the fixed-layout GIA/RS record tagged "X04", which holds one occurrence with the period
 * dates, the state registration, a sequence number and either an amount due or an amount paid. The
 * constructor sets the constant values, registers the fields in output order and hands the nested
 * movement records to the base class. Append later fills the period-dependent values from the
 * parameter object and derives the amount from its ICMS assessment summary.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoIV : RegistroGiaRS, IRegistroMovimentoGia
    {
        #region Campos Record

        /// <summary>
        /// Supplies the dates, the entity's IE, the sequence counter and the ICMS summary; it is
        /// read on every Append call rather than once at construction.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10, true);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2, true);
        private readonly NumericoDiaGiaRS _periodoApuracaoDi = new NumericoDiaGiaRS("Periodo_ApuracaoDi", true);
        private readonly NumericoDiaGiaRS _periodoApuracaoDf = new NumericoDiaGiaRS("Periodo_ApuracaoDf", true);
        private readonly NumericoAnoGiaRS _mesEAnoDaApuracao = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoDataGiaRS _vencimento = new NumericoDataGiaRS("Vencimento", true);
        private readonly NumericoGiaRS _valorDevido = new NumericoGiaRS("Valor_Devido", 13, true, true, 2);
        private readonly NumericoGiaRS _valorPago = new NumericoGiaRS("Valor_Pago", 13, true, true, 2);

        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        #endregion
        
        public AnexoIV(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentos) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentos;

            // The constant values are assigned before any field is registered, so every field
            // carries its value from the start.
            SetCamposFixos();
            // The order of the AddField calls is the order in which the fields are registered with
            // the base class.
            AddFields();
            // The same movement list is stored in _registroMovimentos and passed to the base class
            // as IRegistroGia items; ToList builds a new list, so items added to the caller's list
            // later are not in the copy the base class received.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X04";
            _qtdeOcorrencia.Value = "01";
        }

        private void AddFields()
        {
            AddField(_tP);
            AddField(_versao);
            AddField(_diaInicialMesReferencia);
            AddField(_diaFinalMesReferência);
            AddField(_mesEAnoDoMesReferencia);
            AddField(_iscricaoEstadual);
            AddField(_sequencia);
            AddField(_idRegistro);
            AddField(_qtdeOcorrencia);
            AddField(_periodoApuracaoDi);
            AddField(_periodoApuracaoDf);
            AddField(_mesEAnoDaApuracao);
            AddField(_vencimento);
            AddField(_valorDevido);
            AddField(_valorPago);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var resumoApuracaoIcms = _parametroGiaRs.ResumoApuracaoIcms;
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            // GetSequencial is called once per Append, so each call takes one more value from the
            // parameter's counter.
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            _periodoApuracaoDi.Value = _parametroGiaRs.DataInicial;
            _periodoApuracaoDf.Value = _parametroGiaRs.DataFinal;
            // The assessment month and year come from DataFinal, while the reference month and
            // year above come from DataReferencia.
            _mesEAnoDaApuracao.Value = _parametroGiaRs.DataFinal;
            _vencimento.Value = _parametroGiaRs.DataReferencia;
            
            // Debits are the fiscal-movement debits plus the reversed credits, and credits are the
            // movement credits, the prior credit balance, the reversed debits and the credit
            // adjustments. For example, debits 1000 + 0 and credits 600 + 200 + 0 + 100 = 900 give
            // 100, which goes to valor devido.
            var debito = resumoApuracaoIcms.ValorDebitoMovFiscal + resumoApuracaoIcms.ValorEstornoCredito;
            var credito = resumoApuracaoIcms.ValorCreditoMovFiscal + resumoApuracaoIcms.ValorSaldoCredorAnterior + resumoApuracaoIcms.ValorEstornoDebito + resumoApuracaoIcms.ValorAjusteCredito;
            var resultado = debito - credito;
            // A zero or negative result goes to valor pago as a positive number, for example
            // credits 1200 against debits 1000 give 200. A result of exactly 0 sets valor pago to
            // 0. Only one of the two fields is assigned per call, and the other keeps whatever
            // value it already had.
            if (resultado > 0)
            {
                _valorDevido.Value = resultado;
            }
            else
            {
                _valorPago.Value = credito - debito;
            }
        }
    }
}
