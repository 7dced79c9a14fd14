/*
 * Data source for a DIMOB file: the company record, three contract lists and the Entidade, each
 * paired with its own Load method. It also offers per-month amount lookups keyed by contract
 * number.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public interface IDimobStore
    {
        DimobCadastroDaEmpresa DimobCadastroDaEmpresa { get; set; }

        List<DimobLocacao> Locacoes { get; set; }

        List<DimobIncorporacao> DimobIncorporacaos { get; set; }

        List<DimobIntermediacao> DimobIntermediacaos { get; set; }

        Entidade Entidade { get; set; }

        void LoadEntidade();

        void LoadLocacaoes();

        void LoadIncorporacoes();

        void LoadItermediacoes();

        /// <summary>
        /// Each lookup takes a month as an int and a contract number as a string, and returns a
        /// decimal amount.
        /// </summary>
        decimal ObterValorAluguelDoMes(int mes, string numeroDoContrato);

        decimal ObterValorDaComissaoDoMes(int mes, string numeroDoContrato);

        decimal ObterValorDoImpostoDoMesDoMes(int mes, string numeroDoContrato);

        string ObterCpfDoResponsavel();
    }
}
