/*
 * Writes one D010 line per establishment that has D block movements, each followed by that
 * establishment's child records. Establishments are found by taking the distinct entity codes of
 * the movements that match the block's model codes. Only registered establishments with those
 * codes are kept, and they are sorted by code. The single CNPJ field is overwritten before each
 * line, so every line carries the CNPJ of the current establishment.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private static readonly ILog hys = LogFactory.GetLog<RegistroD010>();
        /// <summary>
        /// Fourteen-digit CNPJ, the only field of the line; it is reused for every establishment.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new("CNPJ", 14, true);

        public RegistroD010(IContribStore storeContrib) : base("D010")
        {
            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // GroupBy on Entidade with Select of the key yields each entity code once.
            var codigosDosEstabelcimentos = _storeContrib.Movimentos
                .SomenteModelos(BlocoD.modelosBlocoD)
                .GroupBy(c => c.Entidade)
                .Select(x => x.Key)
                .ToArray();

            // Movement entities with no matching establishment produce no line; the ordering by
            // Codigo fixes the output order.
            var estabelecimentos = _storeContrib
                .Estabelecimentos.Where(x => codigosDosEstabelcimentos.Contains(x.Codigo))
                .OrderBy(x => x.Codigo)
                .ToList();

            foreach (var estabelecimento in estabelecimentos)
            {
                // Zero-based position used only in the log; for three establishments the log shows
                // 0/3, 1/3 and 2/3.
                var indice = estabelecimentos.IndexOf(estabelecimento);

                hys.Info($"[{_registro.Value}] Entidade {estabelecimento.Codigo} [{indice} / {estabelecimentos.Count}]");

                // The CNPJ is resolved through the store from the establishment's own CNPJ value.
                _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelecimento.Cnpj);

                AppendLine(stringBuilder);

                // Each child receives the establishment as its parent key, so its output is
                // limited to that establishment.
                foreach (var reg in Registros)
                {
                    reg.Append(stringBuilder, estabelecimento);
                }
            }
        }
    }
}
