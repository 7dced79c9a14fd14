/*
 * Builds the lookup domain for PossuiMovimentoDimeEnum. It passes its nested table name to the
 * base. It then registers a handler that replaces InicialValues with three ID and description
 * pairs each time OnBeforeLoadValues is raised.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class PossuiMovimentoDime : TableAdapterDomain<PossuiMovimentoDimeEnum>
    {
        public PossuiMovimentoDime()
            : base(Definition.TableName)
        {
            // Without this subscription, the three values below are never supplied.
            OnBeforeLoadValues += PossuiMovimentoDime_OnBeforeLoadValues;
        }

        private void PossuiMovimentoDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // This assigns a fresh list each time, so repeated raises do not duplicate entries.
            InicialValues = new List<TableAdapter>
            {
                new PossuiMovimentoDime
                {
                    ID = PossuiMovimentoDimeEnum.SemMovimentoSemSaldos,
                    Description = "Sem movimento e sem saldos"
                },
                new PossuiMovimentoDime
                {
                    ID = PossuiMovimentoDimeEnum.SemMovimentoComSaldos,
                    Description = "Sem movimento e com saldos"
                },
                new PossuiMovimentoDime
                {
                    ID = PossuiMovimentoDimeEnum.ComMovimento,
                    Description = "Com movimento"
                },
            };
        }

        /// <summary>
        /// This nested struct shadows the namespace-level Definition within this class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PossuiMovimentoDimeEnum";
        }
    }
}
