/*
 * Collects the data used to build the PIS (M2xx) and COFINS (M6xx) adjustment records and related
 * blocks. For one grouped adjustment configuration, it turns the group key and the reporting
 * period into query parameters and fetches the matching SAP document lines for M220/M620. It also
 * gathers the M220/M620 adjustments that were not generated automatically, loads their values, and
 * flattens their M225/M625 details. The detail methods read lists that the Definir methods fill,
 * so they return nothing until those methods have run.
 */
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.Framework;
using SAPbobsCOM;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS;


namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        #region Metodos Privados

        /// <summary>
        ///<para>Consultar os movimentos usados nos ajustes M220 e M620</para>
        /// </summary>
        private List<LinhaCabecalhoDocumentoSAP> ObterMovimentosPorConfiguracaoM220_M620(IGrouping<dynamic, ConfiguracaoAjusteContribuicaoM220M620PISCOFINS> configuracao)
        {
            // Business places with id 0 are dropped, so only real establishments filter the query.
            var bplIds = Estabelecimentos.Where(c => c.BusinessPlaceId != 0).Select(c => c.BusinessPlaceId).ToArray();

            // The group key is dynamic, so its members are resolved at runtime. CFOP and Modelo
            // always become one-element filters. CST and Utilizacao become empty arrays when
            // unset. For example, Utilizacao 5 gives ["5"] and Utilizacao 0 gives [].
            var parametros = new ParametrosDocumentoSapContrib
            {
                CFOPS = new string[] { configuracao.Key.CFOP },
                CSTS = string.IsNullOrEmpty(configuracao.Key.CST) ? new string[0] : new string[] { configuracao.Key.CST },
                Utilizacoes = (configuracao.Key.Utilizacao != 0) ? new string[] { configuracao.Key.Utilizacao.ToString() } : new string[0],
                ModelosFiscais = new string[] { configuracao.Key.Modelo },

                BPLId = bplIds.Any() ? bplIds : new int[0],
                DBTaxOne = DBTaxOne.Instance.DataBaseName,
                DataInicial = DataInicio,
                DataFinal = DataFinal,
                EntidadeID = Entidade.ID,
                ObjType = configuracao.Key.TipoDocumento,
                DbInvOneName = Entidade.GetDbInvName(),
                Projeto = Entidade.PrjCode,
                ConsiderarProjetoNaLinhaDoItem = Entidade.ConsiderarProjetoNaLinhaDoItem
            };

            // The document lookup itself is handed off to the shared source object, using these
            // parameters.
            return this._todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.ObterDocumentosParaRegistroDeAjustesDoContribuicoesM220_M620(parametros);
        }

        private void DefinirRegistrosM220CriadosManualmente()
        {
            // Only the first M200 record is read. If there is none, no manual PIS adjustments are
            // collected.
            var file0200 = M200Records.FirstOrDefault();
            if (file0200 == null) return;
            //se registro apuração M200 foi preenchido, aí sim começar a preencher registros de ajustes
            foreach (var m210 in file0200.M210List)
            {
                // Only adjustments with GeradoAutomatico false are kept. Their values are loaded
                // before they are added. AddRange appends, so a second call would add the same
                // adjustments twice.
                var ajustes = m210.M220List.Where(c => !c.GeradoAutomatico).ToList();
                ajustes.ForEach(c => { c.LoadValores(); });
                AjustesRegistroM220CriadosManualmente.AddRange(ajustes);
            }
        }

        private void DefinirRegistrosM620CriadosManualmente()
        {
            // Mirrors the PIS method for COFINS, using the first M600 record and its M610/M620
            // lists.
            var file0600 = M600Records.FirstOrDefault();
            if (file0600 == null) return;
            //se registro apuração M600 foi preenchido, aí sim começar a preencher registros de ajustes
            foreach (var m610 in file0600.M610List)
            {
                var ajustes = m610.M620List.Where(c => !c.GeradoAutomatico).ToList();
                ajustes.ForEach(c => { c.LoadValores(); });
                AjustesRegistroM620CriadosManualmente.AddRange(ajustes);
            }
        }

        private List<PisCofinsM225> ObterDetalheAjustesPISFeitosManualmente()
        {
            // Merges the M225 details of every manual M220 into one list. The list is empty if
            // DefinirRegistrosM220CriadosManualmente has not filled the source yet.
            var ajustesM225 = new List<PisCofinsM225>();
            foreach (var ajuste in AjustesRegistroM220CriadosManualmente)
            {
                ajustesM225.AddRange(ajuste.RegistrosM225);
            }

            return ajustesM225;
        }

        private List<PisCofinsM625> ObterDetalheAjustesCofinsFeitosManualmente()
        {
            // Same flattening for COFINS, merging the M625 details of the manual M620 adjustments.
            var ajustesM625 = new List<PisCofinsM625>();
            foreach (var ajuste in AjustesRegistroM620CriadosManualmente)
            {
                ajustesM625.AddRange(ajuste.RegistrosM625);
            }

            return ajustesM625;
        }

        /// <summary>
        /// When there is no M200 or M600 record, a new instance stands in for it, so the chain does
        /// not hit a null record.
        /// </summary>
        private List<PisCofinsM215> ObterRegistrosM215() => (M200Records.FirstOrDefault() ?? new PisCofinsM200()).M210List.SelectMany(c => c.M215List).ToList();
        private List<PisCofinsM615> ObterRegistrosM615() => (M600Records.FirstOrDefault() ?? new PisCofinsM600()).M610List.SelectMany(c => c.M615List).ToList();
        private List<PisCofins1011> ObterRegistros1011()
        {
            // The same 1011 record can appear under several referenced processes. Grouping by Id
            // keeps only the first occurrence of each.
            return ProcessoReferenciados
                .SelectMany(c => c.Registros1011)
                .GroupBy(r => r.Id)
                .Select(g => g.First())
                .ToList();
        }
        /// <summary>
        /// A missing I100 record or a null I200List yields an empty list instead of null.
        /// </summary>
        private List<PisCofinsI200> ObterRegistrosI200() => (I100Records.FirstOrDefault() ?? new PisCofinsI100()).I200List?.ToList() ?? new List<PisCofinsI200>(); 
        #endregion Métodos privados

    }
}
