/*
 * Lookup table named NftsLayoutStatus that pairs NftsLayoutStatusEnum values with display
 * descriptions. The constructor attaches a handler, so each time the base class raises
 * OnBeforeLoadValues, InicialValues is replaced with a fixed list of five layouts: three for
 * versions 2.1/2.4 and two for version 2.8.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.NFTS.ObjectTypes
{
    // description: Registro de status do layout de NFTS permitidos.
    public class NftsLayout : Obberel.DI.TableAdapterDomain<NftsLayoutStatusEnum>
    {
        public NftsLayout() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NftsLayout_OnBeforeLoadValues;
        }

        private void NftsLayout_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Two entries share the description "V. 001 - Layout original da NFTS", so only the ID
            // tells them apart. Each seed object also runs this constructor and subscribes its own
            // handler.
            InicialValues = new List<TableAdapter>
            {
                new NftsLayout { ID = NftsLayoutStatusEnum.LayoutDaVersao21e24_V001, Description = "V. 001 - Layout original da NFTS" },
                new NftsLayout { ID = NftsLayoutStatusEnum.LayoutDaVersao21e24_V002, Description = "V. 002 - Intermediário dos serviços" },
                new NftsLayout { ID = NftsLayoutStatusEnum.LayoutDaVersao21e24_V003, Description = "V. 003 - Obras Construção Civil" },
                new NftsLayout { ID = NftsLayoutStatusEnum.LayoutDaVersao28V001, Description = "V. 001 - Layout original da NFTS" },
                new NftsLayout { ID = NftsLayoutStatusEnum.LayoutDaVersao28V002, Description = "V. 002 - Tomadores de Serviços" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "NftsLayoutStatus";
        }
    }
}
