/*
 * Builds a lazy query of participants from the movements of establishments that are not bookkept
 * at the head office, and gives each managed thread its own database connection. Movements are
 * filtered in stages, optionally stripped of final-consumer service documents, then grouped into
 * one Participante per distinct key. Connections are cached in _connections by thread id and
 * created from _dataConnection on first use. The rest of the class is settable record lists and
 * indicators for the contributions file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        private IQueryable<Participante> ParticipantesOrigemMovimento()
        {
            // Holds establishment Codigo values, not CNPJ strings, for every establishment whose
            // EscrituracaoMatrizContribuicoes is false; only their movements feed the participant
            // list.
            var cnpjsforaEscrit = new List<int>();

            foreach (var p in Estabelecimentos)
            {
                if (!p.EscrituracaoMatrizContribuicoes)
                {
                    cnpjsforaEscrit.Add(p.Codigo);
                }
            }

            string[] modelos = new string[] { "59", "65" };

            // Each filter narrows the IQueryable without running it: non-cancelled movements,
            // without the energy-supply CFOP, from the collected establishments, excluding the two
            // models above; nothing executes until the caller enumerates the result.
            var movimentos = Movimentos
                .SomenteNaoCancelados()
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .SomenteEstabelecimentos(cnpjsforaEscrit.ToArray())
                .SomenteSemModelos(modelos);

            if (PisCofinsSetting.NaoEscriturarConsumidorFinalNFCe)
            {
                // DocEntry values of outgoing final-consumer documents with Bloco A models stay a
                // subquery; the Where below drops every movement sharing one of those DocEntry
                // values, so all lines of such a document are removed, not only the matching
                // lines.
                var movimentosDeServico = movimentos
                    .SomenteModelos(BlocoA.BlocoA.modelos)
                    .SomenteSaidas()
                    .SomenteNotasConsumidorFinal()
                    .Select(c => c.DocEntry);

                movimentos = movimentos.Where(c => !movimentosDeServico.Contains(c.DocEntry));
            }

            // Computador and Usuario are part of the key, so one participant code gives a separate
            // row per computer and user pair, and also per differing Cnpj, CPF, IE, state, Suframa
            // or country.
            var participantes = from c in movimentos
                                group c by new { c.Computador, c.Usuario, c.Participante, c.Cnpj, c.CPF, c.InscrEstadual, c.Estado, c.Suframa, c.Pais } into movimento
                                select new Participante
                                {
                                    Computador = movimento.Key.Computador,
                                    Usuario = movimento.Key.Usuario,
                                    Codigo = movimento.Key.Participante,
                                    Nome = movimento.Max(c => c.CardName) ?? string.Empty,
                                    CodigoMunicipio = movimento.Max(c => c.CodIBGE),
                                    Cnpj = movimento.Key.Cnpj.Replace(".", "").Replace("/", "").Replace("-", ""),
                                    Cpf = movimento.Key.CPF.Replace(".", "").Replace("/", "").Replace("-", ""),
                                    Ie = movimento.Key.InscrEstadual.Replace(".", "").Replace("/", "").Replace("-", ""),
                                    CardCode = movimento.Key.Participante,
                                    State = movimento.Key.Estado,
                                    Suframa = movimento.Key.Suframa,
                                    Endereco = movimento.Max(c => c.Endereco),
                                    Numero = movimento.Max(c => c.Numero),
                                    Complemento = movimento.Max(c => c.Complemento),
                                    CodigoPais = movimento.Key.Pais,
                                    Bairro = movimento.Max(c => c.Bairro),
                                    Cep = movimento.Max(c => c.Cep.Replace(".", "").Replace("/", "").Replace("-", "")),
                                };

            return participantes;
        }
        
        #region Gerenciar Conexão

        /// <summary>
        /// Looks up the calling thread's ManagedThreadId first, so repeated calls on one thread
        /// reuse one connection; on a miss it creates a connection through _dataConnection.Crie("")
        /// and stores it under that id before returning it.
        /// </summary>
        private DataConnection ObterDataConnectionFromThread()
        {
            int currentThreadId = Thread.CurrentThread.ManagedThreadId;

            DataConnection dataConnection;
            if (_connections.TryGetValue(currentThreadId, out dataConnection))
            {
                return dataConnection;
            }

            var empresa = _dataConnection.Crie("");
            _connections.TryAdd(currentThreadId, empresa);

            return empresa;
        }

        #endregion
        
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public List<ReducaoZ> ReducoesZ { get; set; }
        public List<PisCofins1100> ControleCreditosPis1100 { get; set; }
        public List<PisCofins1500> ControleCreditosCofins1500 { get; set; }
        public List<PisCofins1300> PisCofins1300Records { get; set; }
        public List<PisCofins1700> PisCofins1700Records { get; set; }
        public List<PisCofinsF100> F100Records { get; set; }
        public List<PisCofinsF120> F120Records { get; set; }
        public List<PisCofinsF130> F130Records { get; set; }
        public List<PisCofinsF150> F150Records { get; set; }
        public List<PisCofinsF200> F200Records { get; set; }
        public List<PisCofinsF700> F700Records { get; set; }
        public List<PisCofinsF800> F800Records { get; set; }
        public List<PisCofinsM100> M100Records { get; set; }
        public List<PisCofinsM200> M200Records { get; set; }
        public List<PisCofinsM350> M350Records { get; set; }
        public List<PisCofinsM500> M500Records { get; set; }
        public List<PisCofinsM600> M600Records { get; set; }
        public List<PisCofinsI100> I100Records { get; set; }
        public List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; }

        public List<BlocPCfops> CfopsBlocoP { get; set; }
        public List<BlocPCfopsExclusos> CfopsBlocoPDevolucao { get; set; }

        public List<string> NcmAtividadeSujeitas { get; set; }
        /// <summary>
        /// Private list paired with NcmAtividadeSujeitas, holding NCM codes kept apart from that
        /// list.
        /// </summary>
        private List<string> NcmAtividadeSujeitasExcecoes { get; set; }

        public Boolean ContribuicaoPrevidenciariaReceitaBruta { get; set; }
        public IndicadorIncidenciaPeriodoReceitaBrutaEnum IndicadorIncidenciaPeriodoReceitaBruta { get; set; }
        public CodigoReceitaContribuicaoApuradaEnum ContribuicaoPrevidenciariaCodigoReceita { get; set; }

        public IndicadorGeracaoRegistroC100Enum IndicadorGeracaoRegistroC100 { get; set; }

        /// <summary>
        /// Uses the same enum type as IndicadorGeracaoRegistroC100 but is a separate value, so the
        /// two can be set differently.
        /// </summary>
        public IndicadorGeracaoRegistroC100Enum IndicadorApuracaoRegistroC100 { get; set; }

        public IndicadorComposicaoReceitaEnum IndicadorComposicaoReceita { get; set; }

        /// <summary>
        /// Revenue code used for M205; M605 and the cumulative variants below each keep their own
        /// code.
        /// </summary>
        public string CodigoReceitaM205 { get; set; }

        public string CodigoReceitaM605 { get; set; }

        public string CodigoReceitaM205Cumulativa { get; set; }

        public string CodigoReceitaM605Cumulativa { get; set; }

        public List<MovimentoReceitaCaixa> MovimentoReceitaCaixa { get; set; }
    }
}
