/*
 * Lookup table keyed by IndicadorExigibilidadeEscrituracaoIcmsEnum, listing whether ICMS
 * bookkeeping is required and under which regime. Unlike a plain seed, its OnBeforeLoadValues
 * handler first removes every stored row of this table. It then supplies four fresh entries
 * through InicialValues, so the stored table is reset to exactly these values each time the event
 * fires.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.Dominio;

namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public class IndicadorExigibilidadeEscrituracaoIcms : TableAdapterDomain<IndicadorExigibilidadeEscrituracaoIcmsEnum>
    {
        public IndicadorExigibilidadeEscrituracaoIcms() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorExigibilidadeEscrituracaoIcms_OnBeforeLoadValues;
        }

        public IndicadorExigibilidadeEscrituracaoIcms(IndicadorExigibilidadeEscrituracaoIcms
            pIndicadorExigibilidadeEscrituracaoIcms) : this()
        {
            CopyBy(pIndicadorExigibilidadeEscrituracaoIcms);
        }

        public struct Definition
        {
            public static readonly string TableName = "IndicadorExigibilidadeEscrituracaoIcms";
        }

        private void IndicadorExigibilidadeEscrituracaoIcms_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Deletes every existing row one by one before seeding, so stale or renamed
            // descriptions do not survive alongside the new list.
            var lColecaoIndicadorExigibilidadeEscrituracaoIcms = DBGaldeZa.GetAll<IndicadorExigibilidadeEscrituracaoIcms>();
            if (lColecaoIndicadorExigibilidadeEscrituracaoIcms.Any())
                lColecaoIndicadorExigibilidadeEscrituracaoIcms.ForEach(c => c.Remove());

            // Four entries: simplified, intermediate and integral regimes, plus not obliged.
            InicialValues = new List<TableAdapter>
            {
                new IndicadorExigibilidadeEscrituracaoIcms()
                    {ID = IndicadorExigibilidadeEscrituracaoIcmsEnum.SimSimplificadoEscrituracaoImposto, Description = "Sim, com regime simplificado de escrituração do imposto"},
                new IndicadorExigibilidadeEscrituracaoIcms()
                    {ID = IndicadorExigibilidadeEscrituracaoIcmsEnum.SimIntermediarioEscrituracaoApuracaoImposto, Description = "Sim, com regime intermediário de escrituração do imposto"},
                new IndicadorExigibilidadeEscrituracaoIcms()
                    {ID = IndicadorExigibilidadeEscrituracaoIcmsEnum.SimIntegragalEscrituracaoApuracaoImposto, Description = "Sim, com regime integral de escrituração e apuração normal do imposto"},
                new IndicadorExigibilidadeEscrituracaoIcms()
                    {ID = IndicadorExigibilidadeEscrituracaoIcmsEnum.NaoObrigado, Description = "Não obrigado a escriturar"}
            };
        }
    }
}
