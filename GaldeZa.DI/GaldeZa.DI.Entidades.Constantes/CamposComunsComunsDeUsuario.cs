/*
 * Builds, on construction, the code-to-description lookups exposed through ICamposComunsDeUsuario.
 * Seven of the eight dictionaries are filled from DBTaxOne.GetAll<T>() for the matching record
 * type, keyed by each record's ID and valued by its Description. TipoUtilizacao is instead a fixed
 * list of seven entries. The constructor runs every fill method in turn, so a failing query or a
 * duplicate key throws out of the constructor and no instance is returned. The setters are public,
 * so callers may replace any dictionary afterwards.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES_BH.Enuns;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades.Constantes
{
    public class CamposComunsComunsDeUsuario : ICamposComunsDeUsuario
    {
        public Dictionary<string, string> TipoNegocio { get; set; }
        public Dictionary<string, string> ExigibilidadeIssQn { get; set; }
        public Dictionary<string, string> RegimeEspecialDeTributacao { get; set; }
        public Dictionary<string, string> SimplesNacional { get; set; }
        public Dictionary<string, string> StEspResponsabilidadde { get; set; }
        public Dictionary<string, string> MotivoDeNaoRetencao { get; set; }
        public Dictionary<string, string> TipoUtilizacao { get; set; }
        public Dictionary<string, string> OrigemCorrecaoDeApontamento { set; get; }

        /// <summary>
        /// Each new instance issues seven GetAll calls. Their order does not matter, since each
        /// method fills only its own dictionary.
        /// </summary>
        public CamposComunsComunsDeUsuario()
        {
            PreencherTipoDeNegocio();
            PreencherExibilidadeIssQn();
            PreencherRegimeEspecialDeTributacao();
            PreencherSimplesNacional();
            PreencherStEspResponsabilidadde();
            PreencherMotivoDeNaoRetencao();
            PreencherTipoDeUtilizacao();
            PreecherCorrecaoDeApontamento();
        }

        private void PreecherCorrecaoDeApontamento()
        {
            var descricoesAtividade = DBTaxOne.GetAll<OrigemCorrecaoDeApontamento>();
            // A fresh dictionary is assigned before the loop, so an empty result leaves an empty
            // lookup rather than null.
            OrigemCorrecaoDeApontamento = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                // The ID goes through To<int> and then To<string>, so the key is the integer's
                // decimal text. An ID whose integer value is 3 becomes "3", the same form as the
                // hardcoded TipoUtilizacao keys. Dictionary.Add throws ArgumentException if two
                // records map to the same key.
                OrigemCorrecaoDeApontamento.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }

        private void PreencherTipoDeUtilizacao()
        {
            // Fixed values, not read from the database; the keys "1" to "7" are plain strings.
            TipoUtilizacao = new Dictionary<string, string>
            {
                {"1", "Telefonia" },
                {"2", "Comunicação de dados" },
                {"3", "TV por Assinatura" },
                {"4", "Provimento de acesso à Internet" },
                {"5", "Multimídia" },
                {"6", "Outros" },
                {"7", "Vários" }
            };
        }

        private void PreencherTipoDeNegocio()
        {
            // Same pattern as above: query, new dictionary, then add the ID text and Description
            // of each record.
            var descricoesAtividade = DBTaxOne.GetAll<TipoNegocio>();
            TipoNegocio = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                TipoNegocio.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }

        private void PreencherExibilidadeIssQn()
        {
            var descricoesAtividade = DBTaxOne.GetAll<ExigibilidadeIssQn>();
            ExigibilidadeIssQn = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                ExigibilidadeIssQn.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }
        private void PreencherRegimeEspecialDeTributacao()
        {
            var descricoesAtividade = DBTaxOne.GetAll<RegimeEspecialDeTributacao>();
            RegimeEspecialDeTributacao = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                RegimeEspecialDeTributacao.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }
        private void PreencherSimplesNacional()
        {
            var descricoesAtividade = DBTaxOne.GetAll<SimplesNacional>();
            SimplesNacional = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                SimplesNacional.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }
        /// <summary>
        /// Same load-and-key pattern for the StEspResponsabilidadde records.
        /// </summary>
        private void PreencherStEspResponsabilidadde()
        {
            var descricoesAtividade = DBTaxOne.GetAll<StEspResponsabilidadde>();
            StEspResponsabilidadde = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                StEspResponsabilidadde.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }

        /// <summary>
        /// Same load-and-key pattern for MotivoDeNaoRetencao; a repeated integer ID throws here
        /// too.
        /// </summary>
        private void PreencherMotivoDeNaoRetencao()
        {
            var descricoesAtividade = DBTaxOne.GetAll<MotivoDeNaoRetencao>();
            MotivoDeNaoRetencao = new Dictionary<string, string>();

            foreach (var descricaoAtividade in descricoesAtividade)
            {
                MotivoDeNaoRetencao.Add(descricaoAtividade.ID.To<int>().To<string>(), descricaoAtividade.Description);
            }
        }
    }
}
