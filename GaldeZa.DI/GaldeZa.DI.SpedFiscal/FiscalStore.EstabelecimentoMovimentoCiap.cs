/*
 * Loads and reshapes the per-establishment data that the FiscalStore partial class keeps for SPED
 * Fiscal output: item alteration periods, fiscal movements, the entity and its establishment,
 * process utilizations, ICMS ST adjustment texts, CIAP documents and participants. Most loaders
 * query a repository or DBGaldeZa filtered by EntidadeId or the establishment code and the
 * DataInicio–DataFinal window, then store the result in shared properties read by later members.
 * LoadEntidade must run before any member that dereferences Entidade, and LoadMovimentoCiap sets
 * the flag and list that DefinirParticipanteCiap reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LinqToDB.Common;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.BatchNumbers;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using GaldeZa.App.Commons.Sped.Models;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extentions;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal.Repositorio;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Infra.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Clase para armazenar os dados para o SPED Fiscal
    /// </summary>
    public partial class FiscalStore : IFiscalStore
    {
        #region Privados

        /// <summary>
        /// Appends alteration periods that lie wholly inside the window: DataInicial on or after
        /// DataInicio and DataFinal on or before DataFinal.
        /// </summary>
        private void LoadAlteracaoItem0205(Estabelecimento estabelecimento)
        {
            _log.InfoFormat($"Inicio - {nameof(LoadAlteracaoItem0205)}");
            // Created only when null, so repeated calls add to the same list instead of replacing
            // it.
            if (AlteracaoItemPeriodoList == null)
            {
                AlteracaoItemPeriodoList = new List<AlteracaoItemPeriodo>();
            }

            var alteracaoItemPeriodo = DBGaldeZa.CreateObject<AlteracaoItemPeriodo>();

            TableQuery tableQuery = new TableQuery(alteracaoItemPeriodo)
            {
                Where =
                {
                    new QueryParam(alteracaoItemPeriodo.Collumns[AlteracaoItemPeriodo.FieldsName.EntidadeId], estabelecimento.Codigo),
                    new QueryParam(alteracaoItemPeriodo.Collumns[AlteracaoItemPeriodo.FieldsName.DataInicial],eCondition.GreatherOrEqual, DataInicio),
                    new QueryParam(alteracaoItemPeriodo.Collumns[AlteracaoItemPeriodo.FieldsName.DataFinal],eCondition.LessOrEqual, DataFinal)
                }
            };

            var dados = alteracaoItemPeriodo.FillCollection<AlteracaoItemPeriodo>(tableQuery);

            AlteracaoItemPeriodoList.AddRange(dados);
            // FillLines runs over the whole list, so entries added by an earlier call are filled
            // again.
            AlteracaoItemPeriodoList.ForEach(c => c.FillLines());
            _log.InfoFormat($"Fim - {nameof(LoadAlteracaoItem0205)}");
        }

        /// <summary>
        /// For each movement returned by SomenteExtrangeiros, the document numbers are filled with
        /// nines. A blank Cpf gives Cnpj "99999999999999" (14 digits) and an empty Cpf. Any other
        /// Cpf becomes "99999999999" (11 digits) and Cnpj is emptied.
        /// </summary>
        private void AtualizaCnpjEstrangeiro()
        {
            foreach (var movimento in Movimentos.SomenteExtrangeiros())
            {
                if (string.IsNullOrWhiteSpace(movimento.Cpf))
                {
                    movimento.Cnpj = "".PadRight(14, '9');
                    movimento.Cpf = string.Empty;
                }
                else
                {
                    movimento.Cnpj = string.Empty;
                    movimento.Cpf = "".PadRight(11, '9');
                }
            }
        }

        private void CarregarRegistros1601()
        {
            _log.InfoFormat($"Inicio - {nameof(CarregarRegistros1601)}");
            // Replaces any earlier Registros1601 rather than adding to them.
            Registros1601 = _registro1601Servico.ObterRegistros1601Por(EntidadeId, DataInicio, DataFinal);
            _log.InfoFormat($"Fim - {nameof(CarregarRegistros1601)}");
        }

        /// <summary>
        /// Reads the establishment's movements for the period in batches. An empty result leaves
        /// Movimentos unchanged, and Movimentos must already exist because AddRange is called on
        /// it.
        /// </summary>
        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento)
        {
            var movimentos = _movimentoRepository.GetAllFromMovFiscalInBatches(estabelecimento.Codigo, DataInicio, DataFinal);

            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }

        private void LoadEntidade()
        {
            // No null check here. Later members that need Entidade check it or dereference it
            // themselves.
            var entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId);
            this.Entidade = entidade;
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Estabelecimento();
            }

            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            // Stops loading when the repository finds no establishment for EntidadeId.
            if (Estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }

            // Only IndustrialOrTreatedIndustrial maps to IndustriaOrEquiparavel. Every other
            // IndicadorAtividade maps to Outros.
            AtividadeSpedFiscalEnum = Estabelecimento.IndicadorAtividade == AtividadeEnum.IndustrialOrTreatedIndustrial
                ? AtividadeSpedFiscalEnum.IndustriaOrEquiparavel
                : AtividadeSpedFiscalEnum.Outros;

            // Attaches the substitute-taxpayer rows whose Entidade field equals EntidadeId.
            Estabelecimento.EntidadeSubstitutoTributarios = DBGaldeZa.GetAll<EntidadeSubstitutoTributario>(new KeyValuePair<string, object>(EntidadeSubstitutoTributario.FieldsName.Entidade, EntidadeId));
        }

        public void ObterBlocoK()
        {
        }
        #endregion

        #region Publicos

        public List<BatchNumberTrans> ObterLotesMovimento(Movimento movimento)
        {
            var entidade = Entidade ?? throw new Exception("Não Carregou a Entidade");

            return B1Helper.GetBatchNumbers(entidade.CompanyDb, movimento.Item, movimento.Deposito, movimento.DocEntry, movimento.LineNum - 1, (Obberel.DI.B1.Documents.eDocumentObjectType)movimento.ObjType, true);
        }

        /// <summary>
        /// Returns the item's price from the entity's PMC price list. A PriceListPmc of 0 means no
        /// list is used, so the movement's own ValorUnitario comes back; for example, 12.50 returns
        /// 12.50. Any exception, including a missing Entidade, returns 0 instead of propagating.
        /// </summary>
        public decimal ObterPrecoListaEntidade(Movimento movimento)
        {
            try
            {
                var entidade = Entidade ?? throw new Exception("Não Carregou a Entidade");
                var priceListPmc = entidade.PriceListPmc;

                if (priceListPmc == 0)
                {
                    return movimento.ValorUnitario;
                }

                var itemPrice = new ItemPrice(entidade.CompanyDb);
                itemPrice.GetByKey(movimento.Item, priceListPmc);

                return itemPrice.Price;
            }
            catch (Exception)
            {
                return 0.0M;
            }
        }

        private void CarregarMovimentosDIPAM24()
        {
            LogMemory("Inicio do Carregamento dos DIPAM24");
            var servicoInformacoesAgregadas = new InformacoesValoresAgregadosServico();
            // Builds the DIPAM24 values from Movimentos, so movements must be loaded first.
            ValoresAgregados = servicoInformacoesAgregadas.ObterValoresAgregadosPeloTipo(ValoresAgregadosEnum.DIPAM24, Movimentos);
            LogMemory("Fim do Carregamento dos DIPAM24");
        }

        private void CarregarUtilizacoesDeProcessos()
        {
            LogMemory("Inicio do Carregamento das Utilizacoes de Processo");
            UtilizacoesProcessos = ObterUtilizacoesDeProcessos();
            LogMemory("Fim do Carregamento das Utilizacoes de Processo");
        }

        /// <summary>
        /// Retornar Utilizações de Processos por entidade.
        /// </summary>
        /// <returns>Utilizacoes</returns>
        private List<UtilizacaoProcesso> ObterUtilizacoesDeProcessos()
        {
            // Dereferences Entidade.ID, so LoadEntidade must have run.
            var alteracaoUtilizacaoProcesso = DBGaldeZa.CreateObject<UtilizacaoProcesso>();

            var query = new TableQuery(alteracaoUtilizacaoProcesso)
            {
                Where = { new QueryParam(alteracaoUtilizacaoProcesso.Collumns[MovimentoAjusteVinculado.FieldsName.EntidadeId], eCondition.Equal, Entidade.ID) }
            };

            var lista = alteracaoUtilizacaoProcesso.FillCollection<UtilizacaoProcesso>(query);

            return lista.ToList();
        }

        #region Adicionar Informacoes Lancamentos Fiscais

        /// <summary>
        /// Adds one InformacaoLancamentoFiscal per distinct Complemento among ICMS ST adjustment
        /// movements that have a DocEntry and an adjustment present in AjusteDaApuracao. index is
        /// passed by ref, so numbering continues across calls.
        /// </summary>
        public void AdicionarInformacoesLancamentoFiscaisICMSSTRE(ref int index)
        {
            // The two SelectMany calls form a cross product of movements, taxes and adjustments.
            // The Where clause then keeps only the matching rows, so together they act as joins.
            var documentosAjusteApuracao = AjusteDaApuracaoMov
                    .SelectMany(ajm => Impostos, (ajm, i) => new { ajm, i })
                    .SelectMany(a => AjusteDaApuracao, (a, aj) => new { a, aj })
                    .Where(a => a.a.ajm.Imposto == a.a.i.ID && a.a.i.Tipo == (int)TipoImpostoEnum.ICMSST
                        && a.aj.ID == a.a.ajm.AjusteApuracao && a.a.ajm.DocEntry != 0)
                    .GroupBy(a => a.a.ajm.Complemento, a => a.a.ajm)
                    .Select(g => new { Complemento = g.Key });

            foreach (var movajustedoc in documentosAjusteApuracao)
            {
                // The index is zero-padded to six digits; for example, 7 becomes "000007".
                var codigoInfo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');
                var allDoc = new InformacaoLancamentoFiscal
                {
                    Codigo = codigoInfo,
                    EstabelecimentoId = EntidadeId,
                    Texto = movajustedoc.Complemento.TrimStart().TrimEnd()
                };
                InformacoesLancamentoFiscais.Add(allDoc);

                // Links back by Complemento and OUTROS_VALORES only, without checking tax type or
                // DocEntry. Any such movement with the same text gets this code.
                var movimentosImpostoAgrupado = AjusteDaApuracaoMov
                    .Where(nci =>
                        nci.Complemento == movajustedoc.Complemento
                        && nci.TipoAjuste == (int)AtribuicaoAjusteApuracao.OUTROS_VALORES);

                foreach (var groupedMov in movimentosImpostoAgrupado)
                {
                    groupedMov.CodigoComplemento = codigoInfo;
                }

                // Advances only when a group is created, so codes stay consecutive.
                index++;
            }
        }

        #endregion

        /// <summary>
        /// Reads the entity's G130 setting into LevarCompetenciasAnterioresNoRegistroG130 and
        /// guarantees MovimentosG130 is a list. It returns early when the setting is off or there
        /// are no CIAP closings, which also skips the closing log line.
        /// </summary>
        private void LoadMovimentoCiap()
        {
            LogMemory("Inicio LoadMovimentoCiap");

            LevarCompetenciasAnterioresNoRegistroG130 = Entidade.LevarRegistroG130DosComponentesDeCompetenciasAnteriores;

            if (MovimentosG130.IsEmpty())
            {
                MovimentosG130 = new List<DocumentoDoCiap>();
            }

            if (!LevarCompetenciasAnterioresNoRegistroG130
                || CiapEncerramentos.IsNullOrEmpty())
            {
                return;
            }

            // Uses only the first closing's DataRefIn–DataReffn range. It keeps CIAP asset
            // movements with a DocType, groups them by DocType and parses each DocType as an int
            // ObjType with its DocEntries. A non-numeric DocType makes int.Parse throw.
            var parametrosParaConsulta = CiapBensMov
                    .Where(x =>
                        (x.DataMov >= CiapEncerramentos.First().DataRefIn) &&
                        (x.DataMov <= CiapEncerramentos.First().DataReffn) &&
                        !x.DocType.IsNullOrEmpty())
                    .GroupBy(x => x.DocType)
                    .Select(g => new ParametrosParaConsulta()
                    {
                        ObjType = int.Parse(g.Key),
                        DocEntries = g.Select(d => d.DocEntry).ToList(),
                    })
                    .ToList();

            // Documents are looked up up to DataFinal and replace the list set earlier.
            MovimentosG130 = _todosDocumentosDoCiap.ObterDocumentosDoCiap(parametrosParaConsulta, EntidadeId, DataFinal);

            LogMemory("Fim LoadMovimentoCiap");
        }

        /// <summary>
        /// Runs only when LoadMovimentoCiap has enabled the G130 setting. It maps each G130
        /// document's partner fields to a Participante.
        /// </summary>
        public void DefinirParticipanteCiap()
        {
            if (LevarCompetenciasAnterioresNoRegistroG130)
            {
                var participantesG130 = MovimentosG130.Select(x => new Participante()
                {
                    EstabelecimentoId = x.BPLId,
                    Codigo = x.Participante,
                    Nome = x.CardName,
                    CodigoPais = x.Pais,
                    Cnpj = x.CNPJ,
                    Cpf = x.CPF,
                    Ie = x.IE,
                    CodigoMunicipio = x.CodIBGE,
                    Suframa = x.SUFRAMA,
                    Endereco = x.Endereco,
                    Numero = x.Numero,
                    Complemento = x.Compl,
                    Bairro = x.Bairro,
                    State = x.UF,
                    CardCode = x.CardCode,
                    ProdutorRural = x.ProdutorRural,
                    Cep = x.CEP
                }).ToList();

                // Only CardCodes already in Participantes are excluded. Two G130 documents with
                // the same new CardCode both get added.
                var codigosExistentes = new HashSet<string>(Participantes.Select(p => p.CardCode));

                var novosParticipantes = participantesG130.Where(p => !codigosExistentes.Contains(p.CardCode)).ToList();

                if (novosParticipantes.Any())
                    Participantes.AddRange(novosParticipantes);
            }
        }

        /// <summary>
        /// Collects participant codes from ICMS adjustment movements with a zero DocEntry and a
        /// non-empty Participante. The adjustment's UF must match the establishment and its Sefaz
        /// code must be at most 8 characters long. Those participants are loaded and only CardCodes
        /// not yet in Participantes are appended.
        /// </summary>
        private void DefinirParticpanteE113ForaDoPerido()
        {
            var cardCodes = (from ajm in AjusteDaApuracaoMov
                             join i in Impostos on ajm.Imposto equals i.ID
                             join ajUf in AjusteApuracaoUfs on ajm.AjusteApuracao equals ajUf.AjusteApuracaoID
                             where i.Tipo == (int)TipoImpostoEnum.ICMS &&
                                     ajUf.UF == Estabelecimento.UF &&
                                     ajUf.Sefaz.Length <= 8 &&
                                     ajm.DocEntry == default &&
                                     !string.IsNullOrEmpty(ajm.Participante)
                             select ajm.Participante).ToArray();

            // With no codes, the repository is not queried.
            if (!cardCodes.Any())
            {
                return;
            }

            var participantes = _participanteRepository.ObterPorCardCode(cardCodes, Estabelecimento.Codigo);

            if (!participantes.Any())
            {
                return;
            }

            // Checks each loaded participant against the current list, so only new CardCodes are
            // added.
            var participantesNovos = participantes.Where(p => !Participantes.Any(x => x.CardCode == p.CardCode)).ToList();

            if (participantesNovos.Any())
            {
                Participantes.AddRange(participantesNovos);
            }
        }

        #endregion
    }
}
