/*
 * Supplies the fixed set of purpose values for the RessarcimentoICMSADRCSTFinalidade table. The
 * constructor binds the domain to Definition.TableName and subscribes a handler to
 * OnBeforeLoadValues, and that handler fills InicialValues with two entries.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoICMSADRCSTFinalidade : TableAdapterDomain<RessarcimentoICMSADRCSTFinalidadeEnum>
    {
        public RessarcimentoICMSADRCSTFinalidade() : base(Definition.TableName)
        {
            OnBeforeLoadValues += RessarcimentoICMSADRCSTFinalidade_OnBeforeLoadValues;
        }

        private void RessarcimentoICMSADRCSTFinalidade_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each raise of the event builds a new list, replacing the old one. Each Description
            // begins with a two-digit code followed by the name of its enum member.
            InicialValues = new List<TableAdapter>
            {
                 new RessarcimentoICMSADRCSTFinalidade { ID = RessarcimentoICMSADRCSTFinalidadeEnum.ArquivoOriginal, Description = "01 - Arquivo Original" },
                 new RessarcimentoICMSADRCSTFinalidade { ID = RessarcimentoICMSADRCSTFinalidadeEnum.ArquivoSubstituto, Description = "02 - Arquivo Substituto" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSADRCSTFinalidade";
        }
    }
}
