/*
 * Builds the MIT layout objects (period, special events, initial data, debts and suspensions) from
 * a DctfStore. Rule checks on a MitBusinessRules instance decide which optional fields and tax
 * groups are emitted. TransformarDebitos fills a per-instance map from each debt's source Id to
 * its new sequential id, and TransformarSuspensoes reads that map. Debts must therefore be
 * transformed first, on the same instance and for the same store, or every suspended debt is
 * ordered and numbered as 0. Suspensions that share a type and process number are then merged into
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.DCTF.Layout.JSON;
using GaldeZa.Dominio.Nfse.RegrasPorPrefeituras;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Services
{
    /// <summary>
    /// Holds state between calls through the debt id map, so one instance should process one
    /// store's debts and then its suspensions before moving to the next store.
    /// </summary>
    public class MitTransformService : IMitTransformService
    {
        /// <summary>
        /// Created in the constructor rather than passed in, so every instance uses
        /// MitBusinessRules.
        /// </summary>
        private readonly IMitBusinessRules _businessRules;
        /// <summary>
        /// Keys are a debt's source Id as a string, and values are the sequential IdDebito it
        /// received. The map is cleared at the start of TransformarDebitos and filled at its end.
        /// </summary>
        private Dictionary<string, int> _mapaDebitosOriginaisParaIds = new Dictionary<string, int>();

        public MitTransformService()
        {
            _businessRules = new MitBusinessRules();
        }

        /// <summary>
        /// Only the month and year of DataInicio are used. A start date in March gives MesApuracao
        /// 3, whatever the day.
        /// </summary>
        public PeriodoApuracao TransformarPeriodoApuracao(DctfStore dctfStore)
        {
            PeriodoApuracao periodoApuracao = new PeriodoApuracao
            {
                MesApuracao = dctfStore.DataInicio.Month,
                AnoApuracao = dctfStore.DataInicio.Year
            };

            return periodoApuracao;

        }

        public List<EventoEspecial> TransformarEventosEspeciais(DctfStore dctfStore)
        {
            // Returns null rather than an empty list, so an absent or empty event list produces no
            // events block.
            if (dctfStore.ListaEventosEspeciais == null || !dctfStore.ListaEventosEspeciais.Any())
            {
                return null;
            }

            List<EventoEspecial> eventosEspeciais = new List<EventoEspecial>();
            var contador = 1;
            // Events are numbered from 1 in date order, not input order. Three events give
            // IdEvento 1, 2 and 3 by ascending DataEvento, and OrderBy keeps the input order for
            // equal dates. Only the day of each date is kept.
            foreach (var eventosEspeciaisSystem in dctfStore.ListaEventosEspeciais.OrderBy(x => x.DataEvento))
            {
                EventoEspecial eventoEspecial = new EventoEspecial
                {
                    IdEvento = contador,
                    DiaEvento = eventosEspeciaisSystem.DataEvento.Day,
                    TipoEvento = eventosEspeciaisSystem.Situacao
                };
                eventosEspeciais.Add(eventoEspecial);
                contador++;
            }


            return eventosEspeciais;
        }

        public DadosIniciais TransformarDadosIniciais(DctfStore dctfStore)
        {
            // Treated as a single object whose Cpf, FoneDDD, Fone and Crc must be non-null,
            // because each is cleaned with NoSimbols and NoSpaces before use.
            var contabilista = dctfStore.Contabilistas;

            DadosIniciais dadosIniciais = new DadosIniciais
            {
                SemMovimento = dctfStore.PeriodoSemMovimentacaoEnum == Settings.enums.PeriodoSemMovimentacaoEnum.Sim,
                QualificacaoPj = (int)dctfStore.QualificacaoPessoaJuridicaMITEnum,

                VariacoesMonetarias = (int)dctfStore.CriterioReconhecimentoDctfEnum,

                ResponsavelApuracao = new ResponsavelApuracao
                {
                    CpfResponsavel = contabilista.Cpf.NoSimbols().NoSpaces(),
                    TelResponsavel = new Telefone
                    {
                        Ddd = contabilista.FoneDDD.NoSimbols().NoSpaces(),
                        NumTelefone = contabilista.Fone.NoSimbols().NoSpaces()
                    },
                    RegistroCrc = new RegistroCRC
                    {
                        UfRegistro = contabilista.Uf,
                        NumRegistro = contabilista.Crc.NoSimbols().NoSpaces()
                    },
                    EmailResponsavel = contabilista.Email
                }
            };

            // TributacaoLucro is set only when the rules allow it for this qualification;
            // otherwise it keeps its default.
            if (_businessRules.DeveIncluirTributacaoLucro(dctfStore.QualificacaoPessoaJuridicaMITEnum))
            {
                dadosIniciais.TributacaoLucro = (int)dctfStore.FormaTributacaoLucroMITEnum;
            }


            // RegimePisCofins depends on both the qualification and the profit taxation form.
            if (_businessRules.DeveIncluirRegimePisCofins(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
            {
                dadosIniciais.RegimePisCofins = (int)dctfStore.RegimeApuracaoDctfEnum;

            }

            return dadosIniciais;
        }

        public Debitos TransformarDebitos(DctfStore dctfStore)
        {
            // Clearing first keeps ids from a previous call out of the mapping used by the next
            // TransformarSuspensoes.
            _mapaDebitosOriginaisParaIds.Clear();

            // Only records with ObjType 18 count as debts. With none, null is returned and the map
            // stays empty, so later suspensions all get order 0.
            var debitosRegistro = dctfStore.MovimentoRegistroDctfs.Where(x => x.ObjType == 18);

            if (!debitosRegistro.Any())
            {
                return null;
            }

            Debitos debitos = new Debitos();

            // BalancoLucroReal is taken from SuspencaoMes only when the rules accept the special
            // events and taxation form.
            if (_businessRules.DeveIncluirBalancoLucroReal(dctfStore.ListaEventosEspeciais, dctfStore.FormaTributacaoLucroMITEnum))
            {
                debitos.BalancoLucroReal = dctfStore.SuspencaoMes;
            }

            // Each TipoRegistro code forms one group, and AtribuirTributosPorTipo routes that
            // group to a tax slot.
            var grupos = debitosRegistro.GroupBy(tributo => tributo.TipoRegistro);

            foreach (var tributoGroup in grupos)
            {

                var tributoList = tributoGroup.Select(mov =>
                {
                    // Zero postponed year and quarter become null, and the value is formatted to
                    // two decimals. OriginalId carries the source Id until AtribuirIdsSequenciais
                    // replaces it with a sequential id.
                    var debito = new Debito
                    {
                        CodigoDebito = mov.CodigoReceita.NoSimbols(),
                        AnoPostergado = mov.AnoPostergado.ToNullIfZero(),
                        TrimPostergado = mov.TrimPostergado.ToNullIfZero(),
                        ValorDebito = mov.ValorDebitoApuracao.FormatarCampoDeciaml(2),
                        CnpjEstabelecimento = _businessRules.FormatarCnpjParaIpiECide(mov.CnpjEstabelecimento.GetNullIfIsEmpty()),
                        CnpjIncorporacao = _businessRules.FormatarCnpjParaRet(mov.CnpjIncorporacao.GetNullIfIsEmpty(), mov.TipoRegistro, mov.DebitoSCPINC),
                        CnpjScp = mov.CnpjSCP.GetNullIfIsEmpty(),
                        OriginalId = mov.Id.ToString()
                    };

                    // PaDebito is filled only for the revenue codes the rules accept, and a zero
                    // becomes null.
                    if (_businessRules.DeveIncluirPaDebito(mov.CodigoReceita))
                    {
                        debito.PaDebito = mov.PaDebito.ToNullIfZero();
                    }

                    _businessRules.DeveIncluirAnoDebito(tributoGroup.Key, dctfStore);

                    // The municipality code is decided from the group code together with the
                    // cleaned revenue code.
                    if (_businessRules.DeveIncluirCodigoMunicipioOuro(tributoGroup.Key, mov.CodigoReceita.NoSimbols()))
                    {
                        debito.CodigoMunicipioOuro = mov.CodigoMunicipioOuro.GetNullIfIsEmpty();
                    }

                    return debito;
                }).ToList();

                // Groups that the rules reject, or whose code has no case, are dropped here. Their
                // debts then get no sequential id and never enter the map.
                AtribuirTributosPorTipo(tributoGroup.Key, tributoList, dctfStore, debitos);
            }

            // Atribuir IDs sequenciais para débitos e criar mapeamento
            AtribuirIdsSequenciais(debitos);

            return debitos;
        }

        /// <summary>
        /// Atribui IDs sequenciais (1, 2, 3...) para todos os débitos e criar mapeamento
        /// para usar nas suspensões.
        /// </summary>
        private void AtribuirIdsSequenciais(Debitos debitos)
        {
            // The fixed order of these checks sets the numbering, so ids follow tax type and not
            // source order. If IRPJ has two debts, CSLL is absent and IRRF has one, they become 1,
            // 2 and 3.
            var tributos = new List<Tributo>();

            if (debitos.Irpj != null) tributos.Add(debitos.Irpj);
            if (debitos.Csll != null) tributos.Add(debitos.Csll);
            if (debitos.Irrf != null) tributos.Add(debitos.Irrf);
            if (debitos.Ipi != null) tributos.Add(debitos.Ipi);
            if (debitos.Iof != null) tributos.Add(debitos.Iof);
            if (debitos.PisPasep != null) tributos.Add(debitos.PisPasep);
            if (debitos.Cofins != null) tributos.Add(debitos.Cofins);
            if (debitos.ContribuicoesDiversas != null) tributos.Add(debitos.ContribuicoesDiversas);
            if (debitos.Cpss != null) tributos.Add(debitos.Cpss);
            if (debitos.RetPagamentoUnificado != null) tributos.Add(debitos.RetPagamentoUnificado);

            var contadorGlobal = 1;

            foreach (var tributo in tributos)
            {
                if (tributo.ListaDebitos != null)
                {
                    foreach (var debito in tributo.ListaDebitos)
                    {
                        // A repeated OriginalId overwrites the earlier entry, so the map keeps the
                        // last id given to that source Id.
                        _mapaDebitosOriginaisParaIds[debito.OriginalId] = contadorGlobal;
                        debito.IdDebito = contadorGlobal;
                        // After this only IdDebito identifies the debt, and OriginalId is no
                        // longer set.
                        debito.OriginalId = null;
                        contadorGlobal++;
                    }
                }
            }
        }

        public List<Suspensao> TransformarSuspensoes(DctfStore dctfStore)
        {
            // Returns null when there are no suspensions, the same as when none survive the rules.
            if (dctfStore.ListasSuspensoes == null || !dctfStore.ListasSuspensoes.Any())
            {
                return null;
            }

            var suspensoesComOrdem = new List<(Suspensao suspensao, int ordem)>();

            foreach (var suspensaoSystem in dctfStore.ListasSuspensoes)
            {
                // Stays 0 when the referenced debt was not numbered, for example when it was
                // filtered out or TransformarDebitos has not run.
                int ordem = 0;
                if (_mapaDebitosOriginaisParaIds.TryGetValue(suspensaoSystem.DebitoId.ToString(), out int idMapeado))
                {
                    ordem = idMapeado;
                }

                // The same ordem sorts the suspension and also becomes IdDebitoSuspenso for every
                // debt under it.
                var debitoSuspensoList = TransformarDebitosSuspensos(dctfStore, suspensaoSystem, ordem);

                var suspensaoAplicada = _businessRules.AplicarRegrasSuspensao(suspensaoSystem, debitoSuspensoList);

                // Suspensions that the rules return as null, or with no suspended debts, are left
                // out.
                if (suspensaoAplicada != null &&
                   suspensaoAplicada.ListaDebitosSuspensos != null &&
                   suspensaoAplicada.ListaDebitosSuspensos.Any())
                {
                    suspensoesComOrdem.Add((suspensaoAplicada, ordem));
                }

            }

            // Sorting by the mapped debt id makes suspensions follow debt numbering. Unmapped ones
            // (0) come first, and equal keys keep input order.
            var suspensoesList = suspensoesComOrdem.OrderBy(s => s.ordem).Select(s => s.suspensao).ToList();

            return AgruparSuspensoes(suspensoesList);
        }

        private List<Suspensao> AgruparSuspensoes(List<Suspensao> suspensoes)

        {
            if (suspensoes == null || !suspensoes.Any())
            {
                return suspensoes;
            }
            // Suspensions with the same type and process number belong together, whatever their
            // other fields are.
            var grupos = suspensoes.GroupBy(s => new { s.TipoSuspensao, s.NumeroProcesso }).ToList();

            var temGrupoDuplicado = grupos.Any(g => g.Count() > 1);
            // With no repeated pair the sorted list is returned as it is, with no copies made.
            if (!temGrupoDuplicado)
            {
                return suspensoes;
            }
            var gruposSuspensao = new List<Suspensao>();

            foreach (var grupo in grupos)
            {
                if (grupo.Count() == 1)
                {
                    gruposSuspensao.Add(grupo.First());
                }
                else
                {
                    // Because the input is sorted by debt id, the header fields come from the
                    // group member with the lowest debt id. The other members' headers are
                    // discarded.
                    var primeiraSuspensao = grupo.First();

                    var suspensaoAgrupada = new Suspensao
                    {
                        TipoSuspensao = primeiraSuspensao.TipoSuspensao,
                        NumeroProcesso = primeiraSuspensao.NumeroProcesso,
                        MotivoSuspensao = primeiraSuspensao.MotivoSuspensao,
                        ComDeposito = primeiraSuspensao.ComDeposito,
                        ProcessoTerceiro = primeiraSuspensao.ProcessoTerceiro,
                        DataDecisao = primeiraSuspensao.DataDecisao.ToNullIfZero(),
                        VaraJudiciaria = primeiraSuspensao.VaraJudiciaria,
                        CodigoMunicipioSj = primeiraSuspensao.CodigoMunicipioSj,
                        ListaDebitosSuspensos = CombinarDebitosSuspensos(grupo.SelectMany(s => s.ListaDebitosSuspensos).ToList())
                    };

                    gruposSuspensao.Add(suspensaoAgrupada);
                }
            }

            return gruposSuspensao;
        }

        private List<DebitoSuspenso> CombinarDebitosSuspensos(List<DebitoSuspenso> debitosSuspensos)
        {
            if (debitosSuspensos == null || !debitosSuspensos.Any())
            {
                return debitosSuspensos;
            }

            // Entries are grouped by IdDebitoSuspenso and copied out one by one, so they are
            // reordered but not summed. Ids [3, 1, 3] come out as [3, 3, 1], because GroupBy keeps
            // first-appearance order.
            var gruposDebitos = debitosSuspensos.GroupBy(d => d.IdDebitoSuspenso).ToList();
            var debitosCombinados = new List<DebitoSuspenso>();
            var contadorDebitoSuspenso = 1;

            foreach (var grupo in gruposDebitos)
            {
                foreach (var debito in grupo)
                {
                    debitosCombinados.Add(new DebitoSuspenso
                    {
                        IdDebitoSuspenso = debito.IdDebitoSuspenso,
                        ValorSuspenso = debito.ValorSuspenso
                    });
                }
            }

            return debitosCombinados;
        }

        private List<DebitoSuspenso> TransformarDebitosSuspensos(DctfStore dctfStore, Settings.ListaSuspensoes suspensao, int idDebitoSequencial)
        {
            // Returns null only when the store has no suspended debts at all. A suspension with no
            // matching entries gets an empty list, which TransformarSuspensoes then drops.
            if (dctfStore.ListasDebitosSuspensos == null || !dctfStore.ListasDebitosSuspensos.Any())
            {
                return null;
            }

            List<DebitoSuspenso> debitoSuspensos = new List<DebitoSuspenso>();

            foreach (var debitoSuspensoSystem in dctfStore.ListasDebitosSuspensos.Where(x => x.IdSuspensao == suspensao.Id))
            {
                // Every entry of this suspension gets the same sequential debt id.
                var debitoSuspenso = new DebitoSuspenso
                {
                    IdDebitoSuspenso = idDebitoSequencial,
                    ValorSuspenso = debitoSuspensoSystem.ValorSuspenso.FormatarCampoDeciaml(2)
                };

                debitoSuspensos.Add(debitoSuspenso);
            }

            return debitoSuspensos;
        }
        private void AtribuirTributosPorTipo(string tipoTributo, List<Debito> tributoList, DctfStore dctfStore, Debitos debitos)
        {

            // Codes without a case, such as "08" or "11", fall through and their debts are
            // discarded.
            switch (tipoTributo)
            {

                case "01"://IRPJ
                    // When the rule refuses, the break leaves Irpj null, so AtribuirIdsSequenciais
                    // skips it.
                    if (!_businessRules.PodeGerarIrpj(dctfStore.QualificacaoPessoaJuridicaMITEnum))
                    {
                        break;
                    }
                    debitos.Irpj = new Tributo { ListaDebitos = tributoList };
                    break;
                case "05"://CSLL
                    if (!_businessRules.PodeGerarCsll(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
                    {
                        break;
                    }
                    debitos.Csll = new Tributo { ListaDebitos = tributoList };
                    break;
                case "02"://IRRF
                    if (!_businessRules.PodeGerarIrrf(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
                    {
                        break;
                    }
                    debitos.Irrf = new Tributo { ListaDebitos = tributoList };
                    break;
                case "03"://IPI
                    if (!_businessRules.PodeGerarIpi(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
                    {
                        break;
                    }
                    debitos.Ipi = new Tributo { ListaDebitos = tributoList };
                    break;
                case "04"://IOF
                    // IOF, PIS and COFINS are emitted without any rule check.
                    debitos.Iof = new Tributo { ListaDebitos = tributoList };
                    break;
                case "06"://PIS

                    debitos.PisPasep = new Tributo { ListaDebitos = tributoList };
                    break;
                case "07"://COFINS
                    debitos.Cofins = new Tributo { ListaDebitos = tributoList };
                    break;
                case "12":
                case "09":
                    // Codes "12" and "09" share one slot. Each code is a separate group, so the
                    // second one to arrive is appended after the first one's debts.
                    debitos.ContribuicoesDiversas = debitos.ContribuicoesDiversas == null
                        ? new Tributo { ListaDebitos = tributoList }
                        : new Tributo { ListaDebitos = debitos.ContribuicoesDiversas.ListaDebitos.Concat(tributoList).ToList() };
                    break;
                case "13"://CPSS
                    if (!_businessRules.PodeGerarCpss(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
                    {
                        break;
                    }
                    debitos.Cpss = new Tributo { ListaDebitos = tributoList };
                    break;
                case "10"://RET
                    // RET is set only when the rule allows; otherwise RetPagamentoUnificado stays
                    // null.
                    if (_businessRules.PodeGerarRet(dctfStore.QualificacaoPessoaJuridicaMITEnum, dctfStore.FormaTributacaoLucroMITEnum))
                    {
                        debitos.RetPagamentoUnificado = new Tributo { ListaDebitos = tributoList };
                        break;
                    }
                    break;
            }

        }
    }
}
