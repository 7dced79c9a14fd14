/*
 * Builds the DIRBI outputs report by loading rows from the DIRBI repository and rewriting them in
 * place. Each row's situation ID is replaced with its description. Rows whose CST PIS is 04 to 09
 * get a revenue-nature description; all other rows have their nature code cleared. The nature
 * descriptions come from one of two sources, chosen by the entity's ConsiderarNaturezaPorCst
 * setting. Both lookup dictionaries are built before any row is changed, because the update step
 * overwrites Situacao, which is the key the situation lookup reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Infra.FonteDeDadosFiscais.DIRBI;
using TaxOne.Tipos.Log;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.Relatorios
{
    public class RelatorioSaidasDIRBIServico : DataReaderRepositoryBase
    {
        private static readonly ILog LOG = LogFactory.GetLog<MovimentoRepositorio>();
        private readonly ITodasAsSituacoesDeMovimentosFiscais _todasAsSituacoesDeMovimentosFiscais;
        private readonly ITodosOsDocumentosDaDirby _dirbiRepository;

        List<string> _computadores = new List<string>();

        public RelatorioSaidasDIRBIServico(ITodosOsDocumentosDaDirby repo, ITodasAsSituacoesDeMovimentosFiscais situacoes)
        {
            _dirbiRepository = repo;
            _todasAsSituacoesDeMovimentosFiscais = situacoes;
        }

        /// <summary>
        /// Returns the same list the repository produced, after it has been changed in place, not a
        /// copy.
        /// </summary>
        public List<SaidaDirb> ObterSaidasDIRBI(ParametrosDoLivro parametros)
        {
            var saidasDIRBI = _dirbiRepository.ObterSaidasDIRBI(parametros);

            var situacoesDictionary = ObterDicionarioDeSituacoes(saidasDIRBI);
            var naturezasDictionary = ObterDicionarioDeNaturezas(saidasDIRBI, parametros);

            AtualizarDescricoesNasSaidas(saidasDIRBI, situacoesDictionary, naturezasDictionary);

            return saidasDIRBI;
        }

        /// <summary>
        /// Keeps only situations whose ID appears in at least one row. ToDictionary throws if
        /// ObterTodas returns two entries with the same ID.
        /// </summary>
        private Dictionary<string, string> ObterDicionarioDeSituacoes(List<SaidaDirb> saidasDIRBI)
        {
            var situacoesIds = saidasDIRBI
                .Where(x => !string.IsNullOrEmpty(x.Situacao))
                .Select(x => x.Situacao)
                .Distinct()
                .ToList();

            return _todasAsSituacoesDeMovimentosFiscais.ObterTodas()
                .Where(x => situacoesIds.Contains(x.ID))
                .ToDictionary(x => x.ID, x => x.Descricao);
        }

        /// <summary>
        /// Maps the key itemCode_natureCode to a description for every row, including rows whose
        /// CST is later filtered out. Duplicate pairs are harmless because the indexer overwrites.
        /// An empty row list returns an empty dictionary before any source is queried.
        /// </summary>
        private Dictionary<string, string> ObterDicionarioDeNaturezas(List<SaidaDirb> saidasDIRBI, ParametrosDoLivro parametros)
        {
            string banco = this.Resolve<IDbConnectionString>().BancoDoAddon;
            var repoItm3 = this.Resolve<ICodigoNaturezaDirbi>();
            var repoCstInscritoEmNat = this.Resolve<IRelacaoCstCodDeNatureza>();
            var naturezasDictionary = new Dictionary<string, string>();
            var parametrosNatureza = ExtrairParametrosDeNatureza(saidasDIRBI);
            if (!parametrosNatureza.Any())
            {
                return naturezasDictionary;
            }

            List<CstCodDeNatureza> natCstCod = new List<CstCodDeNatureza>();
            List<NaturezaITM3> natItemCodeITM3 = new List<NaturezaITM3>();
            // With the entity flag on, descriptions are looked up by exact item and code for the
            // extracted pairs; with it off, the whole ITM3 nature list is loaded once and matched
            // in memory.
            bool temEspecificacaoCST = VericarCampoConsiderarNaturezaPorCstNaEntidade(parametros.EntidadeId);
            if (temEspecificacaoCST)
            {
                natCstCod = repoCstInscritoEmNat.ObterCodigoNatureza(parametrosNatureza, banco);
            }
            else
            {
                natItemCodeITM3 = repoItm3.ObterCodigoNatureza();
            }
          
            foreach (var param in parametrosNatureza)
            {
                var chaveNatureza = GerarChaveNatureza(param.ItemCode, param.CodigoNatureza);
                var descricaoNatureza = string.Empty;

                if (temEspecificacaoCST)
                {
                    descricaoNatureza = natCstCod.FirstOrDefault(x => x.ItemCode == param.ItemCode && x.CodigoNatureza == param.CodigoNatureza)?.DescrNatureza ?? string.Empty;
                }
                else
                {
                    // Matches by prefix: a stored IncNature of "7010" satisfies a row code of
                    // "701". A row with a null code gets an empty description.
                    descricaoNatureza = natItemCodeITM3.FirstOrDefault(x => x.IncNature != null && param.CodigoNatureza != null && x.IncNature.StartsWith(param.CodigoNatureza) && x.ItemCode == param.ItemCode)?.Descr ?? string.Empty;
                }
                naturezasDictionary[chaveNatureza] = descricaoNatureza;
            }

            return naturezasDictionary;
        }

        private List<(string ItemCode, string CodigoNatureza)> ExtrairParametrosDeNatureza(List<SaidaDirb> saidasDIRBI)
        {
            return saidasDIRBI.Select(x => (x.ItemCode, x.CodigoNaturezaDaReceita)).ToList();
        }

        /// <summary>
        /// For example, item "X1" with code "701" gives "X1_701"; a null code gives "X1_", because
        /// interpolation renders null as empty.
        /// </summary>
        private string GerarChaveNatureza(string itemCode, string codigoNatureza)
        {
            return $"{itemCode}_{codigoNatureza}";
        }

        /// <summary>
        /// Runs after both dictionaries exist, because it replaces Situacao with its description in
        /// the same rows the situation dictionary was keyed from.
        /// </summary>
        private void AtualizarDescricoesNasSaidas(List<SaidaDirb> saidasDIRBI, Dictionary<string, string> situacoesDictionary, Dictionary<string, string> naturezasDictionary)
        {
            string[] CstCodM400 = { "04", "05", "06", "07", "08", "09" };
            saidasDIRBI.ForEach(x =>
            {
                x.Situacao = ObterDescricaoSituacao(x.Situacao, situacoesDictionary);

                if (CstCodM400.Contains(x.CstPis))
                {
                    var chaveNatureza = GerarChaveNatureza(x.ItemCode, x.CodigoNaturezaDaReceita);
                    x.DescricaoCodigoNaturezaDaReceita = ObterDescricaoNatureza(chaveNatureza, naturezasDictionary);
                }
                else
                {
                    // Rows outside CST 04 to 09 lose their nature code, and their description is
                    // left untouched.
                    x.CodigoNaturezaDaReceita = "";
                }
            });
        }

        /// <summary>
        /// Unknown or empty IDs become an empty string, so the original ID is never shown in the
        /// report.
        /// </summary>
        private string ObterDescricaoSituacao(string situacaoId, Dictionary<string, string> situacoesDictionary)
        {
            if (string.IsNullOrEmpty(situacaoId) || !situacoesDictionary.ContainsKey(situacaoId))
            {
                return string.Empty;
            }
            return situacoesDictionary[situacaoId];
        }

        private string ObterDescricaoNatureza(string chaveNatureza, Dictionary<string, string> naturezasDictionary)
        {
            if (!naturezasDictionary.ContainsKey(chaveNatureza))
            {
                return string.Empty;
            }
            return naturezasDictionary[chaveNatureza];
        }

        /// <summary>
        /// Reads the entity's ConsiderarNaturezaPorCst flag and returns it unchanged.
        /// </summary>
        public bool VericarCampoConsiderarNaturezaPorCstNaEntidade(int id)
        {
            if (this.Resolve<ITodasAsEntidades>().ObterPorId(id).ConsiderarNaturezaPorCst)
            {
                return true;
            }
            return false;
        }
    }
}
