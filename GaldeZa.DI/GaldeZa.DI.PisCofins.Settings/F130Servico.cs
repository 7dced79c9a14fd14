/*
 * Turns SAP inbound-invoice lines into F130 fixed-asset credit records, driven by the entity's
 * F130 settings. A caller reads the settings, then fetches each setting's matching lines for a
 * period through the filter that Parametros builds. CriarRegistro then builds one record per line,
 * and SalvarRegistrosF130APartirDosMovimentos saves it. These records are flagged as automatic,
 * and DeletarRegistrosAutomaticosF130 removes only those for a setting and period. Regenerating a
 * period therefore needs the delete before the save, or the records double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Gera os registros F130 (bens do ativo imobilizado, crédito pelo valor de aquisição) das notas de entrada do SAP
    /// que casam com as configurações PisCofinsF130DocumentSetting da entidade; os gerados ficam com GeradoAutomatico.
    /// </summary>
    public class F130Servico : IF130Servico
    {
        /// <summary>Notas fiscais de entrada (OPCH), de onde vêm as aquisições do ativo.</summary>
        private const int NotaFiscalDeEntrada = 18;

        /// <summary>
        /// Loads every setting whose EntidadeId equals entidadeId. The fresh adapter supplies the
        /// table and the column for the query and also runs it.
        /// </summary>
        public List<PisCofinsF130DocumentSetting> ObterConfiguracoesPorEntidade(int entidadeId)
        {
            var configuracao = DBGaldeZa.CreateObject<PisCofinsF130DocumentSetting>();
            var query = new TableQuery(configuracao);
            query.Where.Add(new QueryParam(configuracao.Collumns[PisCofinsF130DocumentSetting.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            return configuracao.FillCollection<PisCofinsF130DocumentSetting>(query);
        }

        public List<LinhaCabecalhoDocumentoSAP> ObterMovimentosPorConfiguracao(PisCofinsF130DocumentSetting configuracao, string nomeDoBanco,
            DateTime dataInicial, DateTime dataFinal, int businessPlaceId, int dimensaoFiscalId)
        {
            // The filter comes entirely from Parametros, so any change to which lines a setting
            // matches belongs there.
            return new TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS().ObterDocumentosParaRegistroDeAjustesDoContribuicoes(Parametros(configuracao, nomeDoBanco, dataInicial, dataFinal, businessPlaceId));
        }

        /// <summary>O filtro das notas de entrada de uma configuração: CFOP, CST, utilização e modelo quando informados, na filial.</summary>
        public static ParametrosDocumentoSapContrib Parametros(PisCofinsF130DocumentSetting configuracao, string nomeDoBanco, DateTime dataInicial, DateTime dataFinal, int businessPlaceId)
        {
            // Null or empty text becomes an empty array and any other text a one-element array, so
            // a blank CFOP, CST or model never enters the filter as a blank value.
            string[] Lista(string valor) => string.IsNullOrEmpty(valor) ? new string[0] : new[] { valor };
            // A branch of 0 and a usage of 0 likewise become empty arrays. ObjType is always the
            // inbound-invoice type, 18.
            return new ParametrosDocumentoSapContrib
            {
                DBTaxOne = nomeDoBanco,
                EntidadeID = configuracao.EntidadeId,
                BPLId = businessPlaceId != 0 ? new[] { businessPlaceId } : new int[0],
                DataInicial = dataInicial,
                DataFinal = dataFinal,
                ObjType = NotaFiscalDeEntrada,
                CFOPS = Lista(configuracao.CFOP),
                CSTS = Lista(configuracao.Cst),
                Utilizacoes = configuracao.UtilizacaoSapId != 0 ? new[] { configuracao.UtilizacaoSapId.ToString() } : new string[0],
                ModelosFiscais = Lista(configuracao.ModeloFiscal)
            };
        }

        public void SalvarRegistrosF130APartirDosMovimentos(List<LinhaCabecalhoDocumentoSAP> movimentos, PisCofinsF130DocumentSetting configuracao, int pisCofinsSettingId)
        {
            // Each line is added as soon as it is built, so if one Add throws, the lines before it
            // stay saved. Nothing here checks for existing records, so a second call for the same
            // period adds duplicates unless DeletarRegistrosAutomaticosF130 ran first.
            foreach (var movimento in movimentos)
                CriarRegistro(movimento, configuracao, pisCofinsSettingId).Add();
        }

        /// <summary>
        /// O F130 de uma linha: o valor de aquisição é o total da linha; a base do crédito no mês é esse valor dividido
        /// pelas parcelas da configuração (integral, 6, 12, 24 ou 48 meses); PIS e COFINS pelas alíquotas da configuração.
        /// </summary>
        public static PisCofinsF130 CriarRegistro(LinhaCabecalhoDocumentoSAP movimento, PisCofinsF130DocumentSetting configuracao, int pisCofinsSettingId)
        {
            // Any value not listed, integral included, counts as one parcel, so the whole line
            // total becomes the monthly base.
            var parcelas = configuracao.NumeroParcelas switch
            {
                NumeroParcelasEnum.Doze => 12m,
                NumeroParcelasEnum.VinteQuatro => 24m,
                NumeroParcelasEnum.QuarentaOito => 48m,
                NumeroParcelasEnum.SeisMeses => 6m,
                _ => 1m
            };
            // Example: a line of 1000 with Doze gives 1000 / 12 = 83.333..., rounded to 83.33.
            // Math.Round with no mode rounds midpoints to even.
            var baseCalculo = Math.Round(movimento.LineTotal / parcelas, 2);
            var registro = DBGaldeZa.CreateObject<PisCofinsF130>();
            registro.EntidadeId = configuracao.EntidadeId;
            registro.DataMovimento = movimento.DocDate;
            registro.DataAquisicao = movimento.DocDate;
            registro.BensGrupoId = configuracao.BensGrupoId;
            registro.IndicadorOrigemBemId = configuracao.IndicadorOrigemBemId;
            registro.IndicadorUtilizacaoId = configuracao.IndicadorUtilizacaoId;
            // Stores the enum's numeric value, not the month count chosen by the switch above.
            registro.IndicadorNumeroParcelasId = (int)configuracao.NumeroParcelas;
            // The full line total is kept as the acquisition value, while every base below is the
            // per-parcel amount.
            registro.ValorAquisicao = movimento.LineTotal;
            registro.ValorBaseCalculoCredito = baseCalculo;
            // The same CST from the setting goes to both PIS and COFINS.
            registro.CstPis = configuracao.CstF130;
            registro.BaseCalculoPis = baseCalculo;
            registro.AliquotaPis = configuracao.AliqPis;
            // Rates are percentages. With base 83.33 and a PIS rate of 1.65, 83.33 * 1.65 / 100 =
            // 1.374945, which rounds to 1.37.
            registro.ValorPis = Math.Round(baseCalculo * configuracao.AliqPis / 100m, 2);
            registro.CstCofins = configuracao.CstF130;
            registro.BaseCalculoCofins = baseCalculo;
            registro.AliquotaCofins = configuracao.AliqCofins;
            registro.ValorCofins = Math.Round(baseCalculo * configuracao.AliqCofins / 100m, 2);
            registro.ContaContabil = movimento.AcctCode;
            registro.PisCofinsSettingId = pisCofinsSettingId;
            // DeletarRegistrosAutomaticosF130 filters on this flag, so records without it are left
            // alone when a period is regenerated.
            registro.GeradoAutomatico = true;
            return registro;
        }

        public void DeletarRegistrosAutomaticosF130(int pisCofinsSettingId, DateTime dataInicial, DateTime dataFinal)
        {
            var registro = DBGaldeZa.CreateObject<PisCofinsF130>();
            var query = new TableQuery(registro);
            query.Where.Add(new QueryParam(registro.Collumns[PisCofinsF130.FieldsName.PisCofinsSettingId], eCondition.Equal, pisCofinsSettingId));
            // The two-date QueryParam limits DataMovimento to the period. CriarRegistro sets
            // DataMovimento from the document date.
            query.Where.Add(new QueryParam(registro.Collumns[PisCofinsF130.FieldsName.DataMovimento], dataInicial, dataFinal));
            query.Where.Add(new QueryParam(registro.Collumns[PisCofinsF130.FieldsName.GeradoAutomatico], eCondition.Equal, true));
            // Matching records are loaded and then removed one at a time.
            registro.FillCollection<PisCofinsF130>(query).ForEach(c => c.Remove());
        }
    }
}
