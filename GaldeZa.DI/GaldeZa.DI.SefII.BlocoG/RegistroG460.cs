/*
 * Writes one G460 line per state (UF) from the movements passed by the caller, after dropping
 * cancelled ones. Within a state, accounting value and ICMS base are split into contributor and
 * non-contributor totals through the GIA filter extensions. ICMS, ST, exempt and other amounts are
 * summed over the whole group. Several columns are always written as zero. The params overload
 * writes nothing, and an empty or fully cancelled list yields no line at all.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG460 : Registro, IRegistroMovimentoFilho
    {
        private IStoreSef _storeSef;

        private readonly Alpha _unidadeFederacao = new Alpha("UF", 2, false, false, null);
        private readonly Numerico _valorContabilNaoContribuite = new Numerico("VL_CONT_NC_UF", 1, false, false, 2);
        private readonly Numerico _valorContabilContribuite = new Numerico("VL_CONT_C_UF", 1, false, false, 2);
        private readonly Numerico _valorOperIss = new Numerico("VL_OP_ISS_UF", 1, false, false, 2);
        private readonly Numerico _valorBaseIcmsNaoContribuinte = new Numerico("VL_BC_ICMS_NC_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsContribuinte = new Numerico("VL_BC_ICMS_C_UF", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsPetroleo = new Numerico("VL_ICMS_PETR_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsEnergia =  new Numerico("VL_ICMS_EEL_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsStPetEner = new Numerico("VL_ICMS_ST_OUT_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacao = new Numerico("VL_AT_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsIsentas = new Numerico("VL_ISNT_ICMS_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsOutras = new Numerico("VL_OUT_ICMS_UF", 1, false, false, 2);

        public RegistroG460(IStoreSef storeSef) : base("G460")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_unidadeFederacao);
            AddField(_valorContabilNaoContribuite);
            AddField(_valorContabilContribuite);
            AddField(_valorOperIss);
            AddField(_valorBaseIcmsNaoContribuinte);
            AddField(_valorIcmsContribuinte);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorIcmsPetroleo);
            AddField(_valorIcmsEnergia);
            AddField(_valorIcmsStPetEner);
            AddField(_valorIcmsAntecipacao);
            AddField(_valorIcmsIsentas);
            AddField(_valorIcmsOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Reassigning the parameter to a new list leaves the caller's list untouched, and
            // every sum below sees only non-cancelled movements.
            movimentos = movimentos.SomenteNaoCancelados().ToList();
            // GroupBy keeps the order in which each Estado first appears, so lines come out in
            // that order, one per distinct value.
            foreach (var mvGroup in movimentos.GroupBy(c => c.Estado))
            {
                _unidadeFederacao.Value = mvGroup.Key;
                // If SomenteNaoContribuinteGia returns a movement with ValorContabil 40 and
                // SomenteContribuinteGia one with 100, this field gets 40 and the next gets 100.
                _valorContabilNaoContribuite.Value = mvGroup.SomenteNaoContribuinteGia().Sum(c => c.ValorContabil);
                _valorContabilContribuite.Value = mvGroup.SomenteContribuinteGia().Sum(c => c.ValorContabil); 
                _valorOperIss.Value = decimal.Zero; 
                _valorBaseIcmsNaoContribuinte.Value = mvGroup.SomenteNaoContribuinteGia().Sum(c => c.BaseIcms); 
                // This field carries VL_BC_ICMS_C_UF and so receives the contributor BaseIcms sum,
                // not an ICMS amount.
                _valorIcmsContribuinte.Value = mvGroup.SomenteContribuinteGia().Sum(c => c.BaseIcms); 
                _valorIcms.Value = mvGroup.Sum(c => c.ValorIcms); 
                _valorIcmsSt.Value = mvGroup.Sum(c => c.ValorIcmsSt); 
                _valorIcmsPetroleo.Value = decimal.Zero; 
                // Both VL_ICMS_UF and this column sum ValorIcms, this one only over the movements
                // SomenteEnergiaEletrica returns.
                _valorIcmsEnergia.Value = mvGroup.SomenteEnergiaEletrica().Sum(c => c.ValorIcms); 
                _valorIcmsStPetEner.Value = decimal.Zero; 
                _valorIcmsAntecipacao.Value = decimal.Zero;
                _valorIcmsIsentas.Value = mvGroup.Sum(c => c.ValorIcsmIsentas); 
                _valorIcmsOutras.Value = mvGroup.Sum(c => c.ValorIcmsOutras);
                AppendLine(stringBuilder);
            }
        }
    }
}
