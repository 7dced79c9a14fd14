/*
 * Defines a domain table whose rows pair each TransferenciaCreditoPeriodoDimeEnum value with a
 * readable Portuguese label. The constructor passes the table name to TableAdapterDomain and
 * subscribes to OnBeforeLoadValues. When that event fires, the handler assigns four rows to
 * InicialValues, one for each case: neither reserved nor received, reserved, received, and both
 * reserved and received.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class TransferenciaCreditoPeriodoDime : TableAdapterDomain<TransferenciaCreditoPeriodoDimeEnum>
    {
        #region Definition
        public struct Definition
        {
            /// <summary>
            /// The table name carries the Enum suffix, while the class name does not.
            /// </summary>
            public static readonly string TableName = "TransferenciaCreditoPeriodoDimeEnum";
        } 
        #endregion

        #region Events
        public TransferenciaCreditoPeriodoDime()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += TransferenciaCreditoPeriodoDime_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a newly built list each time it runs; ID takes the enum
        /// member and Description takes its label.
        /// </summary>
        private void TransferenciaCreditoPeriodoDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new TransferenciaCreditoPeriodoDime()
                {
                    ID = TransferenciaCreditoPeriodoDimeEnum.NaoReservouNaoRecebeuCreditos,
                    Description = "Não reservou nem recebeu créditos"
                },
                new TransferenciaCreditoPeriodoDime()
                {
                    ID = TransferenciaCreditoPeriodoDimeEnum.ReservouCreditos,
                    Description = "Reservou créditos"
                },
                new TransferenciaCreditoPeriodoDime()
                {
                    ID = TransferenciaCreditoPeriodoDimeEnum.RecebeuCredito,
                    Description = "Recebeu créditos"
                },
                new TransferenciaCreditoPeriodoDime()
                {
                    ID = TransferenciaCreditoPeriodoDimeEnum.ReservouRecebeuCreditos,
                    Description = "Reservou e recebeu créditos"
                },
            };
        }

        #endregion
    }
}
