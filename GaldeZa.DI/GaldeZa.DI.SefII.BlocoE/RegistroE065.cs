/*
 * Writes E065 lines from a movement list given by the caller, one line per group of movements
 * sharing ICMS rate and CFOP. An empty list instead yields a single all-zero line with CFOP 0000.
 * The field objects are shared state that is overwritten before each AppendLine call. The params
 * overload writes nothing, so output comes only through the list overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE065 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS_P", 1, true, false, 2);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 1, true, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_P", 1, true, false, 2);
        private readonly Numerico _indicadorOperacao = new Numerico("IND_IMUN", 1, true, false, 0);

        public RegistroE065(IStoreSef storeSef) : base("E065")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cfop);
            AddField(_valorBaseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_indicadorOperacao);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The key is the pair of rate and CFOP, so one CFOP at two rates gives two lines. For
            // example, two movements at rate 18 with CFOP 5102, BaseIcms 100 and 50 and
            // ValorIcmsOutras 10 and 0, give one line with base 160.
            var mvs = movimentos.GroupBy(v => new {v.AliqIcms, v.Cfop});
            foreach (var mvGroup in mvs)
            {
                _cfop.Value = mvGroup.Key.Cfop;
                _valorBaseIcms.Value = mvGroup.Sum(v => v.BaseIcms) + mvGroup.Sum(v => v.ValorIcmsOutras);
                _aliqIcms.Value = mvGroup.Key.AliqIcms;
                _valorIcms.Value = mvGroup.Sum(v => v.ValorIcms);
                _indicadorOperacao.Value = 0;
                AppendLine(stringBuilder);

            }
            // Ensures the block still holds one line when no movement exists.
            if (!mvs.Any())
            {
                _cfop.Value = "0000";
                _valorBaseIcms.Value = decimal.Zero;
                _aliqIcms.Value = decimal.Zero;
                _valorIcms.Value = decimal.Zero;
                _indicadorOperacao.Value = 0;
                AppendLine(stringBuilder);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
