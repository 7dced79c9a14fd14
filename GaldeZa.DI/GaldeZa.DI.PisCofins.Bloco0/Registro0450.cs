/*
 * Writes one 0450 line per complementary information entry of the current establishment. Unlike
 * 0190, 0200 and 0400, it has no regime check, so entries are written whenever they exist. The
 * establishment comes from the two-argument Append, which must run before the override.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Services.Interfaces.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    internal class Registro0450 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigo
            = new Alpha("COD_INF", 6, false, true);
        private readonly Alpha _texto
            = new Alpha("TXT", 255, false, true);
        private Estabelecimento _estabelecimento;

        public Registro0450(IContribStore storeContrib)
            : base("0450")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_texto);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var informacoesComplementares = _storeContrib.InformacoesComplementares
                .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo);
            foreach (var informacaoComplementar in informacoesComplementares)
            {
                _codigo.Value = informacaoComplementar.Codigo;
                // The text loses its accents and then its leading and trailing white space. For
                // example, "  Informação " becomes "Informacao".
                _texto.Value = informacaoComplementar.Texto.NoAccents().TrimStart().TrimEnd();
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
