/*
 * Supplies the "PerfilSpedFiscal" domain table keyed by PerfilSpedFiscalEnum. On
 * OnBeforeLoadValues the handler sets InicialValues to three fixed entries, profiles A, B and C.
 */
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class PerfilSpedFiscal : TableAdapterDomain<PerfilSpedFiscalEnum>
    {
        public PerfilSpedFiscal() : base(Definition.TableName)
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each call replaces InicialValues with a new three-entry list.
        /// </summary>
        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
               new PerfilSpedFiscal(){ID = PerfilSpedFiscalEnum.perfilA,Description = "Perfil A"},
               new PerfilSpedFiscal(){ID = PerfilSpedFiscalEnum.perfilB,Description = "Perfil B"},
               new PerfilSpedFiscal(){ID = PerfilSpedFiscalEnum.perfilC,Description = "Perfil C"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "PerfilSpedFiscal";
        }
    }
}
