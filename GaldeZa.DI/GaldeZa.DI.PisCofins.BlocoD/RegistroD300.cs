/*
 * Writes D300 lines that summarise movements of one establishment. The establishment overload of
 * Append stores the Estabelecimento and calls the override. The override filters the store's
 * movements by model, establishment, contribution and situation, groups them by ten key values,
 * and emits one line per group. Each line carries the key values, the lowest and highest Serial,
 * and the sums of value, discount, bases and taxes. After each line, every child record gets that
 * group's movements as a list, so child lines follow their parent line. The field objects and
 * _estabelecimento are instance state that every call and every group overwrites.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD300 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Model codes a movement must have to be selected; passed to SomenteModelos in
        /// ObterMovimentosRegistroD300.
        /// </summary>
        private static readonly string[] modelosRegistroD300 = new[] { "13", "14", "15", "16", "18" };
        /// <summary>
        /// Situation codes accepted by the SomenteSituacoes filter.
        /// </summary>
        private static readonly string[] situacoesRegistroD300 = new[] { "00", "01", "06", "07", "08" };
        /// <summary>
        /// Written by Append(IStringBuilder, Estabelecimento) and read by the establishment filter,
        /// so the filter sees whatever establishment the last such call set.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// The field objects are reused for every group: Append overwrites each Value before
        /// calling AppendLine, so a line holds only its own group's data.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 6, true);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_INI", 6, true);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true);
        private readonly NumericoData _dataReferencia = new NumericoData("DT_REF");
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Numerico _cstPis = new Numerico("CST_PIS", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _cstCofins = new Numerico("CST_COFINS", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60, false, false);
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;

        public RegistroD300(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos)
            : base("D300")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // Children go both into the base Registros collection and into _registrosMovimentos,
            // which Append walks to hand each group's movements to them.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_cfop);
            AddField(_dataReferencia);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_cstPis);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_contaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {


            // Movements sharing all ten key values fall into one group, because the anonymous type
            // compares by value. Example: three movements with the same key, Serial 5, 9 and 7,
            // and ValorContabil 100, 50 and 30 give NUM_DOC_INI 5, a final number of 9 and VL_DOC
            // 180.
            var items = ObterMovimentosRegistroD300()
                  .GroupBy(c => new
                  {
                      c.Model,
                      c.SeriesStr,
                      c.SubStr,
                      c.Cfop,
                      DocDate = c.DocLanc,
                      c.CstPis,
                      c.CstCofins,
                      c.AliqPis,
                      c.AliqCofins,
                      c.AccountCode,
                  });


            foreach (var movimentoGroup in items)
            {
                _codigoModelo.Value = movimentoGroup.Key.Model;
                _serie.Value = movimentoGroup.Key.SeriesStr;
                _subSerie.Value = movimentoGroup.Key.SubStr;
                _cfop.Value = movimentoGroup.Key.Cfop;
                _dataReferencia.Value = movimentoGroup.Key.DocDate;
                _cstPis.Value = movimentoGroup.Key.CstPis;
                _aliquotaPis.Value = movimentoGroup.Key.AliqPis;
                _cstCofins.Value = movimentoGroup.Key.CstCofins;
                _aliquotaCofins.Value = movimentoGroup.Key.AliqCofins;
                _contaAnalitica.Value = movimentoGroup.Key.AccountCode;

                // GroupBy yields only non-empty groups, so Min and Max always have an element to
                // read.
                _numeroDocumentoInicial.Value = movimentoGroup.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = movimentoGroup.Max(c => c.Serial);
                _valorDocumento.Value = movimentoGroup.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movimentoGroup.Sum(c => c.DescontoTotalLinha);

                _basePis.Value = movimentoGroup.Sum(c => c.BasePisSomada);
                _valorPis.Value = movimentoGroup.Sum(c => c.ValorPis);
                _baseCofins.Value = movimentoGroup.Sum(c => c.BaseCofins);
                _valorCofins.Value = movimentoGroup.Sum(c => c.ValorCofins);

                // The parent line is written before the children so their lines follow it.
                AppendLine(stringBuilder);
                // Materialises the group once so every child receives the same list.
                var movs = movimentoGroup.ToList();
                foreach (var registroMovimentoFilho in _registrosMovimentos)
                {
                    registroMovimentoFilho.Append(stringBuilder, movs);
                }

            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroD300()
        {
            // Chains four filters over the store's movements; Append groups what remains.
            return _storeContrib.Movimentos
                .SomenteModelos(modelosRegistroD300)
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteContribuicaoSocial()
                .SomenteSituacoes(situacoesRegistroD300);

        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            this._estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
