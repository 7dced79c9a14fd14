/*
 * Supplies three choices for a stored tax value (keep, round or truncate) as a TableAdapterDomain
 * keyed by EcfTipoImpostoEnum. The constructor hooks OnBeforeLoadValues so the three entries are
 * set into InicialValues when the base fires that event.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Collections.Generic;
    using Obberel.DI;

    public class EcfTipoImposto : TableAdapterDomain<EcfTipoImpostoEnum>
    {
        public EcfTipoImposto()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += EcfTipoImposto_OnBeforeLoadValues;
        }

        void EcfTipoImposto_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // None means keeping the database value as it is; it is not an empty choice.
            InicialValues = new List<TableAdapter>
            {
                new EcfTipoImposto { ID = EcfTipoImpostoEnum.None,      Description = "Manter valor do Banco de Dados"},
                new EcfTipoImposto { ID = EcfTipoImpostoEnum.Round,     Description = "Arredondar valor do Banco de Dados"},
                new EcfTipoImposto { ID = EcfTipoImpostoEnum.Truncate,  Description = "Truncar valor do Banco de Dados"}
            };
        }

        public struct Definition
        {
            public readonly static string TableName = "EcfTipoImposto";
        }
    }
}
