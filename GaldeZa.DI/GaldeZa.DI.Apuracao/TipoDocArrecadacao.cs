/*
 * Supplies the fixed rows of the TipoDocArrecadacao domain, keyed by TipoDocArrecadacaoEnum. The
 * constructor subscribes to OnBeforeLoadValues, and the handler sets InicialValues just before
 * values are loaded, so the four rows exist only from that point on.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    public class TipoDocArrecadacao : TableAdapterDomain<TipoDocArrecadacaoEnum>
    {
        public TipoDocArrecadacao() : base("TipoDocArrecadacao")
        {
            OnBeforeLoadValues += TipoDocArrecadacao_OnBeforeLoadValues;
        }

        private void TipoDocArrecadacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Assigns a freshly built list on every load, so no earlier list is reused.
            InicialValues = ValoresIniciais();
        }

        /// <summary>
        /// Returns NaoDefinido, Nenhum, DARE and GNRE with their descriptions. Each row is a new
        /// TipoDocArrecadacao whose own constructor also subscribes the handler, but that handler
        /// fires only if that row itself loads values.
        /// </summary>
        private List<TableAdapter> ValoresIniciais()
        {
            return new List<TableAdapter>
                        {
                            new TipoDocArrecadacao()
                               {
                                   ID = TipoDocArrecadacaoEnum.NaoDefinido,
                                   Description = "Não Definido"
                               },
                             new TipoDocArrecadacao()
                               {
                                   ID = TipoDocArrecadacaoEnum.Nenhum,
                                   Description = "Nenhum"
                               },
                             new TipoDocArrecadacao()
                               {
                                   ID = TipoDocArrecadacaoEnum.DARE,
                                   Description = "DARE"
                               },
                              new TipoDocArrecadacao()
                               {
                                   ID = TipoDocArrecadacaoEnum.GNRE,
                                   Description = "GNRE"
                               }
                        };
        }
    }
}
