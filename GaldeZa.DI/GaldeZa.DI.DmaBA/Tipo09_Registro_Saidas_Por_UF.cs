/*
 * Writes the type "09" records that total outbound movements per state. ObterMovimentosSaidas
 * selects movements whose CFOP belongs to any outbound CFOP list. Append then applies
 * SomenteSemEstados with "BA" and "EX" and CfopsDma.SaidasForaEstado, groups the result by Estado
 * in ascending order and writes one line per state, followed by a "ZZ" line over the whole set. On
 * each line the contábil and base values are split into non-contributor movements, those whose
 * CFOP is in CfopNaoContribuinteDma, and contributor movements, found as total minus
 * non-contributor. The "outras" and ST values are not split this way. The field objects are shared
 * across lines and fully reassigned before each AppendLine.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo09_Saidas_Por_Uf : RegistroDmaBaWithDefaults
    {
        private readonly AlphaDmaBa _siglaUf = new AlphaDmaBa("UF", 2);

        private readonly NumericoZeroEsquerda _valorContabilNaoContribuinte = new NumericoZeroEsquerda("VL_CONTABIL_NAO_CONTRIB",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorContabilContribuinte = new NumericoZeroEsquerda("VL_CONTABIL_SAIDAS_CONTRIB",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorBaseCalculoNaoContribuinte = new NumericoZeroEsquerda("VL_BASE_CALCULO_NAO_CONTRIB",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorBaseCalculoContribuinte = new NumericoZeroEsquerda("VL_BASE_CALCULO_CONTRIB",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutrasSaidas = new NumericoZeroEsquerda("VL_OUTRAS_SAIDAS",
            12, true, true, 2, true);

        private readonly NumericoZeroEsquerda _valorIcmsStSaidas = new NumericoZeroEsquerda("VL_ICMS_ST_SAIDAS",
            12, true, true, 2, true);


        public Tipo09_Saidas_Por_Uf() : base("09")
        {
            AddFields();
        }
        private void AddFields()
        {
            this.AddField(_siglaUf);
            this.AddField(_valorContabilNaoContribuinte);
            this.AddField(_valorContabilContribuinte);
            this.AddField(_valorBaseCalculoNaoContribuinte);
            this.AddField(_valorBaseCalculoContribuinte);
            this.AddField(_valorOutrasSaidas);
            this.AddField(_valorIcmsStSaidas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // Both filters run before ToList, so the per-state lines and the ZZ total see exactly
            // the same movements.
            var saidas = CfopsDma.SaidasForaEstado
                (ObterMovimentosSaidas().SomenteSemEstados("BA", "EX")).ToList();




            var saidasPorUF = saidas.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado);
            foreach (var saidasUf in saidasPorUF)
            {
                _siglaUf.Value = saidasUf.Key.Estado;


                if (!saidasUf.IsEmpty())
                {
                    // This list is the subset of the state's movements whose CFOP is in
                    // CfopNaoContribuinteDma; it is materialised because it is summed twice.
                    var naoContribuintes = saidasUf.SomenteComCfops(CfopsDma.CfopNaoContribuinteDma).ToList();


                    _valorContabilNaoContribuinte.Value = naoContribuintes.Sum(c => c.ValorContabil);
                    // The contributor value is derived by subtraction rather than by a separate
                    // filter. Example: a state total of 1000 with 300 in non-contributor CFOPs
                    // gives 700 for contributors.
                    _valorContabilContribuinte.Value = saidasUf.Sum(c => c.ValorContabil) - naoContribuintes.Sum(c => c.ValorContabil);
                    _valorBaseCalculoNaoContribuinte.Value = naoContribuintes.Sum(c => c.BaseIcms);
                    _valorBaseCalculoContribuinte.Value = saidasUf.Sum(c => c.BaseIcms) - naoContribuintes.Sum(c => c.BaseIcms);
                    // The "outras" and ST columns cover all of the state's movements, contributor
                    // and non-contributor alike.
                    _valorOutrasSaidas.Value = saidasUf.Sum(c => c.ValorIcmsOutras);
                    _valorIcmsStSaidas.Value = saidasUf.Sum(c => c.ValorIcmsSt);
                    AppendLine(stringBuilder);
                }


            }


            _siglaUf.Value = "ZZ";

            // The ZZ split is recomputed over the whole set instead of adding up the per-state
            // lines. Because each movement falls in exactly one state group, the results are the
            // same.
            var naoContribuintesFinal = saidas.SomenteComCfops(CfopsDma.CfopNaoContribuinteDma).ToList();

            _valorContabilNaoContribuinte.Value = naoContribuintesFinal.Sum(c => c.ValorContabil);
            _valorContabilContribuinte.Value = saidas.Sum(c => c.ValorContabil) - naoContribuintesFinal.Sum(c => c.ValorContabil);
            _valorBaseCalculoNaoContribuinte.Value = naoContribuintesFinal.Sum(c => c.BaseIcms);
            _valorBaseCalculoContribuinte.Value = saidas.Sum(c => c.BaseIcms) - naoContribuintesFinal.Sum(c => c.BaseIcms);
            _valorOutrasSaidas.Value = saidas.Sum(c => c.ValorIcmsOutras);
            _valorIcmsStSaidas.Value = saidas.Sum(c => c.ValorIcmsSt);
            // The ZZ line is written even with no qualifying movements, and then every value is
            // zero.
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Fully qualified generic types are used because this file does not import
        /// System.Collections.Generic. The CFOP lists are joined into one list and then used to
        /// filter ParametroDmaBa.Movimentos.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosSaidas()
        {
            var todosCfops = new System.Collections.Generic.List<string>();

            todosCfops.AddRange(CfopsDma.cfopsSaidasVendas);
            todosCfops.AddRange(CfopsDma.cfopsSaidasTransferencias);
            todosCfops.AddRange(CfopsDma.cfopsSaidasDevolucoesAnulacoes);
            todosCfops.AddRange(CfopsDma.cfopsSaidasEnergia);
            todosCfops.AddRange(CfopsDma.cfopsSaidasComunicacoes);
            todosCfops.AddRange(CfopsDma.cfopsSaidasTransportes);
            todosCfops.AddRange(CfopsDma.cfopsSaidasOutras);

            todosCfops.AddRange(CfopsDma.cfopsExteriorDevolucoesAnulacoes);
            todosCfops.AddRange(CfopsDma.cfopsExteriorComunicacoes);
            todosCfops.AddRange(CfopsDma.cfopsExteriorOutras);

            return ParametroDmaBa.Movimentos.SomenteComCfops(todosCfops.ToArray()).ToList();
        }
    }
}
