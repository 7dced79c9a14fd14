using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Valores agregados por município que a GIA-SP (DIPAM) e o registro 1400 do SPED Fiscal declaram:
    /// o DIPAM 24 soma as saídas de serviço de comunicação (modelos 21 e 22) por município paulista do destinatário.
    /// </summary>
    public class InformacoesValoresAgregadosServico
    {
        public static readonly string[] ModelosComunicacao = { "21", "22" };

        public List<ValoresAgregados> ObterValoresAgregadosPeloTipo(ValoresAgregadosEnum tipo, List<Movimento> movimentos)
        {
            if (tipo != ValoresAgregadosEnum.DIPAM24 || movimentos == null)
            {
                return new List<ValoresAgregados>();
            }

            return movimentos.SomenteSaidas().SomenteModelos(ModelosComunicacao)
                .Where(c => c.EstadoGIASP == "SP")
                .GroupBy(c => c.CodigoIbgeGIASP)
                .OrderBy(c => c.Key)
                .Select(c => new ValoresAgregados
                {
                    CodigoItemIPM = Consts.COD_DIPAM_24,
                    IndiceParticipacao = Consts.DIPAM_24,
                    Municipio = c.Key,
                    MunicipioGIA = c.Key,
                    Valor = c.Sum(m => m.BaseIcms + m.ValorIcsmIsentas + m.ValorIcmsOutras)
                })
                .ToList();
        }
    }
}
