/*
 * Writes one C850 line for each distinct combination of ICMS CST, CFOP and ICMS rate among the
 * movements passed as the first key argument. Operation value, ICMS base and ICMS are summed over
 * each combination.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC850 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _cstIcms = new Alpha("CST_ICMS", 3, false, false, null);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false, false, null);

        public RegistroC850() : base("C850")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOperacao);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first argument must be an IEnumerable<Movimento>; any other type makes the as
            // cast yield null, and GroupBy then throws. Any further arguments are ignored.
            var movimentosAgrupados = (chaveRegistroSuperior[0] as IEnumerable<Movimento>).GroupBy(c => new
            {
                c.CstIcms,
                c.Cfop,
                c.AliqIcms
            });

            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                // Only the digits of the CST are kept, and the rate is written as grouped, not
                // recomputed.
                _cstIcms.Value = movimentoAgrupado.Key.CstIcms.OnlyNumbers();
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _aliqIcms.Value = movimentoAgrupado.Key.AliqIcms;
                // Example: two movements with CST 00, CFOP 5102, rate 18 and ValorContabil values
                // of 100 and 50 give one line with a VL_OPR of 150.
                _valorOperacao.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                // COD_OBS is always written empty.
                _codObs.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Writes nothing; C850 lines come only from the params overload.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
