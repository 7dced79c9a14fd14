/*
 * Builds the 4.9.1 registration rows, one for each partner that appears in the period's movements.
 * If no data loader is supplied, it creates one from the apuração. Rows are produced lazily, each
 * stamped with the apuração id and its end date.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares;

namespace GaldeZa.DI.IN86.Infra
{
    /// <summary>
    /// Carga do arquivo 4.9.1 (cadastro de pessoas jurídicas e físicas): os parceiros que têm movimento no período da apuração.
    /// </summary>
    public class CargaDeDadosCadastroDePessoasJuridicasEFisicas : ICargaDeDadosCadastroDePessoasJuridicasEFisicas
    {
        private readonly IN86Apuracao _iN86Apuracao;
        private readonly ICargaDeDados _cargaDeDados;

        public CargaDeDadosCadastroDePessoasJuridicasEFisicas(IN86Apuracao iN86Apuracao, ICargaDeDados cargaDeDados = null)
        {
            _iN86Apuracao = iN86Apuracao;
            // When no loader is passed, a CargaDeDados is built from the same apuração, so the
            // movements and partners match its period.
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(iN86Apuracao);
        }

        /// <summary>
        /// As an iterator, nothing runs until the result is enumerated, and each new enumeration
        /// loads the partners again.
        /// </summary>
        public IEnumerable<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas> ObterCadastroDePessoasJuridicasEFisicas()
        {
            // The partners must be loaded before Parceiros is read below.
            _cargaDeDados.CarregarParceiros();
            // The set of CardCodes that appear in movements, fetched once as distinct values for
            // fast lookups.
            var cardCodes = new HashSet<string>(_cargaDeDados.Movimentos.Select(m => m.CardCode).Distinct().ToList());

            // Partners without movement are skipped. Each matching partner row yields its own
            // record, so duplicate rows for one CardCode produce duplicate records.
            foreach (var parceiro in _cargaDeDados.Parceiros.AsEnumerable().Where(p => cardCodes.Contains(p.CardCode)))
            {
                yield return new Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas()
                {
                    IN86ApuracaoId = _iN86Apuracao.ID,
                    DataDeAtualizacao = _iN86Apuracao.DataFinal,
                    CodigoDoParticipante = parceiro.CodigoParticipante,
                    CnpjCpf = (string.IsNullOrEmpty(parceiro.Cnpj) ? parceiro.Cpf : parceiro.Cnpj).SomenteNumeros(),
                    InscricaoEstadual = parceiro.Ie,
                    InscricaoMunicipal = parceiro.Im,
                    NomeOuRazaoSocial = parceiro.Nome,
                    Endereco = parceiro.Endereco,
                    Bairro = parceiro.Bairro,
                    Municipio = parceiro.NomeMunicipio,
                    UnidadeDaFederacao = parceiro.State,
                    Pais = parceiro.CodigoPais,
                    Cep = parceiro.Cep.SomenteNumeros()
                };
            }
        }
    }
}
