/*
 * Writes consolidated D600 lines for an establishment's telecommunication documents, followed by
 * each child record's lines for the same group. Append reads the entity's grouping setting and
 * hands off to one of two methods. Both methods gather movements of models 21, 22 and 62, plus
 * model 55 movements whose CFOPs are telecom service outputs. They differ only in the grouping key
 * and in which identifying fields they fill. Each group sets the shared field objects, writes the
 * line, and then passes the group's movements to every child record, so children follow their own
 * parent line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Fiscal.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD600 : Registro
    {
        readonly IContribStore _storeContrib;

        public RegistroD600(IContribStore storeContrib) : base("D600")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// These are the document models collected directly as telecom movements. Model 55 is added
        /// separately and filtered by CFOP.
        /// </summary>
        static readonly string[] modelosRegistroD600 = new[] { "21", "22", "62" };

        readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        readonly Alpha _codigoMunicipio = new Alpha("COD_MUN", 7, false, true);
        readonly Alpha _serie = new Alpha("SER", 4);
        readonly Alpha _subSerie = new Alpha("SUB", 3);
        readonly Numerico _indicadorReceita = new Numerico("IND_REC", 1, true);
        readonly Numerico _qtdeDocsConsolidado = new Numerico("QTD_CONS", 19, true);
        readonly NumericoData _dataDocumentoInicial = new NumericoData("DT_DOC_INI", true);
        readonly NumericoData _dataDocumentoFinal = new NumericoData("DT_DOC_FIN", true);
        readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 19, false, false, 2);
        readonly Numerico _valorServicoNaoTrib = new Numerico("VL_SERV_NT", 19, false, false, 2);
        readonly Numerico _valorCobradoTerceiros = new Numerico("VL_TERC", 19, false, false, 2);
        readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 9, false, false, 2);
        readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, false, false, 2);
        readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        readonly Numerico _valorPis = new Numerico("VL_PIS", 9, false, false, 2);
        readonly Numerico _valorCofins = new Numerico("VL_COFINS", 9, false, false, 2);

        private void AddiFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoMunicipio);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_indicadorReceita);
            AddField(_qtdeDocsConsolidado);
            AddField(_dataDocumentoInicial);
            AddField(_dataDocumentoFinal);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorPrestServico);
            AddField(_valorServicoNaoTrib);
            AddField(_valorCobradoTerceiros);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The entity is reloaded on every Append, so a change to its grouping setting applies
            // to the next call.
            var dbTaxOne = DBTaxOne.CreateObject<Entidade>();
            dbTaxOne.ID = _storeContrib.EntidadeId;
            dbTaxOne.GetByKey();

            // The switch has no default branch. Any other setting value writes neither D600 lines
            // nor child lines.
            switch (dbTaxOne.AgruparRegistroD600Enum)
            {
                case AgruparRegistroD600Enum.MunicipioSerieSubserie:

                    PreencherMovimentoAgrupadoPorMunicipioSerieSubserie(stringBuilder, chaveRegistroSuperior);

                    break;
                case AgruparRegistroD600Enum.IndicadorTipoDeReceita:

                    PreencherMovimentoAgrupadoPorIndicadorTipoDeReceita(stringBuilder, chaveRegistroSuperior);

                    break;
            }
        }

        private void PreencherMovimentoAgrupadoPorMunicipioSerieSubserie(IStringBuilder stringBuilder, object[] chaveRegistroSuperior)
        {
            // Only the first establishment in the parent key is used to filter both movement
            // sources.
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            // This source is filtered by model, establishment and social-contribution movements
            // only, with no CFOP restriction.
            var movimentosTelecom =
                _storeContrib.Movimentos
                .SomenteModelos(modelosRegistroD600)
                .SomenteEstabelecimento(estabelecimento)
                .SomenteContribuicaoSocial();

            // Model 55 movements count only when their CFOP is one of the telecom service output
            // CFOPs. This keeps other model 55 sales out of D600.
            var movimentosInterestaduais =
                _storeContrib.Movimentos
                .SomenteModelos("55")
                .SomenteEstabelecimento(estabelecimento)
                .SomenteContribuicaoSocial()
                .SomenteComCfops(ConstsPisCofins.CfopsSaidaServicoTelecomunicacao);

            // Both sources are copied into one list, so each group below can mix model 55 with
            // other models only if the model key matches. Since the model is part of the key, it
            // never does.
            var movimentos = movimentosTelecom.ToList();
            movimentos.AddRange(movimentosInterestaduais.ToList());

            // With no movements at all, nothing is written and no child record is called.
            if (movimentos.IsEmpty()) return;

            // The nested anonymous key compares by value, so movements group together only when
            // model, IBGE code, series and sub-series are all equal.
            var movimentosAgrupados =
                movimentos.GroupBy(c => new
                {
                    Modelo = c.Model,
                    MunicipioSerieSubserie = new
                    {
                        c.CodIBGE,
                        Serie = c.SeriesStr,
                        Sub = c.SubStr
                    }
                });

            foreach (var movimentosAgrupado in movimentosAgrupados)
            {
                var movimentosList = movimentosAgrupado.ToList();

                _codigoModelo.Value = movimentosAgrupado.Key.Modelo;
                _codigoMunicipio.Value = movimentosAgrupado.Key.MunicipioSerieSubserie.CodIBGE;
                _serie.Value = movimentosAgrupado.Key.MunicipioSerieSubserie.Serie;
                _subSerie.Value = movimentosAgrupado.Key.MunicipioSerieSubserie.Sub;
                // QTD_CONS counts distinct Serial values, not movements. Three movements with
                // serials 10, 10 and 11 give 2.
                _qtdeDocsConsolidado.Value = movimentosAgrupado.GroupBy(c => c.Serial).Count();
                // The dates are the earliest and latest DocLanc in the group.
                _dataDocumentoInicial.Value = movimentosList.Min(c => c.DocLanc);
                _dataDocumentoFinal.Value = movimentosList.Max(c => c.DocLanc);
                _valorDocumento.Value = movimentosList.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movimentosList.Sum(c => c.DescontoTotalLinha());
                _valorPrestServico.Value = movimentosList.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = movimentosList.Sum(c => c.ValorICMSIsentas);
                // VL_TERC is written without a value on every line.
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = movimentosList.Sum(c => c.ValorOutrasDA);
                _valorBaseIcms.Value = movimentosList.Sum(c => c.BaseICMS);
                _valorIcms.Value = movimentosList.Sum(c => c.ValorICMS);
                _valorPis.Value = movimentosList.Sum(c => c.ValorPIS);
                _valorCofins.Value = movimentosList.Sum(c => c.ValorCOFINS);

                AppendLine(stringBuilder);

                // Children run right after their parent line so that their lines sit beneath it in
                // the output.
                foreach (var registro in Registros)
                {
                    // A List is not an object array, so it reaches the child's params parameter as
                    // its single element.
                    registro.Append(stringBuilder, movimentosList);
                }
            }
        }

        /// <summary>
        /// Works like the municipality grouping, except that lines are split by model and revenue
        /// indicator. Here IND_REC is filled, while COD_MUN, SER and SUB are not assigned.
        /// </summary>
        private void PreencherMovimentoAgrupadoPorIndicadorTipoDeReceita(IStringBuilder stringBuilder, object[] chaveRegistroSuperior)
        {
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var movimentosTelecom =
                _storeContrib.Movimentos
                .SomenteModelos(modelosRegistroD600)
                .SomenteEstabelecimento(estabelecimento)
                .SomenteContribuicaoSocial();

            var movimentosInterestaduais =
               _storeContrib.Movimentos
               .SomenteModelos("55")
               .SomenteEstabelecimento(estabelecimento)
               .SomenteContribuicaoSocial()
               .SomenteComCfops(ConstsPisCofins.CfopsSaidaServicoTelecomunicacao);

            var movimentos = movimentosTelecom.ToList();
            movimentos.AddRange(movimentosInterestaduais.ToList());

            if (movimentos.IsEmpty()) return;

            // Movements with the same model and the same D600 revenue type form one line, whatever
            // their municipality or series.
            var movimentosAgrupados =
                movimentos.GroupBy(c => new { Modelo = c.Model, IndicadorTipoDeReceita = c.TipoReceitaD600 });

            foreach (var movimentosAgrupado in movimentosAgrupados)
            {
                var movimentosList = movimentosAgrupado.ToList();

                _codigoModelo.Value = movimentosAgrupado.Key.Modelo;
                // Only this grouping assigns IND_REC. The municipality, series and sub-series
                // fields keep whatever values the field objects already hold.
                _indicadorReceita.Value = movimentosAgrupado.Key.IndicadorTipoDeReceita;
                _qtdeDocsConsolidado.Value = movimentosAgrupado.GroupBy(c => c.Serial).Count();
                _dataDocumentoInicial.Value = movimentosList.Min(c => c.DocLanc);
                _dataDocumentoFinal.Value = movimentosList.Max(c => c.DocLanc);
                _valorDocumento.Value = movimentosList.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movimentosList.Sum(c => c.DescontoTotalLinha());
                _valorPrestServico.Value = movimentosList.Sum(c => c.ValorMercadoria);
                _valorServicoNaoTrib.Value = movimentosList.Sum(c => c.ValorICMSIsentas);
                _valorCobradoTerceiros.Value = null;
                _valorDespesasAcessorias.Value = movimentosList.Sum(c => c.ValorOutrasDA);
                _valorBaseIcms.Value = movimentosList.Sum(c => c.BaseICMS);
                _valorIcms.Value = movimentosList.Sum(c => c.ValorICMS);
                _valorPis.Value = movimentosList.Sum(c => c.ValorPIS);
                _valorCofins.Value = movimentosList.Sum(c => c.ValorCOFINS);

                AppendLine(stringBuilder);

                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder, movimentosList);
                }
            }
        }
    }
}
