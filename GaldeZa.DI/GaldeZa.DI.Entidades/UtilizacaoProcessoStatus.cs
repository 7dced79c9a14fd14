/*
 * Describes the "UtilizacaoProcessoStatus" lookup table, keyed by UtilizacaoProcessoStatusEnum. It
 * lists the kinds of process a usage can stand for, such as tax complement, value or quantity
 * complement, adjustment notes, reversals, transfers and special tax regimes. The constructor only
 * subscribes to the load event. The seventeen rows with their Portuguese display descriptions are
 * supplied by the handler when values are about to be loaded.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    public class UtilizacaoProcessoStatus : TableAdapterDomain<UtilizacaoProcessoStatusEnum>
    {
        public UtilizacaoProcessoStatus() : base(Definition.TableName)
        {
            OnBeforeLoadValues += UtilizacaoProcessoStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a fresh list on every OnBeforeLoadValues event, so repeated loads replace the
        /// initial values instead of duplicating them. Adding a member to
        /// UtilizacaoProcessoStatusEnum gives it no row or description until an entry is added here
        /// as well.
        /// </summary>
        private void UtilizacaoProcessoStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list order is the order of the initial values passed on; it does not follow the
            // enum's numeric order.
            InicialValues = new List<TableAdapter>() {
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.ComplementoDeImposto, Description = "NF-e de Complemento de Imposto" } ,
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.OutrasEscrituracoes, Description = "Outras Escriturações" },
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.TransferenciaImposto, Description = "NF-e de Transferência de Imposto" } ,
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.RessarcimentoIcmsSt, Description = "NF-e de Ressarcimento de ICMS-ST" } ,
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.DiferencialIcms, Description = "NF-e de Diferencial de ICMS" } ,
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeAjuste, Description = "NF-e de Ajuste" } ,
            new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.ComplementoDeValor, Description = "NF-e de Complemento de Valor" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.ComplementoDeQuantidade, Description = "NF-e de Complemento de Quantidade" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeAjusteDifal, Description = "NF-e de Ajuste de DIFAL" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeAjusteCiap, Description = "NF-e de Ajuste de CIAP" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeEstornoAvulso, Description = "NF-e de Estorno Avulso" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeAjusteEnvioSimbolico, Description = "NF-e Ajuste - Envio Simbólico" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeComplementoOutroEscrituracao, Description = "NF-e de Complemento - Outras Escriturações" } ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeRegimeEspecialTributacao, Description = "Regime especial de tributacao (RET) Nº 081 /2015"} ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeTransferenciaMercadoria, Description = "NF-e transferência de mercadorias (mesma titularidade)"} ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeCreditoPresumidoICMS, Description = "Crédito de ICMS - art.75, XXXIII, do RICMS/MG"} ,
             new UtilizacaoProcessoStatus() { ID = UtilizacaoProcessoStatusEnum.NfeTranferenciaCreditoAcumulado, Description = "NF-e transferência de crédito acumulado"}
            };
        }

        /// <summary>
        /// The table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "UtilizacaoProcessoStatus";
        }
    }

}
