/*
 * Domain table of restitution codes, keyed by RessarcimentoStCodigoRestituicaoEnum and seeded with
 * three fixed entries. The constructor hooks a handler that fills InicialValues just before the
 * base class loads its values.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.RessarcimentoSt
{
    public class RessarcimentoStCodigoRestituicao : TableAdapterDomain<RessarcimentoStCodigoRestituicaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoStCodigoRestituicao";
        }

        public RessarcimentoStCodigoRestituicao()
            : base(Definition.TableName)
        {
            // The subscription is made in the constructor, so every instance, including each seed
            // row built below, gets its own handler.
            OnBeforeLoadValues += RessarcimentoStCodigoRestituicao_OnBeforeLoadValues;
        }
        
        void RessarcimentoStCodigoRestituicao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt on every load event with three entries: direct sender, indirect
            // sender and the declarant itself.
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoStCodigoRestituicao {ID = RessarcimentoStCodigoRestituicaoEnum.RemetenteDireto, Description = "Remetente Direto"},
                new RessarcimentoStCodigoRestituicao {ID = RessarcimentoStCodigoRestituicaoEnum.RemetenteIndireto, Description = "Remetente Indireto"},
                new RessarcimentoStCodigoRestituicao {ID = RessarcimentoStCodigoRestituicaoEnum.ProprioDeclarante, Description = "Proprio Declarente"}
            };
        }
    }
}
