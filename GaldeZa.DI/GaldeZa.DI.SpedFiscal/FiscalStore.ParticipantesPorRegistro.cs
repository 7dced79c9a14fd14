/*
 * Adds to the shared Participantes list the business partners referenced by five sources: register
 * 1601 payer and intermediary codes, register 1100 NF-e access keys, E531 adjustment movements,
 * K200 stock records and H005 inventory items. The 1601, 1100 and E531 methods look partners up
 * through _participanteRepository, by card code or by CNPJ. The K200 and H005 methods build
 * Participante objects directly from the record fields. The key used to skip partners already
 * present differs: Codigo for 1601, CardCode for 1100 and E531, and the caller's
 * parceirosmovimento list for K200 and H005. Because most checks read Participantes at call time,
 * the order in which these methods run decides which copy of a partner is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Armazena os dados referente a Fiscal
    /// Aqui existem methodos de inicializar e validar os dados para ser exportado na Fiscal
    /// remetendo ao nivel do metodo mais comentario são adiantas no relacao a Fiscal
    /// </summary>
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Esta com o objetivo de carregar os participantes do registro pagador intermediaria
        /// Isso é FP-SPC-1
        /// Ai lá em cima ele trança e busca no cardcode já na base
        /// Ta indo na base pra validar se é o cardcode correto 
        /// </summary>

        //3. 1601
        private void DefinirParticipantesRegistro1601()
        {
            // Returning on an empty Registros1601 avoids a repository call with an empty code
            // array.
            var possuiRegistro1601 = Registros1601.Any();
            var parceiros = new List<string>();
            if (!possuiRegistro1601) return;

            // GroupBy keeps one entry per distinct payer code, so ten rows with payer "C1" add
            // "C1" once. A code that is both payer and intermediary still appears twice in
            // parceiros after the next line.
            parceiros.AddRange(Registros1601.GroupBy(c => c.CodigoParticipantePagador).Select(c => c.Key).ToList());
            parceiros.AddRange(Registros1601.GroupBy(c => c.CodigoParticipanteIntermediador).Select(c => c.Key).ToList());

            // The lookup is scoped by Estabelecimento.Codigo. The Codigo check also sees partners
            // added earlier in this loop, so a partner returned twice is added once.
            foreach (var participante1601 in _participanteRepository.ObterPorCardCode(parceiros.ToArray(), Estabelecimento.Codigo))
            {
                if (Participantes.Where(c => c.Codigo == participante1601.Codigo).Any())
                    continue;
                Participantes.Add(participante1601);
            }
        }

        //1100
        private void DefinirParticipantesRegistro1100()
        {
            // Runs only when the Registro1100 flag is set and at least one declaration exists.
            if (Registro1100 && DeclaracoesItemChave.Any())
            {
                var parceiros = new List<string>();
                // Keys that are null or whose length is not Consts.TamanhoChaveNfe are skipped,
                // because a null Length never equals the constant. In the NF-e access-key layout,
                // the 14 characters starting at index 6 hold the issuer CNPJ. The same CNPJ may be
                // sent more than once.
                parceiros.AddRange(DeclaracoesItemChave.Where(c => c.ChaveNfe?.Length == Consts.TamanhoChaveNfe)
                                                       .Select(c => c.ChaveNfe.Substring(6, 14)));

                foreach (var participante in _participanteRepository.ObterPorCnpj(parceiros.ToArray()))
                {
                    // Null results and partners whose CardCode is already in Participantes are
                    // skipped. This also absorbs repeated CNPJs.
                    if (participante == null || Participantes.Any(c => c.CardCode == participante.CardCode)) continue;
                    Participantes.Add(participante);
                }
            }
        }

        private void DefinirParticipanteRegistroE531()
        {
            // Only taxes whose Tipo is in this array take part in the joins.
            var categoriaImposto = (new int[] { 2 });

            // Each movement is joined to its tax, its adjustment and the adjustment's UF rows.
            // Rows whose Sefaz is empty are dropped, and the later steps read only Participante
            // from each result. The query is deferred, so Any and every later enumeration evaluate
            // it again.
            var apuracaoItemQuery = from ajm in this.AjusteDaApuracaoMov
                                    join i in this.Impostos on ajm.Imposto equals i.ID
                                    join aj in this.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                                    join ajUf in this.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                                    where categoriaImposto.Contains(i.Tipo) && ajUf.Sefaz.Length > 0
                                    select new
                                    {
                                        Ordem = ajm.ID,
                                        UF = ajUf.Sefaz,
                                        CodAj = ajm.Complemento,
                                        VlAj = ajm.Valor,
                                        Num_da = ajm.NumeroDocumento,
                                        Num_proc = ajm.NumeroDeclaracao,
                                        Participante = ajm.Participante,
                                    };

            if (!apuracaoItemQuery.Any()) return;

            // Conjunto de CardCodes já adicionados a Participantes para evitar duplicatas
            var participantesExistentes = new HashSet<string>(Participantes.Select(p => p.CardCode));

            // Agrupar por participante
            var gruposParticipantes = apuracaoItemQuery.GroupBy(c => c.Participante);

            // Buscar apenas os que faltam
            var faltantes = gruposParticipantes
                .Select(g => g.Key)
                .Where(cardCode => !participantesExistentes.Contains(cardCode))
                .ToList();

            // Only card codes not already in Participantes are sent to the repository. Unlike the
            // 1601 lookup, no establishment code is passed.
            var participantesObtidos = _participanteRepository.ObterPorCardCode(faltantes.ToArray());

            foreach (var grupo in gruposParticipantes)
            {
                var cardCode = grupo.Key;
                // An existing partner is preferred over a fetched one. A code found in neither
                // yields an empty Participante.
                var participante0150 = Participantes.FirstOrDefault(p => p.CardCode == cardCode) ??
                                       participantesObtidos.FirstOrDefault(p => p.CardCode == cardCode) ??
                                       new Participante(); // fallback vazio

                // Skips codes the repository did not return, which fall through to the empty
                // fallback.
                if (string.IsNullOrEmpty(participante0150.CardCode)) continue;

                // HashSet.Add returns false for codes that were already present. As a result, only
                // newly fetched partners are appended, each once.
                if (participantesExistentes.Add(cardCode))
                {
                    Participantes.Add(participante0150);
                }
            }
        }

        /// <summary>
        /// Com objetivo de atingir as movimentacao de estoque e pegas os participantes
        /// CodigoParticipante no formato cardcode os dados sera passado conjunto a BPCode
        /// Ai lá em cima ele trança e busca no cardcode já na base
        /// Ta indo na base pra validar se é o cardcode correto 
        /// aKI é FP-SPC-2
        /// </summary>

        //K200
        private void GetParceirosBlocoKEstoqueEscriturado(List<Participante> parceirosmovimento)
        {
            // Skips when there are no stock records or when the establishment's OrigemDocumento
            // flag is false.
            if (BlocoKPeriodo.EstoquesEscriturados == null || !Estabelecimento.OrigemDocumento) return;

            // Rows with a non-empty CodigoParticipante are grouped on all partner fields.
            // Identical rows collapse into one partner, but two rows with the same code and, say,
            // a different Cep give two Participante objects with the same Codigo. Because of
            // AsParallel, group order is not guaranteed. CodIBGE fills both CodigoMunicipio and
            // OrigemIbge, Municipio is grouped but not copied, and Cnpj passes through NoSimbols.
            var parceiros = BlocoKPeriodo.EstoquesEscriturados
                                .Where(c => c.CodigoParticipante != null && c.CodigoParticipante != string.Empty)
                                .AsParallel()
                                .GroupBy(c => new
                                {
                                    c.CodigoParticipante,
                                    c.DescricaoParticipante,
                                    c.Pais,
                                    c.CNPJ,
                                    c.CPF,
                                    c.IE,
                                    c.Municipio,
                                    c.SUFRAMA,
                                    c.Endereco,
                                    c.Numero,
                                    c.Complemento,
                                    c.Bairro,
                                    c.UF,
                                    c.BPCode,
                                    c.CodIBGE,
                                    c.Cep
                                })
                                .ToArray()
                                .Select(c => new Participante
                                {
                                    EstabelecimentoId = this.EntidadeId,
                                    Codigo = c.Key.CodigoParticipante,
                                    Nome = c.Key.DescricaoParticipante,
                                    CodigoPais = c.Key.Pais,
                                    Cnpj = c.Key.CNPJ.NoSimbols(),
                                    Cpf = c.Key.CPF,
                                    Ie = c.Key.IE,
                                    CodigoMunicipio = c.Key.CodIBGE,
                                    Suframa = c.Key.SUFRAMA,
                                    Endereco = c.Key.Endereco,
                                    Numero = c.Key.Numero,
                                    Complemento = c.Key.Complemento,
                                    Bairro = c.Key.Bairro,
                                    State = c.Key.UF,
                                    CardCode = c.Key.BPCode,
                                    OrigemIbge = c.Key.CodIBGE,
                                    Cep = c.Key.Cep
                                }).ToList();

            // Exclusion compares Codigo only against the caller's parceirosmovimento, which must
            // not be null. Participantes itself is not consulted here.
            var parceirosCardcodesmovimento = parceirosmovimento.Select(c => c.Codigo);

            var parceiros1 = new List<Participante>();
            foreach (var parceiro in parceiros)
            {
                if (!parceirosCardcodesmovimento.Contains(parceiro.Codigo))
                {
                    parceiros1.Add(parceiro);
                }
            }

            // Each kept partner is copied into a new Participante with EstabelecimentoId set to
            // EntidadeId. The list therefore receives instances separate from those built above.
            this.Participantes.AddRange(parceiros1.Select(c => new Participante
            {
                EstabelecimentoId = this.EntidadeId,
                Codigo = c.Codigo,
                Nome = c.Nome,
                CodigoPais = c.CodigoPais,
                Cnpj = c.Cnpj,
                Cpf = c.Cpf,
                Ie = c.Ie,
                CodigoMunicipio = c.CodigoMunicipio,
                Suframa = c.Suframa,
                Endereco = c.Endereco,
                Numero = c.Numero,
                Complemento = c.Complemento,
                Bairro = c.Bairro,
                State = c.State,
                CardCode = c.CardCode,
                OrigemIbge = c.OrigemIbge,
                Cep = c.Cep
            }).ToList());

        }

        //H005
        private void GetParceirosInventario(List<Participante> parceirosmovimento)
        {
            // Concat is lazy. Both inventory lists are enumerated only when the Where below runs.
            var invetario = this.InventarioItens.Concat(InventarioAdicionalItens);

            if (invetario == null || !Estabelecimento.OrigemDocumento) return;

            // Unlike K200, rows are selected on a non-empty BPCode. Codigo comes from Participante
            // passed through NoSimbols, and Nome comes from CardName. Grouping on every partner
            // field has the same effect as in K200: distinct field values for one code yield
            // separate partners, in no guaranteed order.
            var parceiros = invetario.Where(c =>
                   c.BPCode != null &&
                   c.BPCode != string.Empty).AsParallel()
                                            .GroupBy(c => new
                                            {
                                                c.Participante,
                                                c.CardName,
                                                c.Pais,
                                                c.CNPJ,
                                                c.CPF,
                                                c.IE,
                                                c.Municipio,
                                                c.SUFRAMA,
                                                c.Endereco,
                                                c.Numero,
                                                c.Complemento,
                                                c.Bairro,
                                                c.UF,
                                                c.BPCode,
                                                c.CodIBGE,
                                                c.Cep
                                            }).ToArray()
                                            .Select(c => new Participante
                                            {
                                                EstabelecimentoId = this.EntidadeId,
                                                Codigo = c.Key.Participante.NoSimbols(),
                                                Nome = c.Key.CardName,
                                                CodigoPais = c.Key.Pais,
                                                Cnpj = c.Key.CNPJ.NoSimbols(),
                                                Cpf = c.Key.CPF,
                                                Ie = c.Key.IE,
                                                CodigoMunicipio = c.Key.CodIBGE,
                                                Suframa = c.Key.SUFRAMA,
                                                Endereco = c.Key.Endereco,
                                                Numero = c.Key.Numero,
                                                Complemento = c.Key.Complemento,
                                                Bairro = c.Key.Bairro,
                                                State = c.Key.UF,
                                                CardCode = c.Key.BPCode,
                                                OrigemIbge = c.Key.CodIBGE,
                                                Cep = c.Key.Cep
                                            }).ToList();

            // As in K200, only the caller's list decides which partners are excluded, matched on
            // the Codigo produced above.
            var parceirosCardcodesmovimento = parceirosmovimento.Select(c => c.Codigo);

            var parceiros1 = new List<Participante>();
            foreach (var parceiro in parceiros)
            {
                if (!parceirosCardcodesmovimento.Contains(parceiro.Codigo))
                {
                    parceiros1.Add(parceiro);
                }
            }

            // Appends fresh copies with EstabelecimentoId set to EntidadeId, in the same way as
            // the K200 method.
            this.Participantes.AddRange(parceiros1.Select(c => new Participante
            {
                EstabelecimentoId = this.EntidadeId,
                Codigo = c.Codigo,
                Nome = c.Nome,
                CodigoPais = c.CodigoPais,
                Cnpj = c.Cnpj,
                Cpf = c.Cpf,
                Ie = c.Ie,
                CodigoMunicipio = c.CodigoMunicipio,
                Suframa = c.Suframa,
                Endereco = c.Endereco,
                Numero = c.Numero,
                Complemento = c.Complemento,
                Bairro = c.Bairro,
                State = c.State,
                CardCode = c.CardCode,
                OrigemIbge = c.OrigemIbge,
                Cep = c.Cep
            }).ToList());
        }
    }
}
