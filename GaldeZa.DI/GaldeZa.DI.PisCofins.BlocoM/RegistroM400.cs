/*
 * Writes M400 lines, one per (PIS CST, account code) group of movements, and after each line calls
 * every child registro with that group. Store indicators pick the source and the total. With
 * non-cumulative incidence or a detailed-competence regime, and with C100 generation set to
 * C180_C190_C490, the total is the summed ValorContabil and a description is looked up. Cumulative
 * incidence with a consolidated cash regime sums SumAppliedLine over cash receipts. Every other
 * combination sums ValorMercadoria minus ValorDescontoLinha over non-cancelled contribution
 * movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM400 : Registro
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Kept apart from Registros so that Append can pass each group to every child right after
        /// the parent line.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosMovimentos;
        /// <summary>
        /// Built from the same store as this record and used only to fill DESC_COMPL.
        /// </summary>
        private readonly NaturezaReceitaRepositorio _naturezaReceitaRepositorio;

        private readonly Alpha _codigoCst = new("CST_PIS", 2, false, true);
        private readonly Numerico _totalReceitaBruta = new("VL_TOT_REC", 19, true, false, 2);
        private readonly Alpha _codigoContaAnalitica = new("COD_CTA", 60, false);
        private readonly Alpha _descricaoComplNaturezaReceita = new("DESC_COMPL", 255);

        public RegistroM400(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M400")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorio(storeContrib);

            // The children are also registered in the base Registros collection before the fields
            // are added.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoCst);
            AddField(_totalReceitaBruta);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoComplNaturezaReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // If this holds but the C100 indicator has any other value, control falls through.
            // Neither cumulative check below matches then, so the final else branch runs.
            if(_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo || _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada)
            {
                if(_storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
                {
                    // The movements pass three filters: not cancelled, contribution-social only,
                    // and CST in CstRegistroM400eM800. Grouping on the (CST, account) tuple gives
                    // one line per distinct pair. For example, movements (01, A, 100), (01, A, 50)
                    // and (02, A, 30) give two lines, 01/A with 150 and 02/A with 30.
                    var groups = _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => (CstPis: c.CstPis, AccountCode: c.AccountCode));

                    foreach (var movimentos in groups)
                    {
                        _codigoCst.Value = movimentos.Key.CstPis;
                        _codigoContaAnalitica.Value = movimentos.Key.AccountCode;
                        _totalReceitaBruta.Value = movimentos.Sum(c => c.ValorContabil);
                        // The description is looked up from the group's CST and account code.
                        _descricaoComplNaturezaReceita.Value = _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstEConta(movimentos.Key.CstPis, movimentos.Key.AccountCode);

                        AppendLine(stringBuilder);

                        // Each child is called after the parent line, so its output follows that
                        // line. The group arrives as the single element of the params array.
                        foreach(var registro in _registrosMovimentos)
                        {
                            registro.Append(stringBuilder, movimentos);
                        }
                    }

                    // Without this return, the else branch below would also run when incidence is
                    // NaoCumulativo and would write a second set of lines.
                    return;
                }
            }
            
            if(_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                // In the cash-basis path, the source is MovimentoReceitaCaixa, turned into a list
                // before the CST filter. It is grouped on AcctCode and carries no cancelled or
                // contribution-social filter.
                var groupCaixa = _storeContrib.MovimentoReceitaCaixa.ToList().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(m => (CstPis: m.CstPis, AccountCode: m.AcctCode)).ToList();

                foreach(var movimentos in groupCaixa)
                {
                    _codigoCst.Value = movimentos.Key.CstPis;
                    // The group's total is the sum of SumAppliedLine.
                    _totalReceitaBruta.Value = movimentos.Sum(c => c.SumAppliedLine);
                    _codigoContaAnalitica.Value = movimentos.Key.AccountCode;

                    AppendLine(stringBuilder);

                    foreach (var registro in _registrosMovimentos)
                    {
                        registro.Append(stringBuilder, movimentos);
                    }
                } 
            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                var groups = _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => (CstPis: c.CstPis, AccountCode: c.AccountCode));
                
                foreach (var movimentos in groups)
                {
                    _codigoCst.Value = movimentos.Key.CstPis;
                    _codigoContaAnalitica.Value = movimentos.Key.AccountCode;
                    // The net amount is merchandise value minus line discounts. For example,
                    // values 100 and 200 with discounts 10 and 0 give 290.
                    _totalReceitaBruta.Value = movimentos.Sum(c => c.ValorMercadoria) - movimentos.Sum(c => c.ValorDescontoLinha);

                    AppendLine(stringBuilder);

                    foreach (var registro in _registrosMovimentos)
                    {
                        registro.Append(stringBuilder, movimentos);
                    }
                }
            }
            else
            {
                // This branch covers every combination the two checks above leave out, including
                // the fall-through from the first condition.
                var groups = _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => (CstPis: c.CstPis, AccountCode: c.AccountCode));

                foreach (var movimentos in groups)
                {
                    _codigoCst.Value = movimentos.Key.CstPis;
                    _codigoContaAnalitica.Value = movimentos.Key.AccountCode;
                    _totalReceitaBruta.Value = movimentos.Sum(c => c.ValorMercadoria) - movimentos.Sum(c => c.ValorDescontoLinha);
                    
                    AppendLine(stringBuilder);

                    foreach (var registro in _registrosMovimentos)
                    {
                        registro.Append(stringBuilder, movimentos);
                    }
                }
            }

        }
    }
}
