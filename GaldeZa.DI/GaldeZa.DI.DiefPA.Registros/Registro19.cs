/*
 * Builds the subtype 19 line of a DIEF-PA record, which reports ICMS credits, from the
 * ResumoApuracaoIcms summary held by the injected IDiefPaStore. The constructor registers eighteen
 * fields in a fixed order and passes the movement records to AddRecords. Append then sets each
 * field from the summary or to zero, derives the two subtotals and calls AppendLine once. Every
 * field is reassigned on each Append call, so no value from an earlier call carries into the next
 * line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro19 : RegistroDiefPa, IRegistroMovimentoGia
    {
        /// <summary>
        /// Source of the ICMS summary read in Append. Its ResumoApuracaoIcms must be filled before
        /// Append runs, because it is dereferenced directly.
        /// </summary>
        private readonly IDiefPaStore _diefPaStore;
        readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        /// <summary>
        /// Every monetary field here is declared with 14 digits, scale 2, mandatory and fixed, so
        /// all amounts in the line share one numeric layout.
        /// </summary>
        private readonly NumericoGiaSp _valorCreditoMovFiscal = new NumericoGiaSp("ValorCreditoMovFiscal", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _valorEstornoDebito = new NumericoGiaSp("ValorEstornoDebito", 14, isMandatory: true, isFixed: true, scale: 2);
        /// <summary>
        /// Sum of the presumed-credit total and the other credit items below it. Append computes it
        /// from the fields instead of reading it from the store.
        /// </summary>
        private readonly NumericoGiaSp _outrosCreditoTotal = new NumericoGiaSp("_outrosCredito total", 14, isMandatory: true, isFixed: true, scale: 2);
        /// <summary>
        /// Sum of _incentivoFiscal and _outrosCreditosPresumidos. Append sets both to zero, so this
        /// is zero as well.
        /// </summary>
        private readonly NumericoGiaSp _creditoPresumidoTotal = new NumericoGiaSp("Crédito Presumido Total ", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _incentivoFiscal = new NumericoGiaSp(" Incentivo Fiscal ", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _outrosCreditosPresumidos = new NumericoGiaSp("Outros Créditos Presumidos", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _creditoAtivoImobilizad = new NumericoGiaSp("Crédito do Ativo Imobilizad", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _chequeMoradia = new NumericoGiaSp("chequeMoradia", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _creditoTransferidoChequeMoradia = new NumericoGiaSp("creditoTransferidoChequeMoradia", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _creditoHomologadoAntecipacaoSaida = new NumericoGiaSp("Crédito Homologado por Antecipação na Saída", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _creditoRecolhimentoICMSAntecipadoEspecial = new NumericoGiaSp("Crédito pelo Recolhimento do ICMS Antecipado Especial.", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _creditoRecolhimentoICMSAntecipadoCredito = new NumericoGiaSp("Crédito pelo Recolhimento do ICMS Antecipado Glosa Crédito", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _saldoCredorRecebidoTransfEstabelecimentos = new NumericoGiaSp("Saldo Credor Recebido por Transf. entre Estabelecimentos ", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _saldoCredorRecebidoTransferênciaOutrosEstabelecimentos = new NumericoGiaSp("Saldo Credor Recebido por Transferência de outros Estabelecimentos", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _outrosCredito = new NumericoGiaSp("Outros Crédito", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _saldoCredorPeriodoAnterior = new NumericoGiaSp("Saldo Credor do Período Anterior ", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _total = new NumericoGiaSp("total", 14, isMandatory: true, isFixed: true, scale: 2);

        /// <summary>
        /// The movement list is kept and also handed to AddRecords as IRegistroGia. It must be
        /// non-null, because ToList is called on it.
        /// </summary>
        public Registro19(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        /// <summary>
        /// These calls are the only place this class fixes the sequence in which its fields are
        /// registered with the base class. Keep their order aligned with the subtype 19 layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_valorCreditoMovFiscal);
            AddField(_valorEstornoDebito);
            AddField(_outrosCreditoTotal);
            AddField(_creditoPresumidoTotal);
            AddField(_incentivoFiscal);
            AddField(_outrosCreditosPresumidos);
            AddField(_creditoAtivoImobilizad);
            AddField(_chequeMoradia);
            AddField(_creditoTransferidoChequeMoradia);
            AddField(_creditoHomologadoAntecipacaoSaida);
            AddField(_creditoRecolhimentoICMSAntecipadoEspecial);
            AddField(_creditoRecolhimentoICMSAntecipadoCredito);
            AddField(_saldoCredorRecebidoTransfEstabelecimentos);
            AddField(_saldoCredorRecebidoTransferênciaOutrosEstabelecimentos);
            AddField(_outrosCredito);
            AddField(_saldoCredorPeriodoAnterior);
            AddField(_total);
        
        }

        /// <summary>
        /// Reads the summary once and fills the fields from top to bottom. Each derived field is
        /// assigned after its parts, because it reads them back through To&lt;decimal&gt;().
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var apuracao = _diefPaStore.ResumoApuracaoIcms;
            _subtipoRegistro.Value = "19";


            _valorCreditoMovFiscal.Value = apuracao.ValorCreditoMovFiscal;
            _valorEstornoDebito.Value = apuracao.ValorEstornoDebito;
            _incentivoFiscal.Value = 0m;
            _outrosCreditosPresumidos.Value = 0m;
            // Both parts were just set to 0m, so this always yields 0.
            _creditoPresumidoTotal.Value = _incentivoFiscal.Value.To<decimal>() +
                                             _outrosCreditosPresumidos.Value.To<decimal>();
            _creditoAtivoImobilizad.Value = 0m;
            _chequeMoradia.Value = 0m;
            _creditoTransferidoChequeMoradia.Value = 0m;
            _creditoHomologadoAntecipacaoSaida.Value = 0m;
            _creditoRecolhimentoICMSAntecipadoEspecial.Value = 0m;
            _creditoRecolhimentoICMSAntecipadoCredito.Value = 0m;
            _saldoCredorRecebidoTransfEstabelecimentos.Value = 0m;
            _saldoCredorRecebidoTransferênciaOutrosEstabelecimentos.Value = 0m;
            // The adjustment credit from the summary is the only nonzero part of the other-credits
            // group.
            _outrosCredito.Value = apuracao.ValorAjusteCredito;

            // With every other part at zero, this equals ValorAjusteCredito. For example, an
            // adjustment of 200.00 gives an other-credits total of 200.00.
            _outrosCreditoTotal.Value = _creditoPresumidoTotal.Value.To<decimal>() +
                                    _creditoAtivoImobilizad.Value.To<decimal>()+
                                    _chequeMoradia.Value.To<decimal>() +
                                    _creditoTransferidoChequeMoradia.Value.To<decimal>() +
                                    _creditoHomologadoAntecipacaoSaida.Value.To<decimal>() +
                                    _creditoRecolhimentoICMSAntecipadoEspecial.Value.To<decimal>() + 
                                    _creditoRecolhimentoICMSAntecipadoCredito.Value.To<decimal>() +
                                    _saldoCredorRecebidoTransfEstabelecimentos.Value.To<decimal>() +
                                    _saldoCredorRecebidoTransferênciaOutrosEstabelecimentos.Value.To<decimal>() +
                                    _outrosCredito.Value.To<decimal>();

            _saldoCredorPeriodoAnterior.Value = apuracao.ValorSaldoCredorAnterior;
            // The line total is summed straight from the summary values, not from the fields. With
            // movement credit 1000.00, debit reversal 50.00, adjustment 200.00 and prior balance
            // 300.00 it comes to 1550.00. That matches fiscal credit + reversal + other-credits
            // total + prior balance only while the zeroed items stay zero, since a value later put
            // into one of them would not be part of this sum.
            decimal totalCalculadoEmViewApuração = apuracao.ValorCreditoMovFiscal +
                                                           apuracao.ValorEstornoDebito +
                                                           apuracao.ValorAjusteCredito +
                                                           apuracao.ValorSaldoCredorAnterior;

            _total.Value = totalCalculadoEmViewApuração;
           

            // Emits one line from the current field values through the base class, once per Append
            // call.
            AppendLine(stringBuilder);
        }
    }
}
