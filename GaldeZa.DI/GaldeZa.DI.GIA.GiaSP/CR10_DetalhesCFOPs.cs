/*
 * Builds one GIA-SP record of type "10" per CFOP found in a list of movements, writing the totals
 * of each CFOP and then letting the child registers write their lines from that CFOP's movements.
 * A caller passes the movements through Append(stringBuilder, movimentos), which stores them in
 * _movimentos before the grouping pass in Append(stringBuilder) runs. The field objects are shared
 * state: the same instances are reassigned for every CFOP group and written by AppendLine before
 * the next group overwrites them. The derived fields read back fields set earlier in the loop, so
 * the assignment order inside the loop matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR10_DetalhesCFOPs : RegistroGiaSp, IRegistroMovimentoGia, IRegistroGia
    {
        private IParametroGiaSP _parametroGiaSp;
        /// <summary>
        /// Child registers; each one is handed the current CFOP group's movements while this
        /// record's line is being written.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        /// <summary>
        /// Set only by Append(stringBuilder, movimentos); calling the override
        /// Append(stringBuilder) before that leaves it null and GroupBy throws.
        /// </summary>
        private List<GaldeZa.DI.Sped.Movimento> _movimentos;

        // 10 -- CFOP
        private readonly Campos.NumericoCodigoIdentificacaoGiaSp _cfop = new Campos.NumericoCodigoIdentificacaoGiaSp("CFOP", 6, true);
        /// <summary>
        /// These values are recomputed for every CFOP group in Append.
        /// </summary>
        private readonly Campos.NumericoGiaSp _valorContabil = new Campos.NumericoGiaSp("ValorContábil", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorBaseCalculo = new Campos.NumericoGiaSp("BaseCálculo", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorImposto = new Campos.NumericoGiaSp("Imposto", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorIsentasNaoTributadas = new Campos.NumericoGiaSp("IsentasNãoTrib", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _outrosValores = new Campos.NumericoGiaSp("Outras", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorImpostoRetidoPorSubstituicaoTributaria = new Campos.NumericoGiaSp("ImpostoRetidoST", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorImpostoRetidoSubstitutoSt = new Campos.NumericoGiaSp("ImpRetSubstitutoST", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _valorImpostoRetidoPorSubstituicaoTributariaSubstituido = new Campos.NumericoGiaSp("ImpRetSubstituído", 15, true, true, 2);
        private readonly Campos.NumericoGiaSp _outrosImpostos = new Campos.NumericoGiaSp("OutrosImpostos", 15, true, true, 2);
        private readonly Campos.NumericoQuantidadeFilhoGiaSp _q14 = new Campos.NumericoQuantidadeFilhoGiaSp("Q14", "14");

        public CR10_DetalhesCFOPs(IParametroGiaSP parametroGiaSp, List<IRegistroMovimentoGia> registroMovimentos)
            : base("10")
        {
            _parametroGiaSp = parametroGiaSp;
            _registroMovimentos = registroMovimentos;

            // Fields and child registers are registered once here; after this, Append only changes
            // field values.
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }
        private void AddFields()
        {
            this.AddField(_cfop);
            this.AddField(_valorContabil);
            this.AddField(_valorBaseCalculo);
            this.AddField(_valorImposto);
            this.AddField(_valorIsentasNaoTributadas);
            this.AddField(_outrosValores);
            this.AddField(_valorImpostoRetidoPorSubstituicaoTributaria);
            this.AddField(_valorImpostoRetidoSubstitutoSt);
            this.AddField(_valorImpostoRetidoPorSubstituicaoTributariaSubstituido);
            this.AddField(_outrosImpostos);
            this.AddField(_q14);
        }
        public override void Append(Sped.IStringBuilder stringBuilder)
        {
            // Groups are ordered by CFOP text, so records come out in ascending string order of
            // the code.
            var agrupamento = _movimentos.GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop);
            foreach (var cfopAgrupamento in agrupamento)
            {
                this._cfop.Value = cfopAgrupamento.Key.Cfop;

                // For interstate CFOPs only the movements picked out by the interstate entry and
                // exit filters count toward accounting value and base; other CFOPs sum every
                // movement in the group.
                if (IsCfopInterstadual(cfopAgrupamento.Key.Cfop))
                {
                    List<Movimento> entradasInterestaduais = cfopAgrupamento.SomenteEntradasInterestaduais().ToList();
                    List<Movimento> saisInterestaduais = cfopAgrupamento.SomenteSaidasInterestaduais().ToList();

                    this._valorContabil.Value = entradasInterestaduais.Sum(v => v.ValorContabil)
                        + saisInterestaduais.Sum(v => v.ValorContabil);
                    this._valorBaseCalculo.Value = entradasInterestaduais.Sum(v => v.BaseIcms)
                        + saisInterestaduais.Sum(v => v.BaseIcms);
                }
                else
                {
                    this._valorContabil.Value = cfopAgrupamento.Sum(v => v.ValorContabil);
                    this._valorBaseCalculo.Value = cfopAgrupamento.Sum(v => v.BaseIcms);
                }
                this._valorImposto.Value = cfopAgrupamento.Sum(c => c.ValorIcms);
                this._valorIsentasNaoTributadas.Value = cfopAgrupamento.Sum(c => c.ValorIcsmIsentas);

                // Movements with CST "0.61" feed the residual added to Outras; all the others feed
                // OutrosImpostos.
                var movimentosCST61 = cfopAgrupamento.Where(m => m.CstIcms == "0.61").ToList();
                var movimentosSemCST61 = cfopAgrupamento.Where(m => m.CstIcms != "0.61").ToList();

                var valorIcmsStSaida = cfopAgrupamento.SomenteSaidas().SomenteInterestaduais().Sum(c => c.ValorIcmsSt);
                var valorIcmsStEnergiaEletricaEntrada = cfopAgrupamento.SomenteEntradasInterestaduais().SomenteEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);
                var valorIcmsStEntradasReteridos = cfopAgrupamento.SomenteEntradasInterestaduais().SomenteSemEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);

                // Sums interstate exit ICMS-ST with the highlighted ST of interstate entries, both
                // energy and non-energy.
                this._valorImpostoRetidoPorSubstituicaoTributaria.Value = valorIcmsStSaida + valorIcmsStEnergiaEletricaEntrada + valorIcmsStEntradasReteridos;
                this._valorImpostoRetidoSubstitutoSt.Value = cfopAgrupamento.Sum(c => c.ValorIcmsSt);
                // An entry counts its highlighted ST only when it has no ICMS-ST of its own, e.g.
                // ValorIcmsSt 0 and highlighted 30 adds 30, ValorIcmsSt 5 adds 0.
                this._valorImpostoRetidoPorSubstituicaoTributariaSubstituido.Value = cfopAgrupamento.SomenteEntradas().Sum(c => c.ValorIcmsSt > 0 ? 0 : c.ValorICMSSTDestacado);
                // Must run after the two retained-ST fields above are set, because both methods
                // read them back.
                DefineValorOutrosImpostosParaOutrosValores(movimentosCST61, cfopAgrupamento);
                DefineValorOutrosImpostos(movimentosSemCST61);

                List<Movimento> movimentoAgrupado = cfopAgrupamento.ToList();
                // The callback gives the children this group's movements, so their lines follow
                // this CFOP's record.
                this.AppendLine(stringBuilder, (stringBuilderChield) =>
                {
                    this._registroMovimentos.ForEach(c => c.Append(stringBuilderChield, movimentoAgrupado));
                });
            }
        }
        /// <summary>
        /// The parsed value comes from the symbol-stripped text, while the "360" and "9" checks
        /// read characters 2 to 4 and character 2 of the raw string; null or empty returns false.
        /// </summary>
        public bool IsCfopReferenteSt(string cfop)
        {
            if (String.IsNullOrEmpty(cfop))
                return false;

            var value = int.Parse(cfop.NoSimbols().Substring(1, 3));
            bool isCfopSt360 = cfop.Substring(1, 3) == "360";
            bool isCfop9 = cfop.Substring(1, 1) == "9";
            bool isCfop401To449 = value >= 401 && value <= 449;
            bool isCfop651To669 = value >= 651 && value <= 669;

            return isCfopSt360 || isCfop9 || isCfop401To449 || isCfop651To669;
        }
        private static bool IsCfopInterstadual(string pCfop)
        {
            // Requires a non-null code; a leading 2 or 6 marks it as interstate.
            return pCfop.StartsWith("2") || pCfop.StartsWith("6");
        }

        private void DefineValorOutrosImpostos(List<Movimento> movimentos)
        {
            // With no non-"0.61" movements the field is zeroed instead of keeping the previous
            // group's value.
            if (!movimentos.Any())
            {
                this._outrosImpostos.Value = 0;
                return;
            }

            var impostoRetido = this._valorImpostoRetidoSubstitutoSt.Value.To<decimal>() + this._valorImpostoRetidoPorSubstituicaoTributariaSubstituido.Value.To<decimal>();
            // Residual = accounting value minus base, exempt and other amounts, minus both
            // retained-ST values; e.g. 1000 - (600 + 100 + 50) - 80 = 170.
            var o = movimentos.Sum(m => m.ValorContabil) - (movimentos.Sum(m => m.BaseIcms) + movimentos.Sum(m => m.ValorIcsmIsentas) + movimentos.Sum(m => m.ValorIcmsOutras)) - impostoRetido;

            // Negative residuals are clamped to 0.
            if (o <= 0)
                o = 0;

            this._outrosImpostos.Value = o;
        }
        private void DefineValorOutrosImpostosParaOutrosValores(List<Movimento> movimentosCST61, IEnumerable<Movimento> movimentosCfop)
        {
            // Outras always starts as the sum of the group's other-ICMS amounts, whether or not
            // any movement has CST "0.61".
            this._outrosValores.Value = movimentosCfop.Sum(c => c.ValorIcmsOutras);

            if (!movimentosCST61.Any())
                return;

            var impostoRetido = this._valorImpostoRetidoSubstitutoSt.Value.To<decimal>() + this._valorImpostoRetidoPorSubstituicaoTributariaSubstituido.Value.To<decimal>();
            // Same residual formula as DefineValorOutrosImpostos, but only over the CST "0.61"
            // movements; e.g. other amounts of 50 and a residual of 170 give Outras 220.
            var o = movimentosCST61.Sum(m => m.ValorContabil) - (movimentosCST61.Sum(m => m.BaseIcms) + movimentosCST61.Sum(m => m.ValorIcsmIsentas) + movimentosCST61.Sum(m => m.ValorIcmsOutras)) - impostoRetido;

            if (o <= 0)
                o = 0;

            this._outrosValores.Value = this._outrosValores.Value.To<decimal>() + o;
        }

        /// <summary>
        /// Entry point used when this record is itself driven with a movement list; it stores the
        /// list and runs the grouping pass.
        /// </summary>
        public void Append(Sped.IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
