/*
 * Lookup table named NftsVersao that lists NFTS versions 2.1, 2.4 and 2.8 against NftsVersaoEnum.
 * The handler attached in the constructor resets InicialValues to these three entries whenever
 * OnBeforeLoadValues is raised.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.NFTS.ObjectTypes
{
    // description: Registro de versões de NFTS permitidas.
    public class NftsVersao : Obberel.DI.TableAdapterDomain<NftsVersaoEnum>
    {
        public NftsVersao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NftsVersao_OnBeforeLoadValues;
        }

        private void NftsVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt on every event, so anything put in InicialValues before this
            // point is discarded.
            InicialValues = new List<TableAdapter>
            {
                new NftsVersao { ID = NftsVersaoEnum.Versao21, Description = "Versão 2.1" },
                new NftsVersao { ID = NftsVersaoEnum.Versao24, Description = "Versão 2.4" },
                new NftsVersao { ID = NftsVersaoEnum.Versao28, Description = "Versão 2.8" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "NftsVersao";
        }
    }
}
