/*
 * Lookup table named StatusLoteNfts that maps StatusLoteDocEnum values to Portuguese labels for
 * the status of an NFTS batch. The constructor attaches StatusLote_OnBeforeLoadValues, so every
 * OnBeforeLoadValues event replaces InicialValues with the seeded list.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.NFTS.ObjectTypes
{
    // description: Registro de status possíveis para o Lote de NFTS.
    public class StatusLoteNfts : Obberel.DI.TableAdapterDomain<StatusLoteDocEnum>
    {
        public StatusLoteNfts() : base(Definition.TableName)
        {
            OnBeforeLoadValues += StatusLote_OnBeforeLoadValues;
        }

        private void StatusLote_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Four states are seeded: Process, AwaintingReturn, Authorized and Rejected. Any enum
            // value left out of this list has no seeded description.
            InicialValues = new List<TableAdapter>
            {
                new StatusLoteNfts { ID = StatusLoteDocEnum.Process, Description = "Em Processamento" },
                new StatusLoteNfts { ID = StatusLoteDocEnum.AwaintingReturn, Description = "Aguardando Retorno" },
                new StatusLoteNfts { ID = StatusLoteDocEnum.Authorized, Description = "Autorizado" },
                new StatusLoteNfts { ID = StatusLoteDocEnum.Rejected, Description = "Rejeitado" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "StatusLoteNfts";
        }
    }
}
