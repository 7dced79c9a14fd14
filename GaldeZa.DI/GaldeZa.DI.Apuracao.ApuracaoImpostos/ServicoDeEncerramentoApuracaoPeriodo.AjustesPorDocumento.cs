/*
 * Turns one document-linked adjustment setting into one adjustment movement record per group of
 * tax movements. Each record takes its document identity from the group key, and the adjustment's
 * tax category picks how base, rate and value are summed or derived. Some branches depend on the
 * establishment's state. Only records with a nonzero value or other-value are kept; each kept
 * record is added to the store's movement list as it is built, and all of them are saved in one
 * batch at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.DI.ApuracaoAjustes;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Takes the tax type to stamp on every generated record, separate from the category in
        /// movVinculado that selects the calculation branch.
        /// </summary>
        private void GerarAjustesVinculadoPorDocumento( IApuracaoStore _ApuracaoStore, MovimentoAjusteVinculado movVinculado,int tipoImposto)
        {
            var UF_Apuracao = _ApuracaoStore.Estabelecimento.UF;
            // Each group key carries the document fields (date, object type, entry, series,
            // number, access key, item), and the group's lines supply the amounts.
            var listaMovimento = this.ObterMovimentosAgrupadosPeloTipoDeImposto(_ApuracaoStore, movVinculado);

            var todosAjustes = _ApuracaoStore.AjusteDaApuracao.ToDictionary(x => x.ID, x => x);

            var codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movVinculado.CodAjusteId, UF_Apuracao);
            var listAjustesReg = new List<AjusteApuracaoMovimento>();

            // Empty when no row matches both the establishment's state and the adjustment ID. On
            // every kept record this code replaces the one set from codigoSefaz.
            var codigoAjusteBusca = _ApuracaoStore.AjusteApuracaoUfs.FirstOrDefault(x => x.UF == _ApuracaoStore.Estabelecimento.UF && x.AjusteApuracaoID == movVinculado.CodAjusteId)?.Sefaz ?? string.Empty;

            foreach (var movimento in listaMovimento)
            {
                var movImp = ObterNovoMovimentoAjusteVinculado(_ApuracaoStore);

                // The key fields give the record its document identity, so the grouping decides
                // how many records are produced.
                movImp.DataDocumento = movimento.Key.DocLanc;
                movImp.ObjType = movimento.Key.ObjType;
                movImp.DocEntry = movimento.Key.DocEntry;
                movImp.Serie = movimento.Key.SeriesStr;
                movImp.SubSerie = movimento.Key.SubStr;
                movImp.NumeroDocumento = movimento.Key.Serial.ToString();

                // The collection document fields are copied only if generation is enabled and the
                // greatest number in the group is non-empty; otherwise they keep the values from
                // the new record.
                if (movVinculado.GerarDocumentoArrecadacao && !movimento.Max(c => c.NumDocArrecadacaoEstadual).StringEhNulaOuVazia())
                {
                    movImp.NumDocArrecadacaoEstadual =  movimento.Max(v => v.NumDocArrecadacaoEstadual);
                    movImp.TipoDocArrecadacao = movimento.Max(v => v.TipoDocArrecadacao);
                }

                movImp.ChaveAcesso = movimento.Key.ChaveNfe;
                movImp.AjusteApuracao = movVinculado.CodAjusteId;
                movImp.NumeroDeclaracao = movVinculado.NumeroDeclaracao;

                var codigoAjuste = movVinculado.CodAjusteId.ToString();
                var codGia = ObterCodigoGia(_ApuracaoStore, codigoAjuste, UF_Apuracao);

                movImp.GIA = codGia;
                movImp.Item = movimento.Key.Item;
                // Reset here because only some categories fill ValorOutros, and the keep/skip test
                // further down reads it.
                movImp.ValorOutros = 0;
                movImp.CodigoAjusteSefaz = codigoSefaz;
                movImp.TipoImposto = tipoImposto;

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquota))
                {
                    // For GO with this flag set, base and rate are zeroed but the differential
                    // value is still summed.
                    var naoAlimentarBCCfop5551 = (_ApuracaoStore.Estabelecimento.NaoAlimentarBaseAliqValorC197DifCompra && _ApuracaoStore.Estabelecimento.UF == "GO");

                    movImp.BaseImposto = naoAlimentarBCCfop5551? 0 : movimento.Sum(c => c.BaseIcmsDif);
                    movImp.AliqImposto = naoAlimentarBCCfop5551 ? 0 : movimento.Max(c => c.AliqIcmsDif);
                    movImp.Valor = movimento.Sum(c => c.ValorICMSDif);

                    // For RO the rate is taken from the highlighted ICMS instead of the
                    // differential rate.
                    if (_ApuracaoStore.Estabelecimento.UF == "RO")
                    {
                        movImp.AliqImposto = movimento.Max(c => c.AliqIcmsDestacado);
                        movImp.ValorOutros = movimento.Max(c => c.AliqIcmsDestacado) + movimento.Max(c => c.AliqIcmsDif);
                    }
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquotaDevolucao))
                {
                    movImp.BaseImposto = movimento.Sum(c => c.BaseIcmsDif);
                    movImp.AliqImposto = movimento.Max(c => c.AliqIcmsDif);
                    movImp.Valor = movimento.Sum(c => c.ValorICMSDif);
                }

                decimal baseCredito = 0;
                decimal aliqCredito = 0;
                decimal valorCredito = 0;
                int codigoSemRegraEnquadramento = 0;
                int CST020 = 2;

                // Group codes 0 and 2 use plain sums. Any other code grosses the highlighted base
                // up by its rate: base 1000 at 12% gives 1000 / 0.88 = 1136.36, and value 1136.36
                // × 0.12 rounds to 136.36. This runs for every category, but only the credit and
                // debit branches read the results.
                if ((movimento.Key.SimplesNacional != codigoSemRegraEnquadramento) && (movimento.Key.SimplesNacional != CST020) )
                {
                    aliqCredito = movimento.Max(c => c.AliqIcmsDestacado);
                    baseCredito = aliqCredito > 0 ? Math.Round(movimento.Sum(c => c.BaseIcmsDestacado) / (1 - (aliqCredito / 100)), 2) : 0;
                    valorCredito = Math.Round(baseCredito * (aliqCredito / 100), 2);
                }
                else
                {
                    baseCredito = movimento.Sum(c => c.BaseIcmsDestacado);
                    aliqCredito = movimento.Max(c => c.AliqIcmsDestacado);
                    valorCredito = movimento.Sum(c => c.ValorIcmsDestacado);
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquotaCredito))
                {
                    movImp.BaseImposto = baseCredito;
                    movImp.AliqImposto = aliqCredito;
                    movImp.Valor = valorCredito;

                    // For SP under the gross-up path, the base becomes the merchandise value,
                    // while the value stays the grossed-up credit.
                    if ((movimento.Key.SimplesNacional != codigoSemRegraEnquadramento) && (movimento.Key.SimplesNacional != CST020) && _ApuracaoStore.Estabelecimento.UF == "SP")
                    {
                        movImp.BaseImposto = movimento.Sum(v => v.ValorMercadoria);
                    }
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquotaDebito))
                {
                    decimal Base = 0;
                    decimal aliq = 0;
                    decimal Valor = 0;

                    // The debit rate is the highlighted rate plus the differential rate, and the
                    // base is grossed up by that combined rate. With 12% + 6% = 18%, base 1000
                    // becomes 1000 / 0.82 = 1219.51. The value is the grossed-up credit from above
                    // plus the summed differential.
                    if ((movimento.Key.SimplesNacional != codigoSemRegraEnquadramento) && (movimento.Key.SimplesNacional != CST020))
                    {
                        aliq = movimento.Max(c => c.AliqIcmsDestacado) + movimento.Max(c => c.AliqIcmsDif);
                        Base = aliq > 0 ? Math.Round(movimento.Sum(c => c.BaseIcmsDestacado) / (1 - (aliq / 100)), 2) : 0;
                        Valor = valorCredito + movimento.Sum(c => c.ValorICMSDif);

                        if (_ApuracaoStore.Estabelecimento.UF == "SP")
                        {
                            Base = movimento.Sum(v => v.ValorMercadoria);
                        }
                    }
                    else
                    {
                        // Under plain sums, SP can take the differential base when the
                        // establishment flag asks for it. In every other case the base is the
                        // highlighted base.
                        if (_ApuracaoStore.Estabelecimento.UF == "SP" && _ApuracaoStore.Estabelecimento.LevarBaseDIFALConformeCalculoParaAjusteDebitoSP)
                        {
                            Base = movimento.Sum(c => c.BaseIcmsDif);
                        }
                        else
                        {
                            Base = movimento.Sum(c => c.BaseIcmsDestacado);
                        }
                        

                        aliq = movimento.Max(c => c.AliqIcmsDestacado) + movimento.Max(c => c.AliqIcmsDif);
                        Valor = movimento.Sum(c => c.ValorIcmsDestacado) + movimento.Sum(c => c.ValorICMSDif);
                    }

                    movImp.BaseImposto = Base;
                    movImp.AliqImposto = aliq;
                    movImp.Valor = Valor;
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsStAnt))
                {
                    movImp.BaseImposto = movimento.Sum(c => c.BaseIcmsStAntecipado);
                    movImp.AliqImposto = movimento.Max(c => c.AliqIcmsStAntecipado);
                    movImp.Valor = movimento.Sum(c => c.ValorICMSStAntecipado);
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.FCPStAntecipado))
                {
                    movImp.BaseImposto = movimento.Sum(c => c.BaseFCPSTAnt);
                    movImp.AliqImposto = movimento.Max(c => c.AliqFCPSTAnt);
                    movImp.Valor = movimento.Sum(c => c.ValorFCPSTAnt);
                }

                // This category and the two after it record only an amount, zeroing base and rate
                // and clearing the item.
                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.ICMSStDestacado))
                {
                    movImp.BaseImposto = 0;
                    movImp.AliqImposto = 0;
                    movImp.Valor = movimento.Sum(c => c.ValorICMSSTDestacado);
                    movImp.Item = string.Empty;
                }

                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.ICMSOutras))
                {
                    movImp.BaseImposto = 0;
                    movImp.AliqImposto = 0;
                    // The amount goes into ValorOutros rather than Valor, so the keep/skip test
                    // below can still see it.
                    movImp.ValorOutros = movimento.Sum(c => c.ValorIcmsOutras);
                    movImp.Item = string.Empty;
                }
                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.ICMSIsentas))
                {
                    movImp.BaseImposto = 0;
                    movImp.AliqImposto = 0;
                    movImp.Valor = movimento.Sum(c => c.ValorIcsmIsentas);
                    movImp.Item = string.Empty;
                }

                // For credit and debit adjustments the summed differential value is appended after
                // a space, formatted by string.Format with the current culture. For example,
                // "DIFAL" with a sum of 150.25 gives "DIFAL 150.25" where the decimal separator is
                // a period.
                if (movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquotaCredito)|| movVinculado.CatImposto == ConvertExtentions.To<int>(TipoImpostoEnum.IcmsDifAliquotaDebito))
                {
                    var result = string.Format(movVinculado.Complemento + " {0}", movimento.Sum(c => c.ValorICMSDif));
                    movImp.Complemento = result;
                }
                else
                {
                    movImp.Complemento = movVinculado.Complemento;
                }


                // A record is dropped only when both Valor and ValorOutros are zero. A category
                // that matches no branch therefore depends on what the new record starts with.
                if (!(movImp.Valor == 0 && movImp.ValorOutros == 0))
                {
                    movImp.CodigoAjusteSefaz = codigoAjusteBusca;
                    movImp.CodigoObrigacao = movVinculado.CodigoObrigacao;
                    movImp.CodigoReceita = movVinculado.CodigoReceita;
                    movImp.DiasVencimento = movVinculado.DiasVencimento;
                    // The category is stored on the record only here, so dropped records never
                    // receive it.
                    movImp.CatImposto = ConvertExtentions.To<int>(movVinculado.CatImposto);

                    listAjustesReg.Add(movImp);
                    // The record is added to the store as well as the local list, so later steps
                    // that read the store see it before the batch save.
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(movImp);
                }
            }
            // Runs once after the loop; the array is empty when no record passed the test.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(listAjustesReg.ToArray());

        }
    }
}
