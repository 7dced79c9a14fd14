/*
 * Supplies the lookup table named by Definition.TableName for taxpayer kinds keyed by
 * TipoContribuinteDiefEnum. The constructor gives the base that name and subscribes to
 * OnBeforeLoadValues. Its handler fills InicialValues with four fixed rows: normal taxpayer, rural
 * producer, service provider or mineral extractor, and centralized registration.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DiefPA.Settings
{
    public class TipoContribuinteDief : TableAdapterDomain<TipoContribuinteDiefEnum>
    {
        public TipoContribuinteDief()
            : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoContribuinteDief_OnBeforeLoadValues;
        }

        private void TipoContribuinteDief_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each row is a fresh TipoContribuinteDief, whose own constructor also subscribes a
            // handler. Only ID and Description are set on the row.
            base.InicialValues = new List<TableAdapter>()
                {
                    new TipoContribuinteDief()
                    {
                        ID = TipoContribuinteDiefEnum.ContribuinteNormal,
                        Description = "Contribuinte Normal"
                    },
                    new TipoContribuinteDief()
                    {
                        ID = TipoContribuinteDiefEnum.Rural,
                        Description = "Produtor Rural"
                    },
                    new TipoContribuinteDief()
                    {
                        ID = TipoContribuinteDiefEnum.Serviço,
                        Description = "Prestador Serviço/Extrator Mineral"
                    },
                    new TipoContribuinteDief()
                    {
                        ID = TipoContribuinteDiefEnum.ContribuinteInscricaoCentralizada,
                        Description = "Contribuinte Inscrição Centralizada"
                    }
                };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoContribuinteDief";
        }
    }
}
