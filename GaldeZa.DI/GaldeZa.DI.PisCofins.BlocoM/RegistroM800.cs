/*
 * Writes M800 rows, one per distinct pair of CST and account code. The store's incidence,
 * cumulative-regime and C100-generation indicators decide which movement source is read and how
 * each total is computed. After each M800 row, every child record receives the same group so it
 * can append its own lines beneath that row. The four branches differ only in source, key
 * properties and total formula. Each branch filters its movements to the CSTs listed in
 * CstRegistroM400eM800.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.TiposDomais;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM800 : Sped.Registro
    {
        #region Publics Properties

        public IList<RelcaoCstCodNatureza> RelcaoCstCodNaturezas { get; set; }
        #endregion

        #region Private Fields    
        private readonly IRelacaoCstCodNaturezaRepositorio _codNaturezaRepositorio;
        private readonly IContribStore _storeContrib;    
        /// <summary>
        /// These are the child records invoked after every M800 row, in list order.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosMovimentos;
        private readonly NaturezaReceitaRepositorio _naturezaReceitaRepositorio;
        private readonly Alpha _codigoCst = new Alpha("CST_COFINS", 2, false, true);
        private readonly Numerico _totalReceitaBruta = new Numerico("VL_TOT_REC", 19);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);
        private readonly Alpha _descricaoComplNaturezaReceita = new Alpha("DESC_COMPL", 255);
        #endregion

        #region Constructors

        /// <summary>
        /// The children are stored for Append and are also added to the base Registros collection.
        /// </summary>
        public RegistroM800(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M800")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            registrosFilhos.ForEach(c => Registros.Add(c));

            // The repository is built from the same store and supplies DESC_COMPL in the first
            // branch.
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorio(storeContrib);
            AddFields();

        }

        void AddFields()
        {
            AddField(_codigoCst);
            AddField(_totalReceitaBruta);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoComplNaturezaReceita);
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Metodo comum para imprimir com Mais de um campo de chave!
        /// </summary>
        /// <param name="stringBuilder"></param>
        /// <param name="chaveRegistroSuperior"></param>
        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This branch needs C180_C190_C490 generation together with either NaoCumulativo
            // incidence or CompetenciaDetalhada regime. NaoCumulativo with any other C100
            // indicator falls through to the final else, because the two middle branches require
            // Cumulativo.
            if ((_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada) &&
                _storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
            {
                // Movements are restricted to non-cancelled, social-contribution items with a
                // listed CST, then grouped by CstCofins and AccountCode. Two movements sharing
                // both values form one row.
                foreach (var grupoNaturezaReceita in _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => new { c.CstCofins, c.AccountCode }))
                {
                    var entidade = DBGaldeZa.GetByKey<Entidade>(_storeContrib.EntidadeId);
                    _codigoCst.Value = grupoNaturezaReceita.Key.CstCofins;
                    // In this branch the total is the sum of ValorContabil over the group.
                    _totalReceitaBruta.Value = grupoNaturezaReceita.Sum(c => c.ValorContabil);
                    _codigoContaAnalitica.Value = grupoNaturezaReceita.Key.AccountCode;
                    // The description is looked up by the group's CST and account code.
                    _descricaoComplNaturezaReceita.Value = _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstEConta(grupoNaturezaReceita.Key.CstCofins, grupoNaturezaReceita.Key.AccountCode);
                    // The parent row is written before the children run, so their lines follow it
                    // in the output.
                    AppendLine(stringBuilder);

                    foreach (var registrosMovimento in _registrosMovimentos)
                    {
                        // Each child receives the whole group of movements for the current CST and
                        // account.
                        registrosMovimento.Append(stringBuilder, grupoNaturezaReceita);
                    }
                }
            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                // Cash-basis consolidated regime reads MovimentoReceitaCaixa instead, grouping by
                // CstPis and AcctCode.
                foreach (var grupoNaturezaReceita in _storeContrib.MovimentoReceitaCaixa.SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => new { c.CstPis, c.AcctCode }).ToList())
                {
                    _codigoCst.Value = grupoNaturezaReceita.Key.CstPis;
                    // The total sums SumAppliedLine across the group's cash receipts.
                    _totalReceitaBruta.Value = grupoNaturezaReceita.Sum(c => c.SumAppliedLine);
                    _codigoContaAnalitica.Value = grupoNaturezaReceita.Key.AcctCode;
                    AppendLine(stringBuilder);

                    foreach (var registrosMovimento in _registrosMovimentos)
                    {
                        registrosMovimento.Append(stringBuilder, grupoNaturezaReceita);
                    }

                }

            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                // Competence-consolidated regime applies the same filters and grouping as the
                // first branch.
                var lista = _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => new { c.CstCofins, c.AccountCode }).ToList();
                foreach (var grupoNaturezaReceita in lista)
                {
                    _codigoCst.Value = grupoNaturezaReceita.Key.CstCofins;
                    // The net total is goods value minus line discounts. For items of 1000 and 500
                    // with discounts of 50 and 0, it gives 1500 - 50 = 1450.
                    _totalReceitaBruta.Value = grupoNaturezaReceita.Sum(c => c.ValorMercadoria) - grupoNaturezaReceita.Sum(c => c.ValorDescontoLinha);
                    _codigoContaAnalitica.Value = grupoNaturezaReceita.Key.AccountCode;
                    AppendLine(stringBuilder);

                    foreach (var registrosMovimento in _registrosMovimentos)
                    {
                        registrosMovimento.Append(stringBuilder, grupoNaturezaReceita);
                    }

                }
            }

            else
            {
                // Any indicator combination not matched above lands here with the same filters and
                // grouping.
                var lista = _storeContrib.Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().SomenteComCst(ConstsPisCofins.CstRegistroM400eM800).GroupBy(c => new { c.CstCofins, c.AccountCode }).ToList();
                foreach (var grupoNaturezaReceita in lista)
                {
                    _codigoCst.Value = grupoNaturezaReceita.Key.CstCofins;
                    // Only ValorMercadoria is summed here, with discounts not subtracted.
                    _totalReceitaBruta.Value = grupoNaturezaReceita.Sum(c => c.ValorMercadoria);
                    _codigoContaAnalitica.Value = grupoNaturezaReceita.Key.AccountCode;
                    AppendLine(stringBuilder);

                    foreach (var registrosMovimento in _registrosMovimentos)
                    {
                        registrosMovimento.Append(stringBuilder, grupoNaturezaReceita);
                    }

                }
            }
        }

        #endregion
    }
}
