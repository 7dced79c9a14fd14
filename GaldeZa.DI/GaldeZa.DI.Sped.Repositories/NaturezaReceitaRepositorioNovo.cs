/*
 * Resolves a nature code for a movement from an IContribStore and from RelcaoCstCodNatureza
 * records. GetNatureza first requires the establishment to exist in the store. LCM movements take
 * the caller's code directly. Establishments flagged ConsiderarNaturezaPorCst match relations
 * through a cascade that runs from most specific to least specific, and all other establishments
 * use the NatRec of the item in the store. ObterNatureza runs the same cascade on relations loaded
 * from the database rather than the store. The description methods search the store's relation
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using TaxOne.Tipos;

namespace GaldeZa.DI.Sped.Repositories
{
    public class NaturezaReceitaRepositorioNovo
    {
        /// <summary>
        /// This field stays null when the parameterless constructor is used; only ObterNatureza and
        /// ObterRelacaoCSTCodNaturezaPorEntidade avoid touching it.
        /// </summary>
        private readonly IContribStore _contribStore;

        public NaturezaReceitaRepositorioNovo(IContribStore contribStore)
        {
            _contribStore = contribStore;
        }

        public NaturezaReceitaRepositorioNovo()
        {
        }

        public int? GetNatureza(int entidade, string itemCode, string cst,
            string codigoIbge, string cfop, string contaContabil, string tipoMovimento = "", string codigoNatureza = "")
        {
            var estabelecimento = _contribStore.Estabelecimentos.FirstOrDefault(x => x.Codigo == entidade);
            // The establishment check comes before the LCM shortcut, so even LCM movements need an
            // establishment that exists in the store.
            if (estabelecimento == null)
                throw new Exception($"Não foi encontrado estabelecimento com o código [{entidade}]");
            if (tipoMovimento == Consts.TipoLCM)
            {
                // Convert.ToInt32 turns a null code into 0 but throws FormatException on the
                // default empty string, so LCM callers must pass a numeric codigoNatureza.
                return Convert.ToInt32(codigoNatureza);
            }

            if (estabelecimento.ConsiderarNaturezaPorCst)
            {
                // Relations are filtered by the store's EntidadeId, not by the entidade argument.
                var relcoesCstCodNatureza = ObterRelacaoCstCodNaturezaPorEntidade();
                // With no relations for the entity the result is 0, not null.
                if (!relcoesCstCodNatureza.Any())
                    return 0;

                var parametro = new RelcaoCstCodNaturezaParametro()
                {
                    RelcoesCstCodNatureza = relcoesCstCodNatureza,
                    Entidade = entidade,
                    ItemCode = itemCode,
                    CST = cst,
                    CodigoIbge = codigoIbge,
                    CFOP = cfop,
                    TipoMovimento = tipoMovimento,
                    CodigoNatureza = codigoNatureza,
                    ContaContabil = contaContabil
                };

                return ConsiderarNaturezaPorCst(parametro);
            }
            else
            {
                // Items are keyed by a Computador value built from entidade plus the item code. A
                // missing item, a blank NatRec, or a non-numeric value such as "abc" all give 0.
                var itemCompleto = _contribStore.Items.FirstOrDefault(c => c.Computador == entidade.PrefixoComUsuarioEMaquina() && c.Item == itemCode);
                if (!string.IsNullOrWhiteSpace(itemCompleto?.NatRec))
                    if (int.TryParse(itemCompleto.NatRec, out int codNat))
                        return codNat;
                return 0;
            }
        }

        public string ObterDescricaoNaturezaPorCstEConta(string cstPis, string contaContabil)
        {
            // Returns the first match in store order, or null when no relation has both this CST
            // and this account.
            return _contribStore.RelcaoCstCodNaturezas
                .Where(x => x.CstCod == cstPis && x.ContaContabil == contaContabil)
                .Select(c => c.DescNaturezaComplementar).FirstOrDefault();
        }

        public string ObterDescricaoNaturezaPorNaturezaEConta(string naturezaReceita, string contaContabil)
        {
            // Returns null when no relation has this nature code and account.
            return _contribStore.RelcaoCstCodNaturezas
                .Where(x => x.CodigoNatureza == naturezaReceita && x.ContaContabil == contaContabil)
                .Select(x => x.DescNaturezaComplementar).FirstOrDefault();
        }

        /// <summary>
        /// The match is limited to the store's current EntidadeId and returns null when none is
        /// found.
        /// </summary>
        public string ObterDescricaoNaturezaPorCstSimples(string cst)
        {
            return _contribStore.RelcaoCstCodNaturezas.Where(x => x.CstCod == cst && x.EntidadeId == _contribStore.EntidadeId).Select(c => c.DescNaturezaComplementar).FirstOrDefault();
        }

        /// <summary>
        /// Tries the rules in a fixed order and stops at the first match. For CST "01", CFOP
        /// "5102", an account with no relation and no item or IBGE match, the first four rules fail
        /// and CST_CFOP returns a result. The last step takes the first relation of any CST, so a
        /// non-empty list always yields a code; null comes back only for an empty list.
        /// </summary>
        private int? ConsiderarNaturezaPorCst(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            var relacao = ObterConfiguracaoPor_CST_ContaContabil(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST_CFOP_ITEM_CODIBGE(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST_CFOP_ITEM(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST_CFOP_CODIBGE(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST_CFOP(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST_ITEM(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = ObterConfiguracaoPor_CST(relcaoCstCodNaturezaParametro);
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            relacao = relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza.FirstOrDefault();
            if (relacao != null)
                return relacao.CodigoNatureza.To<int>();
            return null;
        }

        private List<RelcaoCstCodNatureza> ObterRelacaoCstCodNaturezaPorEntidade()
        {
            // Sorting by Id makes every FirstOrDefault in the cascade pick the lowest-Id relation
            // among several matches.
            return _contribStore.RelcaoCstCodNaturezas.Where(c => c.EntidadeId == _contribStore.EntidadeId).ToList().OrderBy(x => x.Id).ToList();
        }

        /// <summary>
        /// This rule ignores CFOP, item and IBGE code, so an account match takes precedence over
        /// every other combination.
        /// </summary>
        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_ContaContabil(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.ContaContabil == relcaoCstCodNaturezaParametro.ContaContabil)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_CFOP_ITEM_CODIBGE(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.Cfop == relcaoCstCodNaturezaParametro.CFOP &&
                c.ItemCode == relcaoCstCodNaturezaParametro.ItemCode &&
                c.CodigoIbgeMunicipio == relcaoCstCodNaturezaParametro.CodigoIbge)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_CFOP_ITEM(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.Cfop == relcaoCstCodNaturezaParametro.CFOP &&
                c.ItemCode == relcaoCstCodNaturezaParametro.ItemCode)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_CFOP_CODIBGE(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.Cfop == relcaoCstCodNaturezaParametro.CFOP &&
                c.CodigoIbgeMunicipio == relcaoCstCodNaturezaParametro.CodigoIbge)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_CFOP(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.Cfop == relcaoCstCodNaturezaParametro.CFOP)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST_ITEM(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST &&
                c.ItemCode == relcaoCstCodNaturezaParametro.ItemCode)
                .FirstOrDefault();
        }

        private RelcaoCstCodNatureza ObterConfiguracaoPor_CST(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            return relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza
                .Where(c =>
                c.CstCod == relcaoCstCodNaturezaParametro.CST)
                .FirstOrDefault();
        }

        /// <summary>
        /// The relation list is always replaced with a fresh database load for Entidade, even when
        /// the flag is off, and that load is not sorted by Id. Estabelecimento must be set, because
        /// its flag is read without a null check. The method returns 0 when the flag is off or no
        /// relations exist.
        /// </summary>
        public int? ObterNatureza(RelcaoCstCodNaturezaParametro relcaoCstCodNaturezaParametro)
        {
            relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza = ObterRelacaoCSTCodNaturezaPorEntidade(relcaoCstCodNaturezaParametro.Entidade);
            if (!relcaoCstCodNaturezaParametro.Estabelecimento.ConsiderarNaturezaPorCst)
                return 0;
            if (!relcaoCstCodNaturezaParametro.RelcoesCstCodNatureza.Any())
                return 0;
            return ConsiderarNaturezaPorCst(relcaoCstCodNaturezaParametro);
        }

        public List<RelcaoCstCodNatureza> ObterRelacaoCSTCodNaturezaPorEntidade(int entidadeId)
        {
            var relacao = DBTaxOne.CreateObject<RelcaoCstCodNatureza>();
            var query = new TableQuery(relacao, false);
            // The equality condition on EntidadeId limits the load to the given entity's
            // relations.
            query.Where.Add(new QueryParam(relacao.Collumns[RelcaoCstCodNatureza.FieldsName.EntidadeId], eCondition.ecEqual, entidadeId));
            return relacao.FillCollection<RelcaoCstCodNatureza>(query, null).ToList();
        }
    }
}
