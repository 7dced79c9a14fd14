/*
 * Builds the lookup domain for SubstitutoTributarioDimeEnum. It hands its nested table name to the
 * base. A handler on OnBeforeLoadValues then sets InicialValues to three ID and description pairs
 * whenever the event is raised.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class SubstitutoTributarioDime : TableAdapterDomain<SubstitutoTributarioDimeEnum>
    {
        public SubstitutoTributarioDime()
            : base(Definition.TableName)
        {
            // If this subscription is removed, InicialValues receives nothing from this class.
            OnBeforeLoadValues += SubstitutoTributarioDime_OnBeforeLoadValues;
        }

        private void SubstitutoTributarioDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The whole list is assigned anew on each raise, with the three entries in declaration
            // order.
            InicialValues = new List<TableAdapter>
            {
                new SubstitutoTributarioDime
                {
                    ID = SubstitutoTributarioDimeEnum.Sim,
                    Description = "Sim"
                },
                new SubstitutoTributarioDime
                {
                    ID = SubstitutoTributarioDimeEnum.Nao,
                    Description = "Não"
                },
                new SubstitutoTributarioDime
                {
                    ID = SubstitutoTributarioDimeEnum.SubstituidoSolidario,
                    Description = "Substituído solidário"
                }
            };
        }

        /// <summary>
        /// This nested struct shadows the namespace-level Definition within this class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SubstitutoTributarioDimeEnum";
        }
    }
}
