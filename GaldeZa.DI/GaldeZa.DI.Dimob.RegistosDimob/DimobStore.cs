/*
 * Loads, once in the constructor, the data the Dimob record writers read: the declarant entity,
 * the lease, incorporation and intermediation lists, and monthly sums over leases. The writers
 * read these properties only when they run, so replacing a list after construction changes what
 * gets written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobStore : IDimobStore
    {
        public DimobCadastroDaEmpresa DimobCadastroDaEmpresa { get; set; }
        public List<DimobLocacao> Locacoes { get; set; }
        public List<DimobIncorporacao> DimobIncorporacaos { get; set; }
        public List<DimobIntermediacao> DimobIntermediacaos { get; set; }
        public Entidade Entidade { get; set; }

        public DimobStore(DimobCadastroDaEmpresa cadastroDaEmpresa)
        {
            DimobCadastroDaEmpresa = cadastroDaEmpresa;
            // Child records are loaded first because each Load method below reads collections from
            // the registration.
            DimobCadastroDaEmpresa.CarregarRegistrosFilhos();
            LoadEntidade();
            LoadLocacaoes();
            LoadIncorporacoes();
            LoadItermediacoes();
        }

        public void LoadItermediacoes()
        {
            // Keeps the list returned by the registration directly, without copying it.
            DimobIntermediacaos = DimobCadastroDaEmpresa.DimobIntermediacoes;
        }

        public void LoadIncorporacoes()
        {
            DimobIncorporacaos = DimobCadastroDaEmpresa.DimobIncorporacaos;
        }

        public void LoadEntidade()
        {
            // Fetches the entity through DBTaxOne by the registration's EntidadeId.
            Entidade = DBTaxOne.GetByKey<Entidade>(DimobCadastroDaEmpresa.EntidadeId);
        }
        public void LoadLocacaoes()
        {
            // Locacoes starts as an empty list, so the sum methods never see null even when there
            // are no leases. Otherwise it becomes a ToList copy.
            Locacoes = new List<DimobLocacao>();
            if (!DimobCadastroDaEmpresa.DimobLocacaos.Any())
                return;

            Locacoes = DimobCadastroDaEmpresa.DimobLocacaos.ToList();
        }

        public decimal ObterValorAluguelDoMes(int mes, string numeroDoContrato)
        {
            if (!Locacoes.Any())
                return 0;

            // Filters on month alone, not year, and on an exact contract number. Two entries from
            // March of 1000 and 500 for one contract give 1500 for mes 3. No match sums to 0.
            return Locacoes
                .Where(c => c.DataDoLancamento.Month == mes && c.NumeroDoContrato == numeroDoContrato)
                .Sum(v => v.ValorDoAluguel);
        }

        public decimal ObterValorDaComissaoDoMes(int mes, string numeroDoContrato)
        {
            if (!Locacoes.Any())
                return 0;

            // Uses the same month and contract filter as the rent sum, adding the commission
            // values instead.
            return Locacoes
              .Where(c => c.DataDoLancamento.Month == mes && c.NumeroDoContrato == numeroDoContrato)
              .Sum(v => v.ValorDaComissao);
        }

        public decimal ObterValorDoImpostoDoMesDoMes(int mes, string numeroDoContrato)
        {
            if (!Locacoes.Any())
                return 0;

            // Uses the same filter again, adding the tax values.
            return Locacoes
              .Where(c => c.DataDoLancamento.Month == mes && c.NumeroDoContrato == numeroDoContrato)
              .Sum(v => v.ValorDoImposto);
        }

        public string ObterCpfDoResponsavel()
        {
            // Delegates to the shared DimobServico instance, passing the loaded entity.
            return DimobServico.ObterInstancia().ObterCpfDoResponsavel(Entidade);
        }
    }
}
