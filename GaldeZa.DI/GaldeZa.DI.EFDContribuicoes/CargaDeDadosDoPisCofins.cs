/*
 * Declares an empty public class whose only member is a parameterless constructor, so it holds no
 * state and does no work.
 */
using TaxPlus.Infra.Banco;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Apuracao;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Repositorios;

namespace GaldeZa.DI.EFDContribuicoes {
    public class CargaDeDadosDoPisCofins {
        #region Construtores

        public CargaDeDadosDoPisCofins() {
        }

        #endregion Construtores
    }
}
