/*
 * Builds the subtype 20 line of a DIEF-PA record, which reports the ICMS debit balance, its
 * deductions and the amount payable. It reads the ResumoApuracaoIcms summary from the injected
 * IDiefPaStore. The constructor registers ten fields in order and passes the movement records to
 * AddRecords. Append reassigns every field, derives the deduction total and the subtotal, and
 * calls AppendLine once.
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
    public class Registro20 : RegistroDiefPa, IRegistroMovimentoGia
    {
        private readonly IDiefPaStore _diefPaStore;
        readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        private readonly NumericoGiaSp _saldoDevedor = new NumericoGiaSp("_saldoDevedor", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _deducoes = new NumericoGiaSp("_deducoes", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _leiSemear = new NumericoGiaSp("_leiSemear", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _outrasDeducoes = new NumericoGiaSp("_outrasDeducoes", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _linha = new NumericoGiaSp("_linha", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _subTotal = new NumericoGiaSp("_subTotal", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _lei6489 = new NumericoGiaSp("_lei6489", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _icmsReceber = new NumericoGiaSp("_icmsReceber", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _saldoCredorTransp = new NumericoGiaSp("_saldoCredorTransp", 14, isMandatory: true, isFixed: true, scale: 2);

        /// <summary>
        /// The movement list must be non-null, because ToList is called on it before it is handed
        /// to AddRecords.
        /// </summary>
        public Registro20(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        /// <summary>
        /// The order of these calls fixes the sequence in which the fields are registered. Keep it
        /// aligned with the subtype 20 layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_saldoDevedor);
            AddField(_deducoes);
            AddField(_leiSemear);
            AddField(_outrasDeducoes);
            AddField(_linha);
            AddField(_subTotal);
            AddField(_lei6489);
            AddField(_icmsReceber);
            AddField(_saldoCredorTransp);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var apuracao = _diefPaStore.ResumoApuracaoIcms;
            _subtipoRegistro.Value = "20";


            _saldoDevedor.Value = apuracao.ValorSaldoApuracao;
            _leiSemear.Value = 0m;
            _outrasDeducoes.Value = apuracao.ValorDeducoesApuracao;
            // Deductions are the Lei Semear amount, fixed at zero, plus ValorDeducoesApuracao, so
            // they equal the summary's deductions.
            _deducoes.Value = _leiSemear.Value.To<decimal>()+ 
                                    _outrasDeducoes.Value.To<decimal>();
            _linha.Value = 0m;
            // Subtotal is the debit balance minus the deductions, for example 800.00 − 120.00 =
            // 680.00. If the deductions exceed the balance the result is negative, and nothing
            // here bounds it.
            _subTotal.Value = _saldoDevedor.Value.To<decimal>() - _deducoes.Value.To<decimal>();
            _lei6489.Value = 0m;
            // The amount payable comes straight from ValorImpostoRecolher and is not derived from
            // _subTotal, so the two values can differ.
            _icmsReceber.Value = apuracao.ValorImpostoRecolher;

            // The carried-over credit balance is also taken directly from the summary.
            _saldoCredorTransp.Value = apuracao.ValorSaldoCredorTransp;
           


            AppendLine(stringBuilder);
        }
    }
}
