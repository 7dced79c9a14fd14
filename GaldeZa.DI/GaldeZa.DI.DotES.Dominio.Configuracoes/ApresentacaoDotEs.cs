/*
 * Pairs each ApresentacaoDotEsEnum member with its display text from ConstantesDotES in one static
 * dictionary, for turning a submission type into a label.
 */
using System.Collections.Generic;
using GaldeZa.DI.DotES.Dominio.Auxiliares;

namespace GaldeZa.DI.DotES.Dominio.Configuracoes
{
    public class ApresentacaoDotEs
    {
        /// <summary>
        /// The indexer throws KeyNotFoundException for any enum value that has no entry here. The
        /// field is not readonly, so callers can replace the whole dictionary.
        /// </summary>
        public static Dictionary<ApresentacaoDotEsEnum, string>
            ValoresApresentacao = new Dictionary<ApresentacaoDotEsEnum, string>
            {
                { ApresentacaoDotEsEnum.NormalDentroPrazo, ConstantesDotES.NORMAL_DENTRO_PRAZO },
                { ApresentacaoDotEsEnum.NormalForaPrazo, ConstantesDotES.NORMAL_FORA_PRAZO },
                { ApresentacaoDotEsEnum.PorRetificacao, ConstantesDotES.POR_RETIFICACAO },
                { ApresentacaoDotEsEnum.PedidoBaixaInscricao, ConstantesDotES.PEDIDO_BAIXA_INSCRICAO },
                { ApresentacaoDotEsEnum.PorTransferenciaMuniciopio, ConstantesDotES.POR_TRANSFERENCIA_MUNICIPIO }
            };
    }
}
