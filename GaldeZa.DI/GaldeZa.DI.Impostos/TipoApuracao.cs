/*
 * Domain table of IndTipoApuracaoEnum values whose seed rows are supplied on the
 * OnBeforeLoadValues event.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Impostos
{
    public class TipoApuracao : Obberel.DI.TableAdapterDomain<IndTipoApuracaoEnum>
    {
        public TipoApuracao()
            : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoApuracaoEnum_OnBeforeLoadValues;
        }

        private void TipoApuracaoEnum_OnBeforeLoadValues(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            // Builds a new list of four rows, one per enum member listed, each time the event
            // fires, replacing any earlier InicialValues.
            base.InicialValues = new List<Obberel.DI.TableAdapter>()
            {
                new TipoApuracao(){ID = IndTipoApuracaoEnum.NaoDefinido, Description = "Não definido"},
                new TipoApuracao(){ID = IndTipoApuracaoEnum.Interna, Description = "Interna"},
                new TipoApuracao(){ID = IndTipoApuracaoEnum.Interestadual, Description = "Interestadual"},
                new TipoApuracao(){ID = IndTipoApuracaoEnum.Exterior, Description = "Exterior"}
            };
        }

        /// <summary>
        /// Chains to this() so the copy also subscribes the seeding handler before CopyBy fills its
        /// values.
        /// </summary>
        public TipoApuracao(TipoApuracao tipoApuracao)
            : this()
        {
            base.CopyBy<TipoApuracao>(tipoApuracao);
        }

        public struct Definition
        {
            public static readonly string TableName = "IndTipoApuracaoEnum";
        }
    }
}
