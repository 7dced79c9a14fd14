/*
 * Holds fixed lists of fiscal model and situation codes that other parts of FiscalStore match
 * against, plus two helpers that gather partner data for the current entity. One helper looks up
 * the partners behind referenced documents and appends those not yet among Participantes to a
 * caller-supplied list. The other collects every non-empty partner code used across the loaded
 * movements, inventories, Bloco K stock, refunds, adjustments, referenced documents and card
 * movements into one set. Both read collections already held on the store, so they give useful
 * results only after those collections are filled.
 */
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.CartoesDeCredito;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using System;
using System.Collections.Generic;
using System.Linq;


namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// A code appears in a list only as a string value; these lists are meant for membership
        /// checks such as Contains, and their order has no effect on those checks.
        /// </summary>
        public static string[] ModelosFiscaisObservacaoFiscal = new string[]
        {
            "01",
            "1B",
            "04",
            "55",
            "07",
            "08",
            "27",
            "26",
            "57",
            "21",
            "22",
            "11",
            "10",
            "09",
            "29",
            "28",
            "06",
            "66",
            "29",
            "28",
        };

        public static string[] ModelosFiscaisBlocoBObservacaoFiscal = new string[]
        {
             "3B",
             "03",
             "99",
             "55"
        };
        public static string[] ModelosNotasFiscaisComunicacao = new string[]
        {
            "21",
            "22",
        };
        public static string[] ModelosFiscaisSemNaturezaOperacao = new string[]
        {
             "21",
             "22",
             "59",
             "2D",
        };

        public static string[] ModelosBlocoB = new string[]
        {
             "3A", "3B", "03", "99", "55"
        };

        /// <summary>
        /// The two 1400 lists split the model codes into a general group and a transport group, so
        /// a caller can handle each group separately.
        /// </summary>
        public static string[] ObterMovimento1400 = new string[]
        {
             "01", "04", "21", "22", "55", "65"
        };

        public static string[] ObterMovimento1400Transporte = new string[]
        {
             "07", "57", "67"
        };

        private static int[] TipoImpostosCAT = new int[]
        {
            37,
            38,
            39,
        };

        /// <summary>
        /// Private and readonly, unlike the public lists above, so this set of situation codes
        /// cannot be reassigned.
        /// </summary>
        private static readonly string[] SituacaoRegistroD700 = new string[] {
             "00", "01", "07", "08"
        };

        /// <summary>
        /// The caller owns participantesSemMov, and this method only appends to it. Matches are not
        /// de-duplicated against entries already in that list or against each other.
        /// </summary>
        private void AdicionarParticipantesDeDocumentosReferenciados(List<Participante> participantesSemMov)
        {
            var empresaDoSap = new EmpresaDoSap { CompanyDb = this.Entidade.CompanyDb };

            // Skips references with an empty object type or "-1". Any other value must be numeric,
            // because Convert.ToInt32 throws on text such as "ABC".
            var parceirosEncontrados = _todosOsParceirosDosDocumentos.ObterParceirosPor(empresaDoSap, EntidadeId, DocumentosReferenciados.Where(x => !string.IsNullOrEmpty(x.RefObjType) && x.RefObjType != "-1").Select(x =>
                new IdDoDocumento
                {
                    DocEntry = x.RefDocEntr,
                    TipoDoDocumento = Convert.ToInt32(x.RefObjType)
                }).ToArray()).Select(x => new Participante
                {
                    EstabelecimentoId = x.EntidadeId,
                    Codigo = x.Codigo,
                    Nome = x.Nome,
                    CodigoPais = x.CodigoPais,
                    Cnpj = x.Cnpj,
                    Cpf = x.Cpf,
                    Ie = x.Ie,
                    Suframa = x.Suframa,
                    CodigoMunicipio = x.CodigoMunicipio,
                    Endereco = x.Endereco,
                    Numero = x.Numero,
                    Complemento = x.Complemento,
                    Bairro = x.Bairro
                });

            if (parceirosEncontrados.Any())
            {
                // Only the Codigo values in Participantes are checked, so a found partner whose
                // code is already there is left out. Example: if Participantes holds "C1", and
                // "C1" and "C2" are found, only "C2" is appended.
                var codigosExistentes = new HashSet<string>(Participantes.Select(x => x.Codigo));
                var parceirosNovos = parceirosEncontrados.Where(x => !codigosExistentes.Contains(x.Codigo));
                participantesSemMov.AddRange(parceirosNovos);
            }
        }

        /// <summary>
        /// Gathers partner codes from every source the file output refers to. The set drops repeats
        /// using ordinal, case-sensitive string comparison, so "c1" and "C1" both stay.
        /// </summary>
        private HashSet<string> ObterTodosCardCodesNecessarios()
        {
            var cardCodeSet = new HashSet<string>();

            AdicionarCardCodes(cardCodeSet, Movimentos.Select(c => c.CardCode));
            AdicionarCardCodes(cardCodeSet, InventarioItens.Select(c => c.Participante));
            AdicionarCardCodes(cardCodeSet, InventarioAdicionalItens.Select(c => c.Participante));
            AdicionarCardCodes(cardCodeSet, BlocoKPeriodo.EstoquesEscriturados.Select(c => c.CodigoParticipante));
            AdicionarCardCodes(cardCodeSet, Ressarcimentos.Select(c => c.ParticipanteED));
            AdicionarCardCodes(cardCodeSet, AjusteDaApuracaoMov.Select(c => c.Participante));
            AdicionarCardCodes(cardCodeSet, DocumentosReferenciados.Select(c => c.CardCodeDocRef));
            AdicionarCardCodes(cardCodeSet, DocumentosReferenciados.Select(c => c.CodigoParticipante));

            // The inner join keeps only card movements whose CreditCard equals some
            // CartaoCredito.CreditCardId, and it takes the partner code from the card, not from
            // the movement. Example: a movement with CreditCard 5 and a card with CreditCardId 5
            // and CardCode "C9" add "C9". A movement with CreditCard 6 and no matching card adds
            // nothing.
            var cardCodesDoMovimentoCartao = MovimentoCartao
                .Join(CartaoCredito,
                    mc => mc.CreditCard,
                    cc => cc.CreditCardId,
                    (mc, cc) => cc.CardCode);
            AdicionarCardCodes(cardCodeSet, cardCodesDoMovimentoCartao);

            return cardCodeSet;
        }

        private void AdicionarCardCodes(HashSet<string> cardCodeSet, IEnumerable<string> cardCodes)
        {
            // Null and empty codes are dropped here, so every source can pass its raw values
            // without checking them first.
            var cardCodesValidos = cardCodes.Where(c => !string.IsNullOrEmpty(c));
            cardCodeSet.UnionWith(cardCodesValidos);
        }

    }
}
