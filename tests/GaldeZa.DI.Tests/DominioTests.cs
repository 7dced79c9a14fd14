/*
 * Tests domain filters for the DECRED ledger entries, the value of a SAP document line, the
 * service provider type used by the REST declaration, and how ControleDeTransacao scopes commit or
 * roll back. The DECRED tests build entries with the Lancamento helper and check which TransIds
 * survive the extension filters. The transaction tests enlist a volatile resource in the ambient
 * transaction and read afterwards whether it was committed or rolled back.
 */
using System;
using System.Linq;
using System.Transactions;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.DI.DeclaracaoREST.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.FonteDeDadosFiscais.DECRED;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DominioTests
    {
        /// <summary>
        /// Defaults give a supplier ("S") entry with a CPF, no CNPJ, no reversal and a credit of
        /// 10, so each case changes only the field under test.
        /// </summary>
        private static LancamentosDecred Lancamento(int transId, int estornoDe = 0, string autoStorno = "N", string cardType = "S", string cpf = "11122233344", string cnpj = null)
            => new LancamentosDecred { TransId = transId, StornoToTr = estornoDe, AutoStorno = autoStorno, CardType = cardType, CPF = cpf, CNPJ = cnpj, Credit = 10m };

        [Fact]
        public void DecredDescartaLancamentosEstornadosSeusEstornosEOsDeEstornoAutomatico()
        {
            // Entry 3 reverses entry 2 (StornoToTr = 2) and entry 4 is an automatic reversal; all
            // three must go, leaving only entry 1.
            var lancamentos = new[]
            {
                Lancamento(1),
                Lancamento(2),
                Lancamento(3, estornoDe: 2),
                Lancamento(4, autoStorno: "Y"),
            };

            var considerados = lancamentos.SemNotasEstornosECanceladas().Select(c => c.TransId).ToArray();

            Assert.Equal(new[] { 1 }, considerados);
        }

        [Fact]
        public void DecredSeparaPagamentosAFornecedoresPessoaFisicaEJuridica()
        {
            // Entries 3 and 4 still carry the default CPF, so they can only be excluded by the
            // supplier filter on CardType, not by the person filters.
            var lancamentos = new[]
            {
                Lancamento(1, cpf: "11122233344"),
                Lancamento(2, cpf: null, cnpj: "11222333000181"),
                Lancamento(3, cardType: "C"),
                Lancamento(4, cardType: null),
            };

            Assert.Equal(new[] { 1 }, lancamentos.SomenteLinhasFornecedores().SomentePessoaLinhasFisicas().Select(c => c.TransId));
            Assert.Equal(new[] { 2 }, lancamentos.SomenteLinhasFornecedores().SomentePessoaLinhasJuridica().Select(c => c.TransId));
        }

        [Fact]
        public void ValorDaLinhaAntesDoDescontoEQuantidadeVezesPreco()
        {
            // With quantity 3 and price 12.5 the value before discount is 37.5, and subtracting
            // DiscSum 5 gives 32.5.
            var linha = new LinhaCabecalhoDocumentoSAP { Quantity = 3m, Price = 12.5m, DiscSum = 5m };

            Assert.Equal(37.5m, linha.ValorAntesDoDesconto);
            Assert.Equal(32.5m, linha.ValorAntesDoDesconto - linha.DiscSum);
        }

        [Fact]
        public void TipoDeServicoDoPrestadorNaDeclaracaoRestSegueSimplesMunicipioERetencaoDoIss()
        {
            // Every provider also has a retained IRRF of 15, so only the Simples code, the
            // municipality and the retained ISS vary between cases.
            LinhaCabecalhoDocumentoSAP Prestador(string simples, string municipio, decimal issRetido)
            {
                var linha = new LinhaCabecalhoDocumentoSAP { SimplesNacional = simples, Municipio = municipio };
                linha.LinhasImpostosRetidos.Add(new ImpostoRetido { TypeIRF = "ISS", TaxSum = issRetido });
                linha.LinhasImpostosRetidos.Add(new ImpostoRetido { TypeIRF = "IRRF", TaxSum = 15m });
                return linha;
            }

            // Simples code "3" gives 5 even with ISS retained; with code "0" in Anápolis, retained
            // ISS gives 0 and no retained ISS gives 3; in Goiania with no ISS the result is 0.
            Assert.Equal(5, Prestador("3", "Anápolis", 10m).ObterTipoServicoDoPrestador());
            Assert.Equal(0, Prestador("0", "Anápolis", 10m).ObterTipoServicoDoPrestador());
            Assert.Equal(3, Prestador("0", "Anápolis", 0m).ObterTipoServicoDoPrestador());
            Assert.Equal(0, Prestador("0", "Goiania", 0m).ObterTipoServicoDoPrestador());
        }

        /// <summary>
        /// Records the outcome the transaction manager sends; Prepare votes prepared so a completed
        /// scope can reach Commit.
        /// </summary>
        private sealed class Recurso : IEnlistmentNotification
        {
            public bool Confirmado { get; private set; }
            public bool Desfeito { get; private set; }

            public void Prepare(PreparingEnlistment preparingEnlistment) => preparingEnlistment.Prepared();
            public void Commit(Enlistment enlistment) { Confirmado = true; enlistment.Done(); }
            public void Rollback(Enlistment enlistment) { Desfeito = true; enlistment.Done(); }
            public void InDoubt(Enlistment enlistment) => enlistment.Done();
        }

        private static Recurso Alistar()
        {
            var recurso = new Recurso();
            // Needs an open scope: Transaction.Current is null outside one, and the call would
            // throw.
            Transaction.Current.EnlistVolatile(recurso, EnlistmentOptions.None);
            return recurso;
        }

        [Fact]
        public void TransacaoDoControleSoConfirmaQuandoCompletada()
        {
            var controle = new ControleDeTransacao();
            Recurso completado, abandonado;

            using (var transacao = controle.Crie())
            {
                completado = Alistar();
                transacao.Complete();
            }
            // Disposed without Complete, so the enlisted resource receives Rollback.
            using (controle.Crie())
            {
                abandonado = Alistar();
            }

            Assert.True(completado.Confirmado);
            Assert.True(abandonado.Desfeito);
            Assert.False(abandonado.Confirmado);
        }

        [Fact]
        public void NovaTransacaoConfirmaMesmoQuandoAExternaEDesfeita()
        {
            var controle = new ControleDeTransacao();
            Recurso externo, interno, participante;

            using (controle.Crie())
            {
                externo = Alistar();
                using (var nova = controle.Crie(novaTransacao: true))
                {
                    interno = Alistar();
                    nova.Complete();
                }
                // This scope joins the outer transaction, so its Complete does not commit; the
                // outer scope ends without Complete and rolls this resource back along with the
                // outer one.
                using (var mesma = controle.Crie())
                {
                    participante = Alistar();
                    mesma.Complete();
                }
            }

            Assert.True(interno.Confirmado);
            Assert.True(externo.Desfeito);
            Assert.True(participante.Desfeito);
        }
    }
}
