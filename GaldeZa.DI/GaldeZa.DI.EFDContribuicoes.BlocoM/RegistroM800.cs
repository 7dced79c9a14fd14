/*
 * Writes the COFINS summary lines, one line for each pair of COFINS CST and account code, and lets
 * the child records write their lines below each one. Append reads the store's indicators and
 * picks a route: a fiscal-movement route that totals either the accounting value or the goods
 * value, or a cash route that totals applied receipts. The four field objects act as shared state
 * that each group overwrites in turn. For each group, the fields are filled, the line is written,
 * and then the record is passed to the PisCofins service. Each child then receives the group and
 * the service's result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Obberel.DI.B1;
using GaldeZa.DI;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sped;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    /// <summary>
    /// Código de Situação Tributária referente à COFINS.
    /// </summary>
    public class RegistroM800 : Registro
    {
        #region Campos Privados

        /// <summary>
        /// The store supplies the regime indicators, every movement source and the PisCofins
        /// service; the constructor builds the nature-of-revenue repository from this same store.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly NaturezaReceitaRepositorioNovo _naturezaReceitaRepositorio;

        /// <summary>
        /// The four field objects are reused for every output line, so each one holds the value of
        /// the group written most recently.
        /// </summary>
        private readonly Alpha _codigoCst = new Alpha("CST_COFINS", 2, false, true);
      
        private readonly Numerico _totalReceitaBruta = new Numerico("VL_TOT_REC", 19, true, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false);
        private readonly Alpha _descricaoComplNaturezaReceita = new Alpha("DESC_COMPL", 255, false, false);

        #endregion

        #region Construtores

        public RegistroM800(IContribStore storeContrib) : base("M800")
        {
            _storeContrib = storeContrib;
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorioNovo(storeContrib);

            AddFields();
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// These four calls register the fields in the order CST, total, account, description.
        /// </summary>
        private void AddFields()
        {
            AddField(_codigoCst);
            AddField(_totalReceitaBruta);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoComplNaturezaReceita);
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// The branches are tested in order and the first match wins. Any regime paired with
        /// C180_C190_C490 ends in the first branch when the incidence is NaoCumulativo or the
        /// regime is CompetenciaDetalhada. Cumulativo with CaixaConsolidada takes the cash route.
        /// Cumulativo with CompetenciaConsolidada totals accounting values. Every other combination
        /// totals goods values.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if ((_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo 
                || _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada) 
                && _storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true);
            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo 
                     && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                GerarRegistrosPorMovimentosCaixa(stringBuilder);
            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo 
                     && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true);
            }
            else
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, false);
            }
        }

        /// <summary>
        /// When ehValorContabil is true, each line's total is the sum of ValorContabil; when it is
        /// false, the total is the sum of ValorMercadoria.
        /// </summary>
        private void GerarRegistrosPorMovimentosFiscais(IStringBuilder stringBuilder, bool ehValorContabil)
        {
            // Movements are first merged on nine keys, which sums the accounting, goods and
            // line-discount values. Any property not copied here stays at its default on the
            // merged items.
            var movimentosNormaisEConsolidacao = _storeContrib.MovContibDoBlocoM400andM800()
                .Where(x => ConstsPisCofins.CstRegistroM400eM800.Contains(x.CstCOFINS))
                .GroupBy(x => new
                {
                    x.CstPis,
                    x.CstCOFINS,
                    x.AccountCode,
                    x.Entidade,
                    x.Item,
                    x.CodIBGE,
                    x.CFOP,
                    x.ObjType,
                    x.CodigoNaturezaDaReceita
                })
                .Select(x => new MovimentoContrib()
                {
                    AccountCode = x.Key.AccountCode,
                    CstPis = x.Key.CstPis,
                    CstCOFINS = x.Key.CstCOFINS,
                    Entidade = x.Key.Entidade,
                    Item = x.Key.Item,
                    CodIBGE = x.Key.CodIBGE,
                    CFOP = x.Key.CFOP,
                    ObjType = x.Key.ObjType,
                    CodigoNaturezaDaReceita = x.Key.CodigoNaturezaDaReceita,
                    ValorContabil = x.Sum(d => d.ValorContabil),
                    ValorMercadoria = x.Sum(d => d.ValorMercadoria),
                    ValorDescontoLinha = x.Sum(d => d.ValorDescontoLinha)
                }).ToList();

            // F100 service records use ValorItem for both the goods value and the accounting
            // value, so their total is the same whichever value Append chose.
            List<MovimentoContrib> movimentosDeServicosQueEntraNoBlocoM =
                    _storeContrib.F100Records.Where(c => ConstsPisCofins.CstRegistroM400eM800.Contains(c.CstCofins))
                    .Select(c => new MovimentoContrib()
                    {
                        Entidade = c.EntidadeId,
                        Item = c.ItemCode,
                        CFOP = c.Cfop,
                        CstPis = c.CstPis,
                        CstCOFINS = c.CstCofins,
                        AliqPIS = c.AliquotaPis,
                        AliqCOFINS = c.AliquotaCofins,
                        ValorMercadoria = c.ValorItem,
                        ValorContabil = c.ValorItem,
                        IndOper = 1.ToString(),
                        ObjType = c.ObjType,
                        DocLanc = c.DocDate,
                        Situacao = "00",
                        AccountCode = c.ContaContabil,
                        Cnpj =  c.Cnpj
                    }).ToList();
          
            // After this step, movements and F100 records are grouped together, and both kinds
            // count toward the same CST and account totals.
            movimentosNormaisEConsolidacao.AddRange(movimentosDeServicosQueEntraNoBlocoM);

            /*Só entra se for competência consolidada */
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                // F550 movements are added only for cumulative incidence under
                // CompetenciaConsolidada. Append reaches this method with ehValorContabil true in
                // that case, so their ValorContabil is what gets summed.
                IEnumerable<MovimentoContrib> movimentosF550 = _storeContrib.MovimentosF550PorLCM
                    .Where(c => ConstsPisCofins.CstRegistroM400eM800.Contains(c.CstCOFINS));
                movimentosNormaisEConsolidacao.AddRange(movimentosF550);
            }

            // Each group becomes one output line. For example, two items with CST 01 and account
            // A, worth 100 and 50, give one line with a total of 150.
            movimentosNormaisEConsolidacao.ToList()
                       .GroupBy(c => new { c.CstCOFINS, c.AccountCode })
                       .ToList()
                       .ForEach(movimentosDoCofinsOuRegistroM500 =>
                       {
                           _codigoCst.Value = movimentosDoCofinsOuRegistroM500.Key.CstCOFINS;
                           _codigoContaAnalitica.Value = movimentosDoCofinsOuRegistroM500.Key.AccountCode;
                           _totalReceitaBruta.Value = ehValorContabil
                               ? movimentosDoCofinsOuRegistroM500.Sum(c => c.ValorContabil)
                               : movimentosDoCofinsOuRegistroM500.Sum(c => c.ValorMercadoria);
                           // The description is first looked up by CST and account together. Only
                           // when that lookup returns null is it looked up by CST alone.
                           _descricaoComplNaturezaReceita.Value =
                               _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstEConta(
                                   movimentosDoCofinsOuRegistroM500.Key.CstCOFINS,
                                   movimentosDoCofinsOuRegistroM500.Key.AccountCode)
                               ?? _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstSimples(
                                   movimentosDoCofinsOuRegistroM500.Key.CstCOFINS);

                           // AppendLine is called only after all four fields hold this group's
                           // values, so the written line matches the group.
                           AppendLine(stringBuilder);
                           // The service receives this record while its fields still hold the
                           // current group's values. Its result is then passed on to the children.
                           var pisCofinsM800 = _storeContrib.PisCofinsServico.AdicionarRegistroM800(this, _storeContrib.PisCofinsSetting);

                           // Each child gets the grouped movements at index 0 and the service
                           // result at index 1.
                           object[] parameters = new object[] { movimentosDoCofinsOuRegistroM500, pisCofinsM800 };

                           // The children are written right after this line and before the next
                           // group's line, which keeps them nested under it.
                           foreach (var registro in Registros)
                           {
                               registro.Append(stringBuilder, parameters);
                           }
                       });
        }
        
        /// <summary>
        /// The cash route filters receipts by CST, groups them by CST and account code, and sums
        /// SumAppliedLine for each group.
        /// </summary>
        private void GerarRegistrosPorMovimentosCaixa(IStringBuilder stringBuilder)
        {
            _storeContrib.MovimentoReceitaCaixa
                .Where(m => ConstsPisCofins.CstRegistroM400eM800.Contains(m.CstCofins))
                .ToList()
                .GroupBy(m => new { m.CstCofins, m.AcctCode  })
                .ToList()
                .ForEach(movimentosDoCofinsOuRegistroM500 =>
                {
                    // Only three fields are assigned in this route, so the description field keeps
                    // the last value assigned to it.
                    _codigoCst.Value = movimentosDoCofinsOuRegistroM500.Key.CstCofins;
                    _totalReceitaBruta.Value =
                        movimentosDoCofinsOuRegistroM500.Sum(d => d.SumAppliedLine);
                    _codigoContaAnalitica.Value = movimentosDoCofinsOuRegistroM500.Key.AcctCode;

                    AppendLine(stringBuilder);
                    var pisCofinsM800 =
                        _storeContrib.PisCofinsServico.AdicionarRegistroM800(this, _storeContrib.PisCofinsSetting);

                    object[] parameters = new object[] { movimentosDoCofinsOuRegistroM500, pisCofinsM800 };

                    // As in the fiscal route, the children receive the group and the service
                    // result right after this line is written.
                    foreach (var registro in Registros)
                    {
                        registro.Append(stringBuilder, parameters);
                    }
                });
        }

        #endregion

        #region Propriedades Públicas

        /// <summary>
        /// These properties convert the current field values, so they reflect whichever group was
        /// filled most recently.
        /// </summary>
        public string CodigoCst => Convert.ToString(_codigoCst.Value);
        public decimal TotalReceitaBruta => Convert.ToDecimal(_totalReceitaBruta.Value);
        public string CodigoContaAnalitica => Convert.ToString(_codigoContaAnalitica.Value);
        public string DescricaoComplNaturezaReceita => Convert.ToString(_descricaoComplNaturezaReceita.Value);

        #endregion
    }
}
