/*
 * Writes D600 lines, which consolidate one establishment's communication and telecommunication
 * movements that carry contribution data. The caller enters through Append(stringBuilder,
 * estabelecimento), which stores the establishment before the override filters by it. The override
 * loads the entity named by the store's EntidadeId and groups the movements by the way that
 * entity's setting picks. For each group it fills the shared field objects, writes one D600 line,
 * and then passes that group's movements to every child record, so the child lines follow their
 * parent. The field objects are reused from group to group, so any field a path does not assign
 * keeps its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD600 : Registro, IRegistroEstabelecimento
    {
        #region "Campos"

        /// <summary>
        /// These are the only model codes that ObterMovimentosRegistroD600 keeps.
        /// </summary>
        private static readonly string[] modelosRegistroD600 =
        {
            "21", // Serviço de comunicação
            "22" // Serviço de telecomunicação
        };

        private readonly Alpha _codigoModelo =
            new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _codigoMunicipio =
            new Alpha("COD_MUN", 7, false, true);
        private readonly Alpha _serie =
            new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie =
            new Alpha("SUB", 3, false, false);
        private readonly Numerico _indicadorReceita =
            new Numerico("IND_REC", 1, true, false, 0);
        private readonly Numerico _qtdeDocsConsolidado =
            new Numerico("QTD_CONS", 19, true, false, 0);
        private readonly NumericoData _dataDocumentoInicial =
            new NumericoData("DT_DOC_INI", true);
        private readonly NumericoData _dataDocumentoFinal =
            new NumericoData("DT_DOC_FIN", true);
        private readonly Numerico _valorDocumento =
            new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto =
            new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorPrestServico =
            new Numerico("VL_SERV", 19, false, false, 2);
        private readonly Numerico _valorServicoNaoTrib =
            new Numerico("VL_SERV_NT", 19, false, false, 2);
        private readonly Numerico _valorCobradoTerceiros =
            new Numerico("VL_TERC", 19, false, false, 2);
        private readonly Numerico _valorDespesasAcessorias =
            new Numerico("VL_DA", 9, false, false, 2);
        private readonly Numerico _valorBaseIcms =
            new Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Numerico _valorIcms =
            new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Numerico _valorPis =
            new Numerico("VL_PIS", 9, false, false, 2);
        private readonly Numerico _valorCofins =
            new Numerico("VL_COFINS", 9, false, false, 2);
        /// <summary>
        /// This is set only by Append(stringBuilder, estabelecimento). The override reads whatever
        /// value was stored last, and null before the first such call.
        /// </summary>
        private Estabelecimento _estabelecimento;

        #endregion
        /// <summary>
        /// These are the child records, such as D601. The constructor also adds them to Registros,
        /// and each one is handed the movements of every group.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        private readonly IContribStore _storeContrib;

        public RegistroD600(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("D600")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            registrosFilhos.ForEach(c=> Registros.Add(c));

            AddiFields();
        }

        /// <summary>
        /// Called once from the constructor, so each field object is registered a single time and
        /// then refilled for every line.
        /// </summary>
        private void AddiFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoMunicipio);
            AddField(_serie );
            AddField(_subSerie );
            AddField(_indicadorReceita );
            AddField(_qtdeDocsConsolidado );
            AddField(_dataDocumentoInicial );
            AddField(_dataDocumentoFinal);
            AddField(_valorDocumento );
            AddField(_valorDesconto );
            AddField(_valorPrestServico );
            AddField(_valorServicoNaoTrib );
            AddField(_valorCobradoTerceiros );
            AddField(_valorDespesasAcessorias );
            AddField(_valorBaseIcms );
            AddField(_valorIcms );
            AddField(_valorPis );
            AddField(_valorCofins );
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // The entity is read again on every call, so a change to its grouping setting takes
            // effect on the next run.
            IEnumerable<Movimento> movimentos = ObterMovimentosRegistroD600();
            GaldeZa.DI.Entidades.Entidade entidade = DBTaxOne.CreateObject<GaldeZa.DI.Entidades.Entidade>();
            entidade.ID = _storeContrib.EntidadeId;
            entidade.GetByKey();

            // If the setting matches neither case, no D600 line and no child line is written.
            switch (entidade.AgruparRegistroD600Enum)
            {
                case AgruparRegistroD600Enum.MunicipioSerieSubserie:
                    PreencherMovimentoAgrupadoPorMunicipioSerieSubserie(stringBuilder, movimentos);
                    break;
                case AgruparRegistroD600Enum.IndicadorTipoDeReceita:
                    PreencherMovimentoAgrupadoPorIndicadorTipoDeReceita(stringBuilder, movimentos);
                    break;
            }
        }

        /// <summary>
        /// Groups only by model and receipt type. COD_MUN, SER and SUB are not assigned on this
        /// path.
        /// </summary>
        private void PreencherMovimentoAgrupadoPorIndicadorTipoDeReceita(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            var registrosD600AgrupadosPorTipoReceita = movimentos.GroupBy(c => new
            {
                c.Model,
                c.TipoReceitaD600
            });

            foreach (var registroD600Movimentos in registrosD600AgrupadosPorTipoReceita)
            {
                // The group is materialised once, so the repeated Min, Max and Sum passes and the
                // child records all work on the same list.
                List<Movimento> mov = registroD600Movimentos.ToList();

                _codigoModelo.Value = registroD600Movimentos.Key.Model;
                _indicadorReceita.Value = registroD600Movimentos.Key.TipoReceitaD600;
                // Counts distinct Serial values rather than movements. For example, movements with
                // serials 10, 10 and 11 give QTD_CONS 2.
                _qtdeDocsConsolidado.Value = registroD600Movimentos.GroupBy(c=> c.Serial).Count();
                // DT_DOC_INI and DT_DOC_FIN are the earliest and latest DocLanc in the group.
                _dataDocumentoInicial.Value = mov.Min(c => c.DocLanc);
                _dataDocumentoFinal.Value = mov.Max(c => c.DocLanc);
                _valorDocumento.Value = mov.Sum(c => c.ValorContabil);
                _valorDesconto.Value = mov.Sum(c => c.DescontoTotalLinha);
                _valorPrestServico.Value = mov.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = mov.Sum(c => c.ValorIcsmIsentas);
                // VL_TERC is always written as null.
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = mov.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = mov.Sum(c => c.BaseIcms);
                _valorIcms.Value = mov.Sum(c => c.ValorIcms);
                _valorPis.Value = mov.Sum(c => c.ValorPis);
                _valorCofins.Value = mov.Sum(c => c.ValorCofins);

                // The parent line is written before the loop below, so child lines land right
                // after it.
                AppendLine(stringBuilder);

                foreach (IRegistroMovimentoFilho registroMovimento in _registrosMovimentos)
                {
                    registroMovimento.Append(stringBuilder, mov);
                }
            }
        }

        private void PreencherMovimentoAgrupadoPorMunicipioSerieSubserie(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            // TipoReceitaD600 is part of the key, so one municipality, series and subseries with
            // two receipt types yields two D600 lines.
            var registrosD600AgrupadosPorSerie = movimentos.GroupBy(c => new
            {
                c.Model,
                c.CodigoIbgeMunicipio,
                c.SeriesStr,
                c.SubStr,
                c.TipoReceitaD600
            });

            foreach (var registroD600Movimentos in registrosD600AgrupadosPorSerie)
            {
                List<Movimento> mov = registroD600Movimentos.ToList();

                _codigoModelo.Value = registroD600Movimentos.Key.Model;
                _codigoMunicipio.Value = registroD600Movimentos.Key.CodigoIbgeMunicipio;
                _serie.Value = registroD600Movimentos.Key.SeriesStr;
                _subSerie.Value = registroD600Movimentos.Key.SubStr;
                _indicadorReceita.Value = registroD600Movimentos.Key.TipoReceitaD600;
                // The same distinct-Serial count as the other grouping, here taken within the
                // finer group.
                _qtdeDocsConsolidado.Value = registroD600Movimentos.GroupBy(c=> c.Serial).Count();
                _dataDocumentoInicial.Value = mov.Min(c => c.DocLanc);
                _dataDocumentoFinal.Value = mov.Max(c => c.DocLanc);
                _valorDocumento.Value = mov.Sum(c => c.ValorContabil);
                _valorDesconto.Value = mov.Sum(c => c.DescontoTotalLinha);
                _valorPrestServico.Value = mov.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = mov.Sum(c => c.ValorIcsmIsentas);
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = mov.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = mov.Sum(c => c.BaseIcms);
                _valorIcms.Value = mov.Sum(c => c.ValorIcms);
                _valorPis.Value = mov.Sum(c => c.ValorPis);
                _valorCofins.Value = mov.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);

                foreach (IRegistroMovimentoFilho registroMovimento in _registrosMovimentos)
                {
                    registroMovimento.Append(stringBuilder, mov);
                }
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroD600()
        {
            // Narrows the store's movements to models 21 and 22, then to the current
            // establishment, then to those with contribution data.
            return _storeContrib
                .Movimentos
                .SomenteModelos(modelosRegistroD600)
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteContribuicaoSocial();
        }

        /// <summary>
        /// This is the entry point per establishment, and it must set _estabelecimento before the
        /// override builds its filter.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
