/*
 * Produces 1900 lines in three passes over the store: document movements, ConsolidacaoContabil
 * rows, and MovimentosF550PorLCM rows. Each pass groups its rows and fills the shared field
 * objects and EntidadeId from each group. It then writes a line and immediately hands this record
 * to PisCofinsServico.AdicionarRegistro1900. The next group overwrites the same fields, so that
 * call must stay between AppendLine and the next iteration. The public properties expose the
 * current field values for that call, as strings that are empty when null.
 */
using LinqToDB.Expressions;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1900 : Registro
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Code 99 fills both COD_MOD and COD_SIT in the two consolidation passes. In the document
        /// pass, a model of 99 is rewritten to 98.
        /// </summary>
        private const string _modelo99 = "99";
        private const string _situacaoOutas = "99";
        private const string _tipoServico = "98";
        /// <summary>
        /// Movements in this situation are dropped before grouping in the document pass.
        /// </summary>
        private const string SIT_INUTILIZADA = "09";

        public string CNPJ => _cnpj.Value?.ToString() ?? string.Empty;
        public string CodigoModelo => _codigoModelo.Value?.ToString() ?? string.Empty;
        public string Serie => _serie.Value?.ToString() ?? string.Empty;
        public string SubSerie => _subSerie.Value?.ToString() ?? string.Empty;
        public string CodigoSituacao => _codigoSituacao.Value?.ToString() ?? string.Empty;
        public decimal ValorTotalReceitas => _valorTotalReceitas.Value.To<decimal>();
        public int QtdeDocumentos => _qtdeDocumentos.Value.To<int>();
        public string CSTPIS => _cstPis.Value?.ToString() ?? string.Empty;
        public string CSTCOFINS => _cstCofins.Value?.ToString() ?? string.Empty;
        public string CFOP => _cfop.Value?.ToString() ?? string.Empty;
        public string InformacaoComplementar => _informacaoComplementar.Value?.ToString() ?? string.Empty;
        public string CodContaAnalitica => _codContaAnalitica.Value?.ToString() ?? string.Empty;
        /// <summary>
        /// Set before each line to the matched establishment's Codigo, so it travels with the field
        /// values when this record is handed to the service.
        /// </summary>
        public int EntidadeId { get; set; }

        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Numerico _subSerie = new Numerico("SUB", 3, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Numerico _valorTotalReceitas = new Numerico("VL_TOT_REC", 19, true, false, 2);
        private readonly Numerico _qtdeDocumentos = new Numerico("QUANT_DOC", 1, true);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Alpha _cfop = new Alpha("CFOP", 4);
        private readonly Alpha _informacaoComplementar = new Alpha("COD_INF", 255);
        private readonly Alpha _codContaAnalitica = new Alpha("COD_CTA", 60);

        public Registro1900(IContribStore storeContrib) : base("1900")
        {
            _storeContrib = storeContrib;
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
            // Grouping on an anonymous type compares all seven keys by value, so each distinct
            // combination yields exactly one line. ToList is needed to reach List.ForEach.
            _storeContrib.MovimentoRegistro1900()
                .Where(c => c.Situacao != SIT_INUTILIZADA)
                .GroupBy(c => new
                {
                    c.Entidade,
                    c.Model,
                    c.Situacao,
                    c.CstPis,
                    c.CstCOFINS,
                    c.CFOP,
                    c.AccountCode
                })
                .ToList()
                .ForEach(movimento =>
                {
                    // FirstOrDefault takes the first establishment with the group's entity code.
                    // An empty new Estabelecimento is used when none matches.
                    Estabelecimento estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Key.Entidade) ?? new Estabelecimento();
                    EntidadeId = estabelecimento.Codigo;
                    _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelecimento.Cnpj);
                    // A model of 99 is written as 98; for example, a group keyed on model 99 emits
                    // COD_MOD 98, while model 55 stays 55.
                    _codigoModelo.Value = movimento.Key.Model.Equals(_modelo99) ? _tipoServico : movimento.Key.Model;
                    // VL_TOT_REC is the group's ValorContabil total; for example, rows of 100.50
                    // and 49.50 give 150.00.
                    _valorTotalReceitas.Value = movimento.Sum(c => c.ValorContabil);
                    // Situation 06 is written as 99; every other situation passes through
                    // unchanged.
                    _codigoSituacao.Value = movimento.Key.Situacao == "06" ? _situacaoOutas : movimento.Key.Situacao;
                    _cfop.Value = movimento.Key.CFOP;
                    _qtdeDocumentos.Value = ObterQuantidade(movimento, movimento.Key.CFOP, movimento.Key.Model);
                    _cstPis.Value = movimento.Key.CstPis;
                    _cstCofins.Value = movimento.Key.CstCOFINS;
                    // When the entity's NaoConsiderarContasReceberRegimeCaixa flag is set, COD_CTA
                    // is left empty. All three passes apply the same rule.
                    _codContaAnalitica.Value = _storeContrib.Entidade.NaoConsiderarContasReceberRegimeCaixa ? string.Empty : movimento.Key.AccountCode;

                    AppendLine(stringBuilder);
                    _storeContrib.PisCofinsServico.AdicionarRegistro1900(this, _storeContrib.PisCofinsSetting);
                });

            // The two consolidation passes run after the document pass, so their lines come last.
            // GerarMovimentosRegimaCaixa lines come before GerarMovimentosRegimeCompetencia lines.
            GerarMovimentosRegimaCaixa(stringBuilder);
            GerarMovimentosRegimeCompetencia(stringBuilder);
        }

        /// <summary>
        /// Counts the distinct Serial values among rows matching the CFOP and model; for example,
        /// serials 10, 10 and 11 give 2.
        /// </summary>
        private int ObterQuantidade(IEnumerable<MovimentoContrib> movimento, string cfop, string model)
        {
            return movimento
                .Where(c => c.CFOP == cfop && c.Model == model)
                .GroupBy(c => c.Serial)
                .Count();
        }

        /// <summary>
        /// Groups ConsolidacaoContabil by entity, both CSTs, account and CFOP. Each line has model
        /// and situation 99, QUANT_DOC 0, and the group's SumAppliedLine total as its value.
        /// </summary>
        private void GerarMovimentosRegimaCaixa(IStringBuilder stringBuilder)
        {
            _storeContrib.ConsolidacaoContabil
                   .GroupBy(m => new {m.EntidadeId, m.CstPis, m.CstCofins, m.AcctCode, m.CfopCode})
                   .ToList()
                   .ForEach(movimento =>
                   {
                       Estabelecimento estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Key.EntidadeId) ?? new Estabelecimento();
                       EntidadeId = estabelecimento.Codigo;
                       // In this pass, the establishment's Cnpj is assigned as stored, without
                       // going through ObterCnpjDaEntidade.
                       _cnpj.Value = estabelecimento.Cnpj;
                       _codigoModelo.Value = _modelo99;
                       _valorTotalReceitas.Value = movimento.Sum(c => c.SumAppliedLine);
                       _codigoSituacao.Value = _situacaoOutas;
                       _cfop.Value = movimento.Key.CfopCode;
                       _qtdeDocumentos.Value = 0;
                       _cstPis.Value = movimento.Key.CstPis;
                       _cstCofins.Value = movimento.Key.CstCofins;
                       _codContaAnalitica.Value = _storeContrib.Entidade.NaoConsiderarContasReceberRegimeCaixa ? string.Empty : movimento.Key.AcctCode;

                       AppendLine(stringBuilder);
                       _storeContrib.PisCofinsServico.AdicionarRegistro1900(this, _storeContrib.PisCofinsSetting);
                   });
        }

        /// <summary>
        /// Groups MovimentosF550PorLCM by entity, both CSTs and account only. With no CFOP key,
        /// CFOP is written empty, while model, situation and count are fixed as in the previous
        /// pass.
        /// </summary>
        private void GerarMovimentosRegimeCompetencia(IStringBuilder stringBuilder)
        {
            _storeContrib.MovimentosF550PorLCM
                .GroupBy(c => new {c.Entidade, c.CstPis, c.CstCOFINS, c.AccountCode})
                .ToList()
                .ForEach(movimento =>
                {
                    Estabelecimento estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Key.Entidade) ?? new Estabelecimento();
                    EntidadeId = estabelecimento.Codigo;
                    _cnpj.Value = estabelecimento.Cnpj;
                    _codigoModelo.Value = _modelo99;
                    _valorTotalReceitas.Value = movimento.Sum(c => c.ValorContabil);
                    _codigoSituacao.Value = _situacaoOutas;
                    _cfop.Value = string.Empty;
                    _qtdeDocumentos.Value = 0;
                    _cstPis.Value = movimento.Key.CstPis;
                    _cstCofins.Value = movimento.Key.CstCOFINS;
                    _codContaAnalitica.Value = _storeContrib.Entidade.NaoConsiderarContasReceberRegimeCaixa ? string.Empty : movimento.Key.AccountCode;

                    AppendLine(stringBuilder);
                    _storeContrib.PisCofinsServico.AdicionarRegistro1900(this, _storeContrib.PisCofinsSetting);
                });
        }
    }
}
