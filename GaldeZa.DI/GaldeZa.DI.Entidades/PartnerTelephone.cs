/*
 * Fixed lookup table of the three ways the two partner phone fields can be read: both as area code
 * plus number, or one field as area code and the other as the number, in either order. Rows are
 * supplied through OnBeforeLoadValues.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Dominio.Entidades.Enums;

namespace GaldeZa.DI.Entidades
{
    public class PartnerTelephone : TableAdapterDomain<PartnerTelephoneEnum>
    {
        public PartnerTelephone() : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(this.PartnerTelephone_OnBeforeLoadValues);
        }

        private void PartnerTelephone_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Replaced on each load, so the table always offers exactly these three options.
            InicialValues = new List<TableAdapter>()
            {
                new PartnerTelephone() { ID = PartnerTelephoneEnum.DDDTelefone, Description = "Ambos os campos como DDD+Telefone" },
                new PartnerTelephone() { ID = PartnerTelephoneEnum.Telefone1, Description = "Campo Telefone 1 como DDD / Campo Telefone 2 como Telefone" },
                new PartnerTelephone() { ID = PartnerTelephoneEnum.Telefone2, Description = "Campo Telefone 2 como DDD / Campo Telefone 1 como Telefone" },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "PartnerTelephone";
        }
    }
}
