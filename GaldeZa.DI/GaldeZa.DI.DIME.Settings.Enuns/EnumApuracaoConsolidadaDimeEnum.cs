/*
 * Builds the lookup domain for ApuracaoConsolidadaDimeEnum. The constructor passes the nested
 * table name to the base and subscribes a handler. Whenever the base raises OnBeforeLoadValues,
 * that handler replaces InicialValues with three ID and description pairs.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    /// <summary>
    /// Enums
    /// </summary>
    public class ApuracaoConsolidadaDime : TableAdapterDomain<ApuracaoConsolidadaDimeEnum>
    {

        public ApuracaoConsolidadaDime()
            : base(Definition.TableName)
        {
            // The subscription happens once per instance. Without it, InicialValues is never
            // filled by this class.
            OnBeforeLoadValues += ApuracaoConsolidadaDime_OnBeforeLoadValues;
        }
        
        private void ApuracaoConsolidadaDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is assigned on every raise, so earlier contents are discarded rather than
            // appended to. The entries are themselves instances of this class, used only as ID and
            // description carriers.
            InicialValues = new List<TableAdapter>
            {
                new ApuracaoConsolidadaDime
                {
                    ID = ApuracaoConsolidadaDimeEnum.NaoApuracaoconsolidada,
                    Description = "Não é apuração consolidada"
                },
                new ApuracaoConsolidadaDime
                {
                    ID = ApuracaoConsolidadaDimeEnum.EstabelecimentoConsolidador,
                    Description = "É estabelecimento consolidador"
                },
                new ApuracaoConsolidadaDime
                {
                    ID = ApuracaoConsolidadaDimeEnum.EstabelecimentoConsolidado,
                    Description = "É estabelecimento consolidado"
                },
            };
        }

        /// <summary>
        /// This is nested, so inside this class it shadows the namespace-level Definition declared
        /// alongside EscritaContabilDime.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ApuracaoConsolidadaDimeEnum";
        }
    }



}
