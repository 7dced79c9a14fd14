/*
 * Writes D205 lines that detail COFINS for the movements a parent record passes in through its key
 * arguments, keeping only movements that carry COFINS. The movements are grouped by COFINS CST,
 * account code and rate. Each group fills the shared field objects and writes one line, so after
 * the loop the fields hold the last group's values.
 */
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    /// <summary>
    /// 2.7.17 - Registro D205: Detalhamento do Valor da COFINS
    /// </summary>

    public class RegistroD205 : Registro
    {
        private readonly NumericoCodigoIdentificacao _cstCofins =
            new NumericoCodigoIdentificacao("CST_COFINS", 2, true);

        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);

        public RegistroD205() : base("D205")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cstCofins);
            AddField(_valorItem);
			AddField(_baseCofins);
			AddField(_aliquotaCofins);
			AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComCofins();
            // The rate is a grouping key, so different rates give separate lines. Movements (CST
            // 01, account A, rate 7.6) worth 100 and 200, plus one at rate 3, produce two lines:
            // one with VL_ITEM 300 and one with the third movement's value.
            var agrupamento = from c in movimentos
                group c by new
                {
                    c.CstCOFINS,
                    c.AccountCode,
                    c.AliqCOFINS
                };

            foreach (var item in agrupamento)
            {
                _cstCofins.Value = item.Key.CstCOFINS;
                _valorItem.Value = item.Sum(v => v.ValorContabil);
                _baseCofins.Value = item.Sum(v => v.BaseCOFINS);
                _aliquotaCofins.Value = item.Key.AliqCOFINS;
                _valorCofins.Value = item.Sum(v => v.ValorCOFINS);
                _codigoContaAnalitica.Value = item.Key.AccountCode;

                // The field objects are reused from group to group, so every field is set before
                // each line is written.
                AppendLine(stringBuilder);
            }
        }
    }
}
