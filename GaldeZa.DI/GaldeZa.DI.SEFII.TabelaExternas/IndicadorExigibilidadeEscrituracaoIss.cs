/*
 * Lookup table keyed by IndicadorExigibilidadeEscrituracaoIssEnum, describing whether ISS
 * bookkeeping is required. Its OnBeforeLoadValues handler removes every stored row of this table
 * and then provides three entries through InicialValues. As a result, the stored table is rebuilt
 * from this list whenever the event fires.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.Dominio;

namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public class IndicadorExigibilidadeEscrituracaoIss : TableAdapterDomain<IndicadorExigibilidadeEscrituracaoIssEnum>
    {
        public IndicadorExigibilidadeEscrituracaoIss() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorExigibilidadeEscrituracaoIcms_OnBeforeLoadValues;
        }

        public IndicadorExigibilidadeEscrituracaoIss(IndicadorExigibilidadeEscrituracaoIss
            pIndicadorExigibilidadeEscrituracaoIcms) : this()
        {
            CopyBy(pIndicadorExigibilidadeEscrituracaoIcms);
        }

        public struct Definition
        {
            public static readonly string TableName = "IndicadorExigibilidadeEscrituracaoIss";
        }

        private void IndicadorExigibilidadeEscrituracaoIcms_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Queries the ISS table and removes each row found, so only the list below remains
            // after the load.
            var lColecaoIndicadorExigibilidadeEscrituracaoIcms = DBGaldeZa.GetAll<IndicadorExigibilidadeEscrituracaoIss>();
            if (lColecaoIndicadorExigibilidadeEscrituracaoIcms.Any())
                lColecaoIndicadorExigibilidadeEscrituracaoIcms.ForEach(c => c.Remove());

            // Three entries: simplified mode, integral mode and not obliged. There is no
            // intermediate option here.
            InicialValues = new List<TableAdapter>
            {
                new IndicadorExigibilidadeEscrituracaoIss()
                    {ID = IndicadorExigibilidadeEscrituracaoIssEnum.SimSimplificadoEscrituracaoImposto, Description = "Sim, no modo simplificado de escrituração do imposto"},
                new IndicadorExigibilidadeEscrituracaoIss()
                    {ID = IndicadorExigibilidadeEscrituracaoIssEnum.SimIntegragalEscrituracaoApuracaoImposto, Description = "Sim, no modo integral de escrituração do regime normal de apuração do imposto"},
                new IndicadorExigibilidadeEscrituracaoIss()
                    {ID = IndicadorExigibilidadeEscrituracaoIssEnum.NaoObrigado, Description = "Não obrigado a escriturar"}
            };
        }
    }
}
