/*
 * Writes one E080 line per Z reduction held in the store. Most totals come from the reduction
 * itself, while the ICMS base and tax are summed from its movements. All input comes from
 * _storeSef rather than from the arguments: the chave overload ignores its parameters and the list
 * overload does nothing. Every line reuses the same field objects, which are overwritten before
 * each AppendLine call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE080 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _indicadorTotalizacao = new Numerico("IND_TOT", 1, true, false, 0);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true, null);
        private readonly Numerico _numeroOrdem = new Numerico("NUM_MR", 1, true, false, 0);
        private readonly NumericoData _dataDoc = new NumericoData("DT_DOC", true);

        private readonly Numerico _vendaBruta = new Numerico("VL_BRT", 1, true, false, 2);
        private readonly Numerico _valorCanceladoIcms = new Numerico("VL_CANC_ICMS", 1, true, false, 2);
        private readonly Numerico _valorDescontoIcms = new Numerico("VL_DESC_ICMS", 1, true, false, 2);
        private readonly Numerico _valorAcrescimo = new Numerico("VL_ACMO_ICMS", 1, true, false, 2);
        private readonly Numerico _valorOperacaoIss = new Numerico("VL_OP_ISS", 1, true, false, 2);
        private readonly Alpha _codigoClasse = new Alpha("COP", 4, false, false, null);
        private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12, false, false, null);
        private readonly Numerico _valorContabilDia = new Numerico("VL_CONT", 1, true, false, 2);
        private readonly Numerico _baseCalculoIcms = new Numerico("VL_BC_ICMS", 1, true, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, true, false, 2);
        private readonly Numerico _valorIcmsIsento = new Numerico("VL_ISCT_ICMS", 1, true, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ST", 1, true, false, 2);
        private readonly Numerico _indObs = new Numerico("IND_OBS", 1, true, false, 0);

        public RegistroE080(IStoreSef storeSef) : base("E080")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadorTotalizacao);
            AddField(_codigoModelo);
            AddField(_numeroOrdem);
            AddField(_dataDoc);
            AddField(_vendaBruta);
            AddField(_valorCanceladoIcms);
            AddField(_valorDescontoIcms);
            AddField(_valorAcrescimo);
            AddField(_valorOperacaoIss);
            AddField(_codigoClasse);
            AddField(_numeroLancamentoContabil);
            AddField(_valorContabilDia);
            AddField(_baseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsIsento);
            AddField(_valorIcmsSt);
            AddField(_indObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // Sequence number for NUM_MR, counted across all reductions in store order: the first
            // line gets 1, the second 2, and so on.
            var ordem = 1;
            foreach (var mreducaoZ in _storeSef.ReducoesZ)
            {
                // First throws InvalidOperationException if no equipment has a Codigo equal to the
                // reduction's EquipamentoId, which stops the whole loop.
                var equipamentoEcf = _storeSef.EquipamentosEcfs.First(v => v.Codigo == mreducaoZ.EquipamentoId);
                // Only the movements that SomenteReducaoZ returns for this reduction feed the base
                // and ICMS sums below, and an empty result gives zero for both.
                var movimentos = _storeSef.Movimentos.SomenteReducaoZ(mreducaoZ);

                // Totalization indicator and IND_OBS are fixed at 0 on every line.
                _indicadorTotalizacao.Value = 0;
                _codigoModelo.Value = equipamentoEcf.CodigoModelo;
                _numeroOrdem.Value = ordem++;
                _dataDoc.Value = mreducaoZ.DataEmissao;
                _vendaBruta.Value = mreducaoZ.VendaBruta;
                _valorCanceladoIcms.Value = mreducaoZ.ValorCancelamento;
                _valorDescontoIcms.Value = mreducaoZ.ValorDesconto;
                _valorAcrescimo.Value = mreducaoZ.ValorAcrescimo;
                // ISS value and accounting entry number are always written as zero and empty. COP
                // is never assigned here, so it keeps whatever value the field holds.
                _valorOperacaoIss.Value = decimal.Zero;
                _numeroLancamentoContabil.Value = string.Empty;
                // Accounting, exempt and ST values are read straight from the reduction, while the
                // base and ICMS lines below are recomputed from movements.
                _valorContabilDia.Value = mreducaoZ.ValorLiquido;
                _baseCalculoIcms.Value = movimentos.Sum(v => v.BaseIcms);
                _valorIcms.Value = movimentos.Sum(v => v.ValorIcms);
                _valorIcmsIsento.Value = mreducaoZ.ValorIsentos;
                _valorIcmsSt.Value = mreducaoZ.ValorIcmsSt;
                _indObs.Value = 0;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
