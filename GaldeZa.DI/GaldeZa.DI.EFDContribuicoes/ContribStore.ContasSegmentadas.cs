/*
 * Rewrites segmented ledger account codes in place across the store's SPED EFD Contribuições
 * records. The from-to map for EntidadeId is loaded first, and each account field is then
 * reassigned with the result of Traduzir. Flat lists come first, then nested children reached
 * through their parents, then manual adjustments and referenced processes.
 */
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// Aplica o de-para de contas contábeis segmentadas em todos os registros do SPED EFD Contribuições.
        /// </summary>
        private void NormalizarContasSegmentadas()
        {
            // The map is kept in the store's field and is loaded before any Traduzir call below
            // runs.
            _deParaContaSegmentada = _planoContaRepository.ObterDeParaContaSegmentada(EntidadeId);
            // With an empty map nothing is rewritten, and every record keeps its original account
            // code.
            if (_deParaContaSegmentada.Count == 0) return;

            // Each ?. skips a list that is null, so missing record groups are ignored.
            MovimentoReceitaCaixa?.ForEach(m => m.AcctCode = Traduzir(m.AcctCode));
            ConsolidacaoContabil?.ForEach(m => m.AcctCode = Traduzir(m.AcctCode));
            MovimentosF550PorLCM?.ForEach(m => m.AccountCode = Traduzir(m.AccountCode));
            MovimentosDevolucaoRegistrosM220_M620?.ForEach(m => m.AcctCode = Traduzir(m.AcctCode));
            MovimentosRegistrosM215_M615?.ForEach(m => m.AcctCode = Traduzir(m.AcctCode));
            F100Records?.ForEach(f => f.ContaContabil = Traduzir(f.ContaContabil));
            F120Records?.ForEach(f => f.ContaContabil = Traduzir(f.ContaContabil));
            F130Records?.ForEach(f => f.ContaContabil = Traduzir(f.ContaContabil));
            F150Records?.ForEach(f => f.ContaContabil = Traduzir(f.ContaContabil));
            F525Records?.ForEach(f => f.ContaContabil = Traduzir(f.ContaContabil));

            // A null I200List becomes an empty sequence, so an I100 without children adds nothing.
            // Each I200's I300 grandchildren are rewritten in the same pass.
            foreach (var i200 in I100Records.SelectMany(i => i.I200List ?? Enumerable.Empty<PisCofinsI200>()))
            {
                i200.ContaContabil = Traduzir(i200.ContaContabil);
                i200.I300List?.ForEach(i300 => i300.ContaContabil = Traduzir(i300.ContaContabil));
            }

            foreach (var m210 in M200Records.SelectMany(m => m.M210List ?? Enumerable.Empty<PisCofinsM210>()))
            {
                m210.M215List?.ForEach(m215 => m215.CodigoDaContaAnalitica = Traduzir(m215.CodigoDaContaAnalitica));
                // The ?. skips the whole chain when M220List is null. ToList is needed because
                // ForEach is a List method.
                m210.M220List
                    ?.SelectMany(m220 => m220.RegistrosM225)
                    .ToList()
                    .ForEach(m225 => m225.ContaContabil = Traduzir(m225.ContaContabil));
            }

            // Same pattern as the M210 block, for the M610, M615 and M625 branch.
            foreach (var m610 in M600Records.SelectMany(m => m.M610List ?? Enumerable.Empty<PisCofinsM610>()))
            {
                m610.M615List?.ForEach(m615 => m615.CodigoDaContaAnalitica = Traduzir(m615.CodigoDaContaAnalitica));
                m610.M620List
                    ?.SelectMany(m620 => m620.RegistrosM625)
                    .ToList()
                    .ForEach(m625 => m625.ContaContabil = Traduzir(m625.ContaContabil));
            }

            // Manual M220 adjustments are held outside M200Records, so their M225 children are
            // rewritten here.
            AjustesRegistroM220CriadosManualmente?.SelectMany(m => m.RegistrosM225)
                .ToList()
                .ForEach(m225 => m225.ContaContabil = Traduzir(m225.ContaContabil));

            AjustesRegistroM620CriadosManualmente?.SelectMany(m => m.RegistrosM625)
                .ToList()
                .ForEach(m625 => m625.ContaContabil = Traduzir(m625.ContaContabil));

            ProcessoReferenciados?.SelectMany(p => p.Registros1011)
                .ToList()
                .ForEach(r => r.ContaAnaliticaContabil = Traduzir(r.ContaAnaliticaContabil));
        }
    }
}
