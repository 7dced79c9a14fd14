/*
 * Builds the C600 lines of one establishment from the movements held by the contribution store,
 * then writes the child records under each line. Append(stringBuilder, estabelecimento) stores the
 * establishment and runs the override. The override gathers up to three movement sets, groups them
 * by model, municipality, series, sub-series, date and consumption class, and writes one line of
 * counts and totals per group. Right after each line, every child in _registroMovimentos receives
 * that group's movements, so child lines follow their own C600 line. The field objects and
 * _estabelecimento are shared state, reused across groups and calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC600 : Registro, IRegistroEstabelecimento
    {
        #region Atributos

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The same child instances are passed to AddRecords and iterated in Append. Their order in
        /// this list is the order in which their lines appear under each group.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;
        /// <summary>
        /// Set only by Append(stringBuilder, estabelecimento); the override filters with it, so
        /// that overload must be called first.
        /// </summary>
        private Estabelecimento _estabelecimento;

        private static readonly string[] modelos = new string[]
        {
            "06",
            "29",
            "28"
        };


        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Numerico _subSerie = new Numerico("SUB", 3, isMandatory: true, scale: 0);
        private readonly NumericoCodigoIdentificacao _codigoClasseConsumo = new NumericoCodigoIdentificacao("COD_CONS", 2);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 19, isMandatory: true, scale: 0);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 19, isMandatory: true, scale: 0);
        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 19, isMandatory: true);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 19);
        private readonly Numerico _consumoTotal = new Numerico("CONS", 19, scale: 0);
        private readonly Numerico _valorFornecimento = new Numerico("VL_FORN", 19);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 19);
        private readonly Numerico _valorTerceiricazao = new Numerico("VL_TERC", 19);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 19);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, isMandatory: true);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, isMandatory: true);

        #endregion

        #region Construtores

        public RegistroC600(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C600")
        {
            _storeContrib = storeContrib;
            _registroMovimentos = registroMovimentos;
            AddRecords(registroMovimentos.ToList<IRegistro>());
            AddFields();
        }

        #endregion

        #region Metodos

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoMunicipio);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codigoClasseConsumo);
            AddField(_quantidadeDocumentos);
            AddField(_quantidadeDocumentosCancelados);
            AddField(_dataDocumentos);
            AddField(_valorDocumentos);
            AddField(_valorDescontos);
            AddField(_consumoTotal);
            AddField(_valorFornecimento);
            AddField(_valorServicoNaoTribIcms);
            AddField(_valorTerceiricazao);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // First set: movements of this establishment whose model is in modelos and that pass
            // SomenteContribuicaoSocial, materialized with ToList.
            var movFilials = _storeContrib.Movimentos
                             .SomenteEstabelecimento(_estabelecimento)
                             .SomenteModelos(modelos)
                             .SomenteContribuicaoSocial()
                             .ToList();

            // Second set: model 55 movements of the establishment whose CFOP is in
            // ConstsPisCofins.CfopFornecimentoEnergia, also limited by SomenteContribuicaoSocial.
            var movFilialsEnergia = _storeContrib.Movimentos
                                    .SomenteEstabelecimento(_estabelecimento)
                                    .SomenteModelos("55")
                                    .SomenteContribuicaoSocial()
                                    .SomenteComCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                                    .ToList();


            // Concat keeps duplicates, so a movement picked by more than one set enters its group
            // more than once and is counted and summed each time.
            IEnumerable<Movimento> registroGroups = movFilials.Concat(movFilialsEnergia);

            if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {
                // Optional third set, taken only when ConsiderarNotasC600PorNcm is on: model 55
                // movements whose NCM matches the distinct codes from
                // DefinicoesNcmRegistroC600List, with no SomenteContribuicaoSocial filter. It is
                // not materialized, so it is evaluated again each time registroGroups is
                // enumerated.
                var movNfesNcm = _storeContrib.Movimentos
                               .SomenteEstabelecimento(_estabelecimento)
                               .SomenteModelos("55")
                               .SomenteComNcm(_storeContrib.DefinicoesNcmRegistroC600List.Select(ncm => ncm.NCM).Distinct().ToArray());

                registroGroups = registroGroups.Concat(movNfesNcm);
            }

            // When no set has any movements, the method returns before grouping, so neither a C600
            // line nor any child line is written for this establishment.
            if (registroGroups.IsEmpty())
                return;

            // One line per distinct combination of these six values, so movements from different
            // dates (DocLanc) or consumption classes never share a line.
            var grupos = registroGroups.GroupBy(c => new
            {
                Model = c.Model,
                CodigoIbgeMunicipio = c.CodigoIbgeMunicipio,
                SeriesStr = c.SeriesStr,
                SubStr = c.SubStr,
                DocDate = c.DocLanc,
                EnergConsCls = c.EnergConsCls
            });

            foreach (var group in grupos)
            {
                _codigoModelo.Value = group.Key.Model;
                _codigoMunicipio.Value = group.Key.CodigoIbgeMunicipio;
                _serie.Value = group.Key.SeriesStr;
                _subSerie.Value = group.Key.SubStr;
                // The class is written with a leading zero, so class 3 becomes "03".
                _codigoClasseConsumo.Value = $"0{group.Key.EnergConsCls}";
                _quantidadeDocumentos.Value = group.Count();
                // QTD_CONS counts every movement in the group, cancelled ones included, while
                // QTD_CANC counts only those with IsCancelado. A group of 5 with 1 cancelled gives
                // 5 and 1.
                _quantidadeDocumentosCancelados.Value = group.Count(c => c.IsCancelado);
                _dataDocumentos.Value = group.Key.DocDate;
                _valorDocumentos.Value = group.Sum(c => c.ValorContabil);
                _valorDescontos.Value = group.Sum(c => c.DescontoTotalLinha);
                _consumoTotal.Value = group.Sum(c => c.Qtd);
                _valorFornecimento.Value = group.Sum(c => c.ValorMercadoria);
                // The exempt and other ICMS values of each movement are added together into one
                // total.
                _valorServicoNaoTribIcms.Value = group.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras);
                // The third-party value is written as zero for every group.
                _valorTerceiricazao.Value = 0;
                _valorDespesasAcessorias.Value = group.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = group.Sum(c => c.BaseIcms);
                _valorIcms.Value = group.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = group.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = group.Sum(c => c.ValorIcmsSt);
                _valorPis.Value = group.Sum(c => c.ValorPis);
                _valorCofins.Value = group.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);

                // The group is materialized once so all children read the same list, each applying
                // its own filter and regrouping.
                var movimentos = group.ToList();
                foreach (var filho in _registroMovimentos)
                {
                    filho.Append(stringBuilder, movimentos);
                }
            }
        }
        #endregion
    }
}
