/*
 * Builds ICMS reimbursement adjustment records for a period's tax assessment from the
 * reimbursement lines and adjustment configurations held in the assessment store.
 * GerarAjustesRessarcimentoICMS makes one record per reimbursement document for the latest ICMS
 * configuration and the latest ICMS-ST configuration. GerarAjustesSubApuracaoICMSSTRS runs only
 * for establishments in RS and makes per-line records for every ICMS-ST configuration. That
 * per-line data comes from output movements or from the referenced entry documents, depending on
 * each configuration's operation indicator. Both methods add every new record to the store's
 * AjusteDaApuracaoMov list and to a local list, which goes to
 * _todosOsAjustesApuracaoMovimento.IncluirEmLote in one call after all loops finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Creates one ICMS and/or one ICMS-ST reimbursement adjustment per reimbursement document,
        /// valued at the sum of that document's reimbursement lines.
        /// </summary>
        private void GerarAjustesRessarcimentoICMS(IApuracaoStore _ApuracaoStore)
        {
            var IEntidadeId = _ApuracaoStore.EntidadeId;
            var impostoId = _ApuracaoStore.ImpostoId;
            // The establishment's UF selects which SEFAZ and GIA codes are looked up for each
            // adjustment code.
            var UfEstabMenorValorCst = _ApuracaoStore.Estabelecimento.UF;
            var ApuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
            // The period start is the cutoff date, so configurations whose validity begins after
            // the period starts are ignored.
            var datavigencia = _ApuracaoStore.DataInicio;
            // Picks only the most recent configuration in effect, ordered by validity date
            // descending and cut to one. For example, configurations valid from January and from
            // March give only March for a period starting in April. The query is deferred, so
            // Any(), Count() and the loops below each re-run it against ImpostosMovimentoAjuste.
            var itens = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == IEntidadeId
                && c.ImpostoId == impostoId
                && c.CatImposto == TipoImpostoEnum.RessarcimentoICMS.To<int>()
                && c.DataVigencia <= datavigencia)
                .OrderByDescending(c => c.DataVigencia)
                .Take(1);


            // Same selection as above, but for the ICMS-ST reimbursement category; the two are
            // chosen independently.
            var itensST = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == IEntidadeId
                && c.ImpostoId == impostoId
                && c.CatImposto == TipoImpostoEnum.RessarcimentoICMSST.To<int>()
                && c.DataVigencia <= datavigencia)
                .OrderByDescending(c => c.DataVigencia)
                .Take(1);

            // saida

            if (!itens.Any() && !itensST.Any())
                return;

            if (itens.Count() > 1)
                throw new Exception("Existem duas configurações para Ressarcimento ICMS e vigência");

            if (itensST.Count() > 1)
                throw new Exception("Existem duas configurações para Ressarcimento ICMS e vigência");
            // Reimbursement lines are grouped by document identity (object type, entry, date,
            // series, number). Each group therefore yields at most one ICMS and one ICMS-ST
            // record.
            var grouping = _ApuracaoStore.Ressarcimentos.GroupBy(c => new { c.ObjectType, c.DocEntry, c.DataMov, c.Serie, c.Serial });
            // Records are collected here and persisted once at the end, after every document has
            // been processed.
            var AjustesApuracaoInserir = new List<AjusteApuracaoMovimento>();
            foreach (var docs in grouping)
            {
                // Ressarcimento ICMS
                foreach (var itensCst in itens)
                {
                    // The ICMS branch resolves its SEFAZ code through the shared helper, while the
                    // ICMS-ST branch below searches AjusteApuracaoUfs inline.
                    var codigoSefazAjuste = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, itensCst.CodAjusteId, UfEstabMenorValorCst);

                    // The base record comes from ObterNovoMovimentoAjusteVinculado; the lines
                    // below overwrite its document fields with the grouped document's key.
                    var ajusteNovo = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                    ajusteNovo.DataDocumento = docs.Key.DataMov;
                    ajusteNovo.ObjType = docs.Key.ObjectType;
                    ajusteNovo.DocEntry = docs.Key.DocEntry;
                    ajusteNovo.Serie = docs.Key.Serie;
                    // These records carry no sub-series or access key because the grouping key
                    // does not include them.
                    ajusteNovo.SubSerie = string.Empty;
                    ajusteNovo.NumeroDocumento = docs.Key.Serial.To<string>();
                    ajusteNovo.ChaveAcesso = string.Empty;
                    var ajuste = itensCst.CodAjusteId;
                    ajusteNovo.AjusteApuracao = ajuste;
                    // The GIA code depends on both the adjustment code and the establishment UF.
                    var gia = ObterCodigoGia(_ApuracaoStore, ajuste, UfEstabMenorValorCst);

                    ajusteNovo.GIA = gia;
                    // Base and rate stay zero because the amount is a summed reimbursement value,
                    // not a computed tax.
                    ajusteNovo.BaseImposto = 0;
                    ajusteNovo.AliqImposto = 0;
                    // Sums every line of the document; for example, lines of 10, 15 and 5 give a
                    // Valor of 30.
                    ajusteNovo.Valor = docs.Sum(c => c.ValorRessarcimentoICMS);
                    ajusteNovo.Complemento = itensCst.Complemento;
                    ajusteNovo.CodigoAjusteSefaz = codigoSefazAjuste;
                    ajusteNovo.TipoImposto = 1;
                    AjustesApuracaoInserir.Add(ajusteNovo);
                    // The record is also added to the store's in-memory list, so later steps that
                    // use the same store can see it before the batch insert.
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteNovo);
                }

                // Ressarcimento ICMS-ST
                foreach (var itensCst in itensST)
                {
                    // If no UF-specific row exists for this adjustment code and UF, the SEFAZ code
                    // falls back to an empty string instead of failing.
                    var codigoSefazAjuste = _ApuracaoStore.AjusteApuracaoUfs.FirstOrDefault(c => c.AjusteApuracaoID == itensCst.CodAjusteId && c.UF == UfEstabMenorValorCst)?.Sefaz ?? string.Empty;

                    var ajusteNovo = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);
                    ajusteNovo.DataDocumento = docs.Key.DataMov;
                    ajusteNovo.ObjType = docs.Key.ObjectType;
                    ajusteNovo.DocEntry = docs.Key.DocEntry;
                    ajusteNovo.Serie = docs.Key.Serie;
                    ajusteNovo.SubSerie = string.Empty;
                    ajusteNovo.NumeroDocumento = docs.Key.Serial.To<string>();
                    ajusteNovo.ChaveAcesso = string.Empty;
                    var ajuste = itensCst.CodAjusteId;
                    ajusteNovo.AjusteApuracao = ajuste;
                    var gia = ObterCodigoGia(_ApuracaoStore, ajuste, UfEstabMenorValorCst);

                    ajusteNovo.GIA = gia;
                    ajusteNovo.BaseImposto = 0;
                    ajusteNovo.AliqImposto = 0;
                    // Same per-document sum as the ICMS branch, but over the ST reimbursement
                    // value of each line.
                    ajusteNovo.Valor = docs.Sum(c => c.ValorRessarcimentoICMST);
                    ajusteNovo.Complemento = itensCst.Complemento;
                    ajusteNovo.CodigoAjusteSefaz = codigoSefazAjuste;
                    ajusteNovo.TipoImposto = 1;
                    AjustesApuracaoInserir.Add(ajusteNovo);
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteNovo);
                }
            }

            // Persists all collected records in one batch call; nothing is written if no
            // reimbursement document exists, since the array is then empty.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(AjustesApuracaoInserir.ToArray());
        }

        /// <summary>
        /// For RS establishments only, builds per-item ICMS-ST sub-assessment adjustments for each
        /// document line with reimbursement data.
        /// </summary>
        private void GerarAjustesSubApuracaoICMSSTRS(IApuracaoStore _ApuracaoStore, int ImpostoId, int ApuracaoPeriodoId)
        {
            // The period start is the validity cutoff for configurations; the period end becomes
            // every record's document date.
            var datavigencia = _ApuracaoStore.DataInicio;
            // ST
            if (_ApuracaoStore.Estabelecimento.UF != "RS")
                return;

            // Unlike the method above, this keeps every configuration valid on or before the
            // period start, ordered oldest first. Each such configuration produces its own records
            // for every line. An empty result still reaches the batch call with an empty array.
            var itensST = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId
                && c.ImpostoId == ImpostoId
                && c.CatImposto == TipoImpostoEnum.RessarcimentoICMSST.To<int>()
                && c.DataVigencia <= datavigencia)
                .OrderBy(c => c.DataVigencia);

            // The outer grouping is only by item code. Each group's lines are fetched again below
            // from the full reimbursement list.
            var grouping = _ApuracaoStore.Ressarcimentos.GroupBy(c => new { c.ItemCode });
            var AjustesApuracaoInserir = new List<AjusteApuracaoMovimento>();
            foreach (var ItensIcmsSt in grouping)
            {
                // Within one item, lines are grouped by document and line sequence, so each
                // document line is handled once per configuration.
                var docsIcmsSt = _ApuracaoStore.Ressarcimentos.Where(c => c.ItemCode == ItensIcmsSt.Key.ItemCode)
                    .GroupBy(c => new { c.ObjectType, c.DocEntry, c.SequencialItem });
                foreach (var docs in docsIcmsSt)
                {
                    foreach (var itensCst in itensST)
                    {
                        // A configuration marked as output takes its values and participant data
                        // from the matching output movement lines.
                        if (itensCst.IndOperacao == IndicadorOperacaoEnum.Saida.To<int>())
                        {
                            // Matches movements on object type, document entry and line number, so
                            // only the line that produced the reimbursement is used.
                            var movs = _ApuracaoStore.Movimentos.Where(c => c.ObjType == docs.Key.ObjectType
                                && c.DocEntry == docs.Key.DocEntry
                                && c.LineNum == docs.Key.SequencialItem);

                            foreach (var item in movs)
                            {
                                var ajuste = new AjusteApuracaoMovimento();

                                ajuste.Entidade = _ApuracaoStore.EntidadeId;
                                ajuste.PeriodoApuracao = ApuracaoPeriodoId;
                                ajuste.Imposto = ImpostoId;
                                ajuste.UF = _ApuracaoStore.Estabelecimento.UF;
                                ajuste.OrigemMovimentoAjuste = true;
                                ajuste.DataDocumento = _ApuracaoStore.DataFinal;
                                ajuste.Serie = item.SeriesStr;
                                ajuste.SubSerie = item.SubStr;
                                ajuste.NumeroDocumento = item.Serial.To<string>();
                                ajuste.ChaveAcesso = item.ChaveNfe;
                                ajuste.Item = item.Item;
                                ajuste.IndApuracaoICMSid = itensCst.IndicadorApuracaoICMSid;
                                var ajusteApuracao = itensCst.CodAjusteId;
                                ajuste.AjusteApuracao = ajusteApuracao;
                                // Model 65 lines take the effective ICMS base, rate and value,
                                // while every other model takes the retained ST figures.
                                if (item.Model == "65")
                                {
                                    ajuste.BaseImposto = item.BaseICMSEfetivo;
                                    ajuste.AliqImposto = item.AliqICMSEfetivo;
                                    ajuste.Valor = item.ValorICMSEfetivo;
                                }
                                else
                                {
                                    ajuste.BaseImposto = item.BaseICMSStRetido;
                                    ajuste.AliqImposto = item.AliqICMSStRetido;
                                    ajuste.Valor = item.ValorICMSSTRetido;
                                }
                                ajuste.BPCode = item.CardCode;
                                ajuste.Participante = item.Participante.Codigo;
                                ajuste.CardName = item.Participante.Nome;
                                ajuste.CNPJ = item.Participante.Cnpj;
                                ajuste.CPF = item.Participante.Cpf;
                                ajuste.SUFRAMA = item.Participante.Cnpj;
                                ajuste.IE = item.Participante.Ie;
                                ajuste.BPUF = item.Estado;
                                ajuste.Municipio = item.Municipio;
                                ajuste.Endereco = item.Participante.Endereco;
                                ajuste.Numero = item.Participante.Numero;
                                ajuste.ComplementoEndereco = item.Participante.Complemento;
                                ajuste.Bairro = item.Participante.Bairro;
                                ajuste.Cep = item.Participante.Cep;
                                ajuste.Pais = item.Participante.CodigoPais;
                                ajuste.CodIBGE = item.Participante.CodigoMunicipio;
                                ajuste.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, ajusteApuracao, _ApuracaoStore.Estabelecimento.UF);
                                ajuste.TipoImposto = 8;
                                ajuste.Complemento = itensCst.Complemento;
                                // Output records with a zero or negative value are discarded, but
                                // entry records below are kept whatever their value.
                                if (ajuste.Valor > 0)
                                {
                                    AjustesApuracaoInserir.Add(ajuste);
                                    _ApuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
                                }
                            }
                        }

                        // A configuration marked as entry takes its data from the entry document
                        // referenced by the reimbursement line. A configuration with neither
                        // indicator produces nothing.
                        if (itensCst.IndOperacao == IndicadorOperacaoEnum.Entrada.To<int>())
                        {
                            var refs = _ApuracaoStore.Ressarcimentos.Where(c => c.ObjectType == docs.Key.ObjectType
                                && c.DocEntry == docs.Key.DocEntry
                                && c.SequencialItem == docs.Key.SequencialItem);

                            // Groups the line's reimbursement rows by referenced entry document
                            // and item, giving one record per distinct entry document.
                            var referencias = refs.GroupBy(c => new { c.ModeloED, c.DataMovED, c.SerieED, c.SerialED, c.ChaveAcessoED, c.BPCodeED, c.ParticipanteED, c.ItemCode });

                            foreach (var item in referencias)
                            {
                                var ajuste = new AjusteApuracaoMovimento();
                                ajuste.Entidade = _ApuracaoStore.EntidadeId;
                                ajuste.PeriodoApuracao = ApuracaoPeriodoId;
                                ajuste.Imposto = ImpostoId;
                                ajuste.UF = _ApuracaoStore.Estabelecimento.UF;
                                ajuste.OrigemMovimentoAjuste = true;
                                ajuste.DataDocumento = _ApuracaoStore.DataFinal;
                                ajuste.Serie = item.Key.SerieED;
                                ajuste.SubSerie = string.Empty;
                                ajuste.NumeroDocumento = item.Key.SerialED.To<string>();
                                ajuste.ChaveAcesso = item.Key.ChaveAcessoED;
                                ajuste.Item = item.Key.ItemCode;
                                ajuste.IndApuracaoICMSid = itensCst.IndicadorApuracaoICMSid;
                                var ajusteApuracao = itensCst.CodAjusteId;
                                ajuste.AjusteApuracao = ajusteApuracao;
                                // Max takes the largest value in the group rather than a sum; for
                                // example, two rows of one entry document, each with 12, give 12,
                                // not 24.
                                ajuste.BaseImposto = item.Max(c => c.BaseIcmsStED);
                                ajuste.AliqImposto = item.Max(c => c.AliqIcmsStED);
                                ajuste.Valor = item.Max(c => c.ValorIcmsStED);
                                ajuste.BPCode = item.Key.BPCodeED;
                                ajuste.Participante = item.Key.ParticipanteED;
                                // Text fields also use Max, which picks the greatest string in the
                                // group and so returns a single value even if rows differ.
                                ajuste.CardName = item.Max(c => c.BPNameED);
                                ajuste.CNPJ = item.Max(c => c.CNPJED);
                                ajuste.CPF = item.Max(c => c.CPFED);
                                ajuste.SUFRAMA = item.Max(c => c.SUFRAMAED);
                                ajuste.IE = item.Max(c => c.IEED);
                                ajuste.BPUF = item.Max(c => c.UFED);
                                ajuste.Municipio = item.Max(c => c.MunicipioED);
                                ajuste.Endereco = item.Max(c => c.EnderecoED);
                                ajuste.Numero = item.Max(c => c.NumeroED);
                                ajuste.ComplementoEndereco = item.Max(c => c.ComplementoED);
                                ajuste.Bairro = item.Max(c => c.BairroED);
                                ajuste.Cep = item.Max(c => c.CepED);
                                ajuste.Pais = item.Max(c => c.PaisED);
                                ajuste.CodIBGE = item.Max(c => c.CodIBGEED);
                                ajuste.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, ajusteApuracao, _ApuracaoStore.Estabelecimento.UF);
                                ajuste.TipoImposto = 8;
                                ajuste.Complemento = itensCst.Complemento;
                                AjustesApuracaoInserir.Add(ajuste);
                                _ApuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
                            }
                        }

                    }
                }
            }

            // All records from both branches are persisted together in one batch after every item,
            // line and configuration has been processed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(AjustesApuracaoInserir.ToArray());
        }
    }
}
