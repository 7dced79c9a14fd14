/*
 * Writes the 1900 record of block 1, one line for each distinct combination of Entidade, Model,
 * Situacao, CstPis, CstCofins, Cfop and AccountCode among the store's MovimentoRegistro1900
 * movements. For each group, it looks up the establishment by code to get the CNPJ, sums
 * ValorContabil into VL_TOT_REC and counts distinct serials for QUANT_DOC. The twelve fields are
 * shared, set for each group and written out by AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Maps;
using GaldeZa.DI.Models;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Tabelas.Anexos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1900 : Registro
    {
        private readonly IContribStore _storeContrib;

        #region Campos

        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Numerico _subSerie = new Numerico("SUB", 3);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2);
        private readonly Numerico _valorTotalReceitas = new Numerico("VL_TOT_REC", 19, scale: 2);
        private readonly Numerico _qtdeDocumentos = new Numerico("QUANT_DOC", 1);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4);
        private readonly Alpha _informacaoComplementar = new Alpha("COD_INF", 255, false, false);
        private readonly Alpha _codContaAnalitica = new Alpha("COD_CTA", 60, false, false);

        #endregion

        public Registro1900(IContribStore storeContrib)
            :base("1900")
        {
            _storeContrib =  storeContrib;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codigoSituacao);
            AddField(_valorTotalReceitas);
            AddField(_qtdeDocumentos);
            AddField(_cstPis);
            AddField(_cstCofins);
            AddField(_cfop);
            AddField(_informacaoComplementar);
            AddField(_codContaAnalitica);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Grouping on an anonymous type compares keys by value, so movements with equal values
            // in all seven properties fall into one group; ToList builds every group before the
            // loop starts.
            foreach (var movimento in _storeContrib.MovimentoRegistro1900().GroupBy(c => new { c.Entidade, c.Model, c.Situacao, c.CstPis, c.CstCofins, c.Cfop, c.AccountCode }).ToList())
            {
                // When no establishment has a Codigo equal to the group's Entidade, a new
                // Estabelecimento is used, so the CNPJ comes from its default state instead of the
                // lookup throwing.
                var estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Key.Entidade) ?? new Estabelecimento();

                _cnpj.Value = estabelecimento.Cnpj;
                _codigoModelo.Value = movimento.Key.Model;
                // Example: three movements in a group with ValorContabil 100, 50 and 25 give
                // VL_TOT_REC 175.
                _valorTotalReceitas.Value = movimento.Sum(c => c.ValorContabil);
                _codigoSituacao.Value = movimento.Key.Situacao;
                _cfop.Value = movimento.Key.Cfop;
                _qtdeDocumentos.Value = ObterQuantidade(movimento, movimento.Key.Cfop, movimento.Key.Model);
                _cstPis.Value = movimento.Key.CstPis;
                _cstCofins.Value = movimento.Key.CstCofins;
                _codContaAnalitica.Value = movimento.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Each group is already keyed on Cfop and Model, so the filter keeps every movement in it,
        /// and the result is the number of distinct Serial values. Example: serials 10, 10 and 11
        /// count as 2 documents.
        /// </summary>
        private int ObterQuantidade(IEnumerable<Movimento> movimento, string cfop, string model)
        {
            return movimento.Where(c=> c.Cfop == cfop && c.Model == model).GroupBy(c => c.Serial).Count();
        }
    }
}
