/*
 * Builds the list of participants (business partners) for the fiscal store. It starts from the
 * current Participantes list, or an empty one, and adds partners not already in it. These come
 * either from the establishment's movements or from the repository by card code. Helper calls then
 * run for inventory, block K, reimbursements and sub-apuração adjustments, and referenced partners
 * may be fetched for the 1600/C113 flags. A set of predicates over grouped movements, inventory,
 * card movements, referenced documents, reimbursements, block K stock, model 62 movements and ICMS
 * adjustments then decides which participants are kept. The register-specific Definir routines run
 * last, on the filtered list.
 */
using SpedEcfFunctions.DsicUpdates;
using SpedEcfFunctions.SpedFunctions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.CartoesDeCredito;
using GaldeZa.DI.Enums;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.BlocoB;
using GaldeZa.DI.Sped.Blocok;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoDImport;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using GaldeZa.Dominio.Identifiers;
using GaldeZa.Dominio.Sbo.Carimbos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Tipos;
using GaldeZa.Infra.Adaptadores.Dados.Repositorios.SboData.Carimbos;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Step order matters: every addition to Participantes happens before the filter at the
        /// end, and the Definir calls run after it, so they only see participants that passed.
        /// </summary>
        private void LoadParticipantes()
        {
            LogMemory("Inicio do Carregamento dos Participantes");

            // Guarded because AddRange is called on this list below.
            if (Participantes == null)
            {
                Participantes = new List<Participante>();
            }

            // These card codes are only used when the establishment does not take participants
            // from its movements.
            var cardCodesParaConsultar = ObterTodosCardCodesNecessarios();

            // The source depends on Estabelecimento.OrigemDocumento. Codes already present in
            // Participantes are skipped, so repeated loads do not duplicate them. Duplicates
            // inside the query result itself are not removed here.
            var participantesConsultados = (
                from c in
                     Estabelecimento.OrigemDocumento ?
                        GetParticipantesFroMovimento(Estabelecimento) :

                        _participanteRepository.ObterPorCardCode(cardCodesParaConsultar.ToArray(), new[] { Estabelecimento.Codigo })
                where !Participantes.Any(x => x.CardCode == c.CardCode)
                orderby c.CardCode
                select c
            ).ToList();

            if (participantesConsultados.Any())
            {
                Participantes.AddRange(participantesConsultados);
            }

            // These helpers run before the filter below, which works on whatever Participantes
            // holds at that point.
            GetParceirosInventario(Participantes);

            GetParceirosBlocoKEstoqueEscriturado(Participantes);

            GetParceirosRessarcimento(Participantes);

            // Deferred query restricted to the ICMS sub-apuração tax type, with the CNPJ stripped
            // of symbols. Because it is not materialized, it is evaluated again each time it is
            // enumerated, including every call of the predicate below.
            var movimentoAjusteSubApuracao = from ajm in AjusteDaApuracaoMov
                                             join i in Impostos
                                             on ajm.Imposto equals i.ID
                                             where i.Tipo == (int)ImpostoTipoEnum.CodigoImpostosIcmsSubApuracao
                                             select new AjusteApuracaoMovimento()
                                             {
                                                 Entidade = ajm.Entidade,
                                                 Participante = ajm.Participante,
                                                 CardName = ajm.CardName,
                                                 Pais = ajm.Pais,
                                                 CNPJ = ajm.CNPJ.NoSimbols(),
                                                 CPF = ajm.CPF,
                                                 IE = ajm.IE,
                                                 CodIBGE = ajm.CodIBGE,
                                                 SUFRAMA = ajm.SUFRAMA,
                                                 Endereco = ajm.Endereco,
                                                 Numero = ajm.Numero,
                                                 ComplementoEndereco = ajm.ComplementoEndereco,
                                                 Bairro = ajm.Bairro,
                                                 UF = ajm.UF,
                                                 BPCode = ajm.BPCode,
                                                 Cep = ajm.Cep
                                             };

            GetParceirosAjusteMovimentoSubApuracao(movimentoAjusteSubApuracao, Participantes);

            // A match needs both the entity and the BP code, not just the code.
            Func<Participante, bool> parceiroQueEstaNoMovimentoAjuste = (participante) =>
            {
                return movimentoAjusteSubApuracao.AsParallel().Any(m =>
                     m.Entidade == participante.EstabelecimentoId &&
                     m.BPCode == participante.Codigo
                );
            };

            // Groups are materialized once with ToArray, so the predicate scans precomputed
            // (Entidade, CardCode) keys instead of regrouping per participant.
            var movimentoAgrupado = Movimentos.SomenteReferente0150Fiscal(this).AsParallel()
                                              .GroupBy(c => new
                                              {
                                                  c.Entidade,
                                                  c.CardCode
                                              }).ToArray();

            Func<Participante, bool> parceiroQueEstaNoMovimento = (participante) =>
            {
                return movimentoAgrupado.AsParallel().Any(m =>
                     m.Key.Entidade == participante.EstabelecimentoId &&
                     m.Key.CardCode == participante.Codigo
                );
            };

            // Both the main and the additional inventory count as evidence of a participant.
            var inventarioItens = InventarioItens.Concat(InventarioAdicionalItens);

            // Items with a null or empty participant are dropped. A group is kept only when its
            // summed Qtd is positive. For example, lines of 5 and -5 for the same item, property
            // and participant sum to 0, so that group does not keep the participant.
            var inventarioparticipante = inventarioItens.Where(c => c.Participante != null && c.Participante != string.Empty).AsParallel().GroupBy(c => new
            {
                c.Item,
                c.CodPropriedade,
                c.Participante
            }).Where(d => d.Sum(c => c.Qtd) > 0).ToArray();

            // Unlike the movement predicate, this one matches only on the participant code,
            // ignoring the entity.
            Func<Participante, bool> parceiroQueEstaInventario = (participante) =>
            {
                return inventarioparticipante.AsParallel().Any(i => i.Key.Participante == participante.Codigo);
            };

            // Inner join, so card movements whose CreditCard has no matching CartaoCredito
            // contribute no operator CardCode.
            var movCartaoOperadora = from mc in MovimentoCartao
                                     join cc in CartaoCredito on mc.CreditCard equals cc.CreditCardId
                                     select new
                                     {
                                         cc.CardCode
                                     };

            var movCartaoOperadoraAgrupado = movCartaoOperadora.AsParallel().GroupBy(c => c.CardCode).ToArray();

            // Referenced partners are only fetched when register 1600 or C113 is enabled and the
            // establishment takes participants from its movements.
            if (Registro1600 || RegistroC113)
            {
                if (Estabelecimento.OrigemDocumento)
                {
                    if (movCartaoOperadora.Any() || DocumentosReferenciados.Any())
                    {
                        // Snapshot of codes already loaded, used to avoid fetching them again.
                        var codigosparticipantesmovimento = Participantes.Select(c => c.CardCode).ToList();

                        // Union combines card-operator codes with referenced-document codes
                        // without repeats, then drops null, empty and already-loaded codes.
                        var participanteReferenciados =
                            movCartaoOperadora.GroupBy(c => c.CardCode).ToList().Select(x => x.Key).Union(DocumentosReferenciados.Select(x => x.CardCodeDocRef))
                                .Where(x => !string.IsNullOrEmpty(x) && !codigosparticipantesmovimento.Contains(x))
                            .ToArray();

                        List<Participante> particpantesReferenciados =
                            _participanteRepository.ObterPorCardCode(participanteReferenciados, new[] { Estabelecimento.Codigo })
                            .Select(x =>
                            {
                                // Codigo is overwritten with CodigoParticipante, because the
                                // predicates below compare against Codigo.
                                x.Codigo = x.CodigoParticipante;

                                return x;
                            })
                            .ToList();

                        // Called before the AddRange, while the fetched participants are not yet
                        // in Participantes.
                        AdicionarParticipantesDeDocumentosReferenciados(particpantesReferenciados);

                        Participantes.AddRange(particpantesReferenciados);
                    }
                }
            }

            // Matches on the referenced document's CodigoParticipante, not on the CardCodeDocRef
            // used for fetching above.
            Func<Participante, bool> parceiroQueEstaDocReferenciado = (participante) =>
            {
                return DocumentosReferenciados.AsParallel().Any(i => i.CodigoParticipante == participante.Codigo);
            };

            Func<Participante, bool> parceiroQueEstaMovCartao = (participante) =>
            {
                return movCartaoOperadoraAgrupado.AsParallel().Any(i => i.Key == participante.Codigo);
            };

            // Grouping by ParticipanteED only yields the distinct participant keys of the
            // reimbursements.
            var ressarcimentoparticipante = Ressarcimentos.AsParallel().GroupBy(c => new
            {
                c.ParticipanteED,
            }).ToArray();

            Func<Participante, bool> parceiroQueEstaRessarcimento = (participante) =>
            {
                return ressarcimentoparticipante.AsParallel().Any(i => i.Key.ParticipanteED == participante.Codigo);
            };

            // Block K stock entries without a participant code are excluded before grouping.
            var blocokestoqueescriturado = BlocoKPeriodo.EstoquesEscriturados.Where(c => c.CodigoParticipante != null && c.CodigoParticipante != string.Empty).AsParallel().GroupBy(c => new
            {
                c.CodigoParticipante,
            }).ToArray();

            Func<Participante, bool> parceirosQueEstaBlocoKEstoqueEscriturado = (participante) =>
            {
                return blocokestoqueescriturado.AsParallel().Any(i => i.Key.CodigoParticipante == participante.Codigo);
            };

            // True only for an entity in UF "AP" with GerarCodigoParticipanteD700AP enabled.
            var ehEntidadeDoAmapaEGerarCodPart = Entidade.UF == "AP" && GerarCodigoParticipanteD700AP;

            // Looks at model "62" movements in the D700 situations. With the Amapá flag every
            // operation direction counts, otherwise only entries. The query is rebuilt on every
            // call, once per participant.
            Func<Participante, bool> parceirosDoBlocoD700 = (participante) =>
            {
                return Movimentos.Where(c =>
                    c.Model == "62" && (ehEntidadeDoAmapaEGerarCodPart || c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
                ).SomenteSituacoes(SituacaoRegistroD700).Any(c => c.Participante.Codigo == participante.Codigo);
            };

            // Only ICMS and ICMS ST adjustments are considered below.
            var categoriaImposto = new Int32[]
            {
                (int)ImpostoTipoEnum.CodigoImpostoIcms,
                (int)ImpostoTipoEnum.CodigoImpostoIcmsSt
            };

            // Joins each adjustment movement to its tax, its adjustment and the adjustment's UF
            // mappings. A row is kept only when the tax is in categoriaImposto and the UF mapping
            // has a non-empty Sefaz code.
            var ajustesApuracaoFiscal = from ajm in AjusteDaApuracaoMov
                                        join i in Impostos
                                        on ajm.Imposto equals i.ID
                                        join aj in AjusteDaApuracao
                                        on ajm.AjusteApuracao equals aj.ID
                                        join ajUf in AjusteApuracaoUfs
                                        on aj.ID equals ajUf.AjusteApuracaoID
                                        where categoriaImposto.Contains(i.Tipo) &&
                                        ajUf.Sefaz.Length > 0
                                        select new
                                        {
                                            ajm.ID,
                                            ajUf.Sefaz,
                                            ajm.Complemento,
                                            ajm.Valor,
                                            ajm.NumeroDocumento,
                                            ajm.NumeroDeclaracao,
                                            ajm.Participante
                                        };

            Func<Participante, bool> participanteQueEstaAjusteApuracaoFiscal = (participante) =>
            {
                return ajustesApuracaoFiscal.Any(c => c.Participante == participante.Codigo);
            };

            // A participant is kept if any predicate is true, and evaluation stops at the first
            // true one. The list is replaced, not filtered in place. Because there is no
            // AsOrdered, PLINQ does not guarantee the previous order in the result.
            Participantes =
            (
                from participante in Participantes.AsParallel()
                where parceiroQueEstaNoMovimento(participante) ||
                parceiroQueEstaInventario(participante) ||
                parceirosQueEstaBlocoKEstoqueEscriturado(participante) ||
                parceiroQueEstaRessarcimento(participante) ||
                parceiroQueEstaMovCartao(participante) ||
                parceiroQueEstaDocReferenciado(participante) ||
                parceiroQueEstaNoMovimentoAjuste(participante) ||
                participanteQueEstaAjusteApuracaoFiscal(participante) ||
                parceirosDoBlocoD700(participante)
                select participante).ToList();

            // These run after the filter, so they only work with participants that survived it.
            DefinirParticipantesRegistro1601();

            DefinirParticipantesRegistro1100();

            DefinirParticipanteRegistroE531();
            DefinirParticipanteCiap();
            DefinirParticpanteE113ForaDoPerido();

            LogMemory("Fim do Carregamento dos Participantes");
        }
    }
}
