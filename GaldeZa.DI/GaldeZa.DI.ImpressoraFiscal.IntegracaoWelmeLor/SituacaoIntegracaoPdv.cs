/*
 * Lookup table adapter with three fixed situations: all notes, authorized and cancelled. The
 * OnBeforeLoadValues handler supplies them as InicialValues, each with an ID from
 * SituacaoIntegracaoPdvEnum and a Portuguese description, and Definition.TableName names the table
 * passed to the base adapter.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class SituacaoIntegracaoPdv : TableAdapterDomain<SituacaoIntegracaoPdvEnum>
    {
        public SituacaoIntegracaoPdv() : base(Definition.TableName)
        {
            OnBeforeLoadValues += SituacaoEcf_OnBeforeLoadValues;
        }

        void SituacaoEcf_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt each time the event fires, so these three entries with their IDs
            // and descriptions are the values the adapter loads.
            InicialValues = new List<TableAdapter>
            {
                new SituacaoIntegracaoPdv{ ID = SituacaoIntegracaoPdvEnum.Todas, Description = "Todas as notas"},
                new SituacaoIntegracaoPdv{ ID = SituacaoIntegracaoPdvEnum.Autorizadas, Description = "Notas Autorizadas"},
                new SituacaoIntegracaoPdv{ ID = SituacaoIntegracaoPdvEnum.Canceladas, Description = "Notas Canceladas"}
            };

        }

        public struct Definition
        {
            public static readonly string TableName = "SituacaoIntegracaoPdv";

        }
    }
}
