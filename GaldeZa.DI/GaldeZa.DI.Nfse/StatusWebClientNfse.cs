/*
 * Supplies a lookup table, keyed by StatusWebClientNfseEnum, with six status rows. They run from
 * Nenhum, through the pending and synchronized states for authorization and cancellation, to Erro.
 * As with the other adapters, the seed rows are set in an OnBeforeLoadValues handler, and the copy
 * constructor runs the default constructor before CopyBy.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class StatusWebClientNfse : TableAdapterDomain<StatusWebClientNfseEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "StatusWebClientNfse"; //Nome sem prefixo e @
        }

        #region Constructors

        public StatusWebClientNfse() //Default Constructor
            : base(Definition.TableName)
        {
            //Events
            this.OnBeforeLoadValues += StatusWebClient_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a new list to InicialValues on every call, so it holds exactly these six rows.
        /// An enum member without a row here is left out of the seed list.
        /// </summary>
        private void StatusWebClient_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.Nenhum, Description = "Nenhum"},
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.PendenteAutorizacao, Description = "Pendente (Autorização)"},
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.PendenteCancelamento, Description = "Pendente (Cancelamento)"},
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.SincronizadoAutorizacao, Description = "Sincronizado (Autorização)"},
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.SincronizadoCancelamento, Description = "Sincronizado (Cancelamento)"},
                new StatusWebClientNfse{ID = StatusWebClientNfseEnum.Erro, Description = "Erro"},
            };
        }
        /// <summary>
        /// this() supplies the table name and handler before the base CopyBy applies the source's
        /// values.
        /// </summary>
        public StatusWebClientNfse(StatusWebClientNfse pStatusWebClient)
            : this()
        {
            base.CopyBy(pStatusWebClient);
        }

        #endregion
    }
}
