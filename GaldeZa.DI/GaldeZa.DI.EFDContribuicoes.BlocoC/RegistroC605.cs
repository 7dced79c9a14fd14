/*
 * Writes COFINS summary lines for the movements passed in by the parent record. Movements are
 * grouped by COFINS CST and rate, and each group yields one line with summed item, base and tax
 * values.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC605 : Registro
    {
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, true);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, true, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, true);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        public RegistroC605()
            : base("C605")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstCofins);
            AddField(_valorItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The key is read as the movement set; when it holds no movements, no line is written.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();
            
            // Example: three movements with CST 01 at rate 7.6 and one with CST 06 at rate 0 give
            // two lines, the first summing three movements.
            var movimentosAgrupados = movimentos.GroupBy(c => new { CstCofins = c.CstCOFINS, AliqCofins = c.AliqCOFINS });
            foreach (var itensMovimento in movimentosAgrupados)
            {
                _cstCofins.Value = itensMovimento.Key.CstCofins;
                // VL_ITEM sums ValorContabil, whereas C870 uses the merchandise value.
                _valorItem.Value = itensMovimento.Sum(c => c.ValorContabil);
                _valorBaseCofins.Value = itensMovimento.Sum(c => c.BaseCOFINS);
                _aliqCofins.Value = itensMovimento.Key.AliqCofins;
                _valorCofins.Value = itensMovimento.Sum(c => c.ValorCOFINS);
                // The account code is taken only from the group's first movement, so codes on the
                // other movements in the group do not appear.
                _codigoContaContabil.Value = itensMovimento.First().AccountCode;

                AppendLine(stringBuilder);
            }
        }
    }
}
