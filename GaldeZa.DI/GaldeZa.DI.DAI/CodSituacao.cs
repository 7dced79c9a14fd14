/*
 * Defines the situação code domain over the CodSituacao table. Each time the base raises
 * OnBeforeLoadValues, it supplies Construido and NaoConstruido with their display descriptions as
 * InicialValues.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAI
{
    public class CodSituacao : TableAdapterDomain<CodSituacaoEnum>
    {
        public CodSituacao() : base(Definition.TableName)
        {
            // The handler is subscribed in the constructor, so each instance answers its own
            // OnBeforeLoadValues event.
            OnBeforeLoadValues += CodSituacao_OnBeforeLoadValues;
        }
        private void CodSituacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new CodSituacao {ID = CodSituacaoEnum.Construido,Description = "CONSTRUÍDO"},
                new CodSituacao {ID = CodSituacaoEnum.NaoConstruido,Description = "NÃO CONSTRUÍDO"},
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "CodSituacao";
        }
    }


}
