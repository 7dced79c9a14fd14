/*
 * Builds participant records from sub-apuração adjustment movements, ressarcimento rows and the
 * establishment's fiscal movements. The two adjustment methods group their rows on every partner
 * field and turn each group into a Participante with the CNPJ passed through NoSimbols. They then
 * append to this.Participantes only those whose Codigo is not already in the supplied movement
 * partner list. Both return early when Estabelecimento.OrigemDocumento is false.
 * GetParticipantesFroMovimento produces that movement partner list, one per Codigo, and sets each
 * movement's CardCode along the way.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        private void GetParceirosAjusteMovimentoSubApuracao(IEnumerable<ApuracaoAjustes.AjusteApuracaoMovimento> movimentoAjusteSubApuracao, List<Participante> parceirosmovimento)
        {
            // Empty input, or OrigemDocumento false, leaves Participantes untouched.
            if (!movimentoAjusteSubApuracao.Any() || !Estabelecimento.OrigemDocumento)
                return;

            // Rows with a null or empty BPCode are dropped. The key covers every address and
            // document field, so only exact duplicates collapse: two rows sharing Participante but
            // differing in Endereco give two entries with the same Codigo. Because of AsParallel,
            // output order need not follow input order.
            var parceiroAjuses = movimentoAjusteSubApuracao
                .Where(c => c.BPCode != null && c.BPCode != string.Empty)
                .AsParallel()
                .GroupBy(c => new { c.Participante, c.CardName, c.Pais, c.CNPJ, c.CPF, c.IE, c.Municipio, c.SUFRAMA, c.Endereco, c.Numero, c.Complemento, c.Bairro, c.UF, c.BPCode, c.CodIBGE, c.Cep })
                .ToArray()
                .Select(c => new Participante
                {
                    EstabelecimentoId = this.EntidadeId,
                    Codigo = c.Key.Participante,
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

            // This is a lazy query, so it is re-enumerated on each Contains call below, costing
            // one pass over parceirosmovimento per candidate.
            var codigos = parceirosmovimento.Select(c => c.Codigo);

            var novosParceiros = new List<Participante>();
            foreach (var parceiroMovimento in parceiroAjuses)
            {
                // Candidates are compared only with parceirosmovimento, not with each other or
                // with entries already in Participantes. Two candidates sharing a Codigo are
                // therefore both added.
                if (!codigos.Contains(parceiroMovimento.Codigo))
                    novosParceiros.Add(parceiroMovimento);
            }

            // Each kept candidate is copied field by field into a new Participante whose
            // EstabelecimentoId is set to EntidadeId.
            this.Participantes.AddRange(novosParceiros.Select(c => new Participante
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

        private void GetParceirosRessarcimento(List<Participante> parceirosmovimento)
        {
            // The guard checks for null only; an empty Ressarcimentos simply groups to nothing and
            // adds nothing.
            if (Ressarcimentos == null || !Estabelecimento.OrigemDocumento)
                return;

            // This uses the same grouping as the adjustment path, on the ED-suffixed fields, but
            // with no BPCode filter, so rows with a null or empty BPCodeED still become
            // participants.
            var parceiroAjuses = Ressarcimentos
                .AsParallel()
                .GroupBy(c => new { c.ParticipanteED, c.BPNameED, c.PaisED, c.CNPJED, c.CPFED, c.IEED, c.MunicipioED, c.SUFRAMAED, c.EnderecoED, c.NumeroED, c.ComplementoED, c.BairroED, c.UFED, c.BPCodeED, c.CodIBGEED, c.CepED })
                .ToArray()
                .Select(c => new Participante
                {
                    EstabelecimentoId = this.EntidadeId,
                    Codigo = c.Key.ParticipanteED,
                    Nome = c.Key.BPNameED,
                    CodigoPais = c.Key.PaisED,
                    Cnpj = c.Key.CNPJED.NoSimbols(),
                    Cpf = c.Key.CPFED,
                    Ie = c.Key.IEED,
                    CodigoMunicipio = c.Key.CodIBGEED,
                    Suframa = c.Key.SUFRAMAED,
                    Endereco = c.Key.EnderecoED,
                    Numero = c.Key.NumeroED,
                    Complemento = c.Key.ComplementoED,
                    Bairro = c.Key.BairroED,
                    State = c.Key.UFED,
                    CardCode = c.Key.BPCodeED,
                    OrigemIbge = c.Key.CodIBGEED,
                    Cep = c.Key.CepED
                }).ToList();

            var codigos = parceirosmovimento.Select(c => c.Codigo);

            var novosParceiros = new List<Participante>();
            foreach (var parceiroMovimento in parceiroAjuses)
            {
                // Same rule as the adjustment path: only codes absent from parceirosmovimento are
                // kept, with no deduplication among the candidates themselves.
                if (!codigos.Contains(parceiroMovimento.Codigo))
                    novosParceiros.Add(parceiroMovimento);
            }

            this.Participantes.AddRange(novosParceiros.Select(c => new Participante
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

        private List<Participante> GetParticipantesFroMovimento(Estabelecimento estabelecimento)
        {
            // ToList materializes the filtered movements so the ForEach below and the grouping act
            // on one fixed set.
            var movimentos = this.Movimentos
                .SomenteReferente0150Fiscal(this)
                .SomenteEstabelecimento(estabelecimento)
                .ToList();

            // With no matching movements, an empty list is returned and no CardCode is changed.
            if (movimentos.IsEmpty())
                return new List<Participante>();

            // This mutates the filtered movement objects, overwriting CardCode with the
            // participant's Codigo before grouping.
            movimentos.ForEach(c => { c.CardCode = c.Participante.Codigo; });

            // The first participant per Codigo wins. For example, movements with codes A, A, B
            // yield two participants, and the A entry comes from the first A movement.
            return movimentos.GroupBy(c => c.Participante.Codigo).Select(c => c.First().Participante).ToList();
        }
    }
}
