/*
 * Provides the "GuiaInformacoesEconomicoFiscais" lookup table, whose rows are built in code rather
 * than loaded from elsewhere. The constructor hands the table name to the generic base and
 * subscribes to the base's before-load event. The handler then supplies five fixed rows, each
 * pairing one enum member with its Portuguese description.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SefII.TabelaExternas
{
    public class GuiaInformacoesEconomicoFiscais : TableAdapterDomain<GuiaInformacoesEconomicoFiscaisEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "GuiaInformacoesEconomicoFiscais";
        }

        public GuiaInformacoesEconomicoFiscais() : base(Definition.TableName)
        {
            // Each instance subscribes its own handler, so the rows are supplied whenever the base
            // raises OnBeforeLoadValues for that instance.
            OnBeforeLoadValues += GuiaInformacoesEconomicoFiscais_OnBeforeLoadValues;
        }

        private void GuiaInformacoesEconomicoFiscais_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Assigning a new list replaces whatever InicialValues held, so a repeated load yields
            // the same five rows rather than duplicates.
            InicialValues = new List<TableAdapter>() {

                   new GuiaInformacoesEconomicoFiscais() { ID = GuiaInformacoesEconomicoFiscaisEnum.GuiaInformacoesOperacoesIss, Description = "Guia com informações de operações do ISS"}

                  ,new GuiaInformacoesEconomicoFiscais() { ID = GuiaInformacoesEconomicoFiscaisEnum.GuiaInformacoesOperacoesIcms, Description = "Guia com informações de operações do ICMS"}

                  ,new GuiaInformacoesEconomicoFiscais() { ID = GuiaInformacoesEconomicoFiscaisEnum.GuiaInformacoesOperacoesSimplesNacional, Description = "Guia com informações de operações do Simples Nacional"}

                  ,new GuiaInformacoesEconomicoFiscais() { ID = GuiaInformacoesEconomicoFiscaisEnum.ResultadoRecalculoValorAddOperIcms, Description = "Resultado do recálculo do valor adicionado em operações do ICMS"}

                  ,new GuiaInformacoesEconomicoFiscais() { ID = GuiaInformacoesEconomicoFiscaisEnum.GuiaSemDadosInformados, Description = "Guia sem dados informados"}

           };
        }
    }
}
