/*
 * Writes one 0400 line per operation nature registered for the current establishment, with the
 * code and the accent-free description. The two-argument Append must run first, because it stores
 * the establishment that the override's filter reads. The same regime check as 0190 and 0200 skips
 * the record entirely.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Services.Interfaces.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0400 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigo
            = new Alpha("COD_NAT", 10, false, true);
        private readonly Alpha _descricao
            = new Alpha("DESCR_NAT", 255, false, true);
        private Estabelecimento _estabelecimento;

        public Registro0400(IContribStore storeContrib)
            : base("0400")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the exact combination of cumulative incidence, consolidated cash regime and
            // composition by clients suppresses the record.
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                  && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada
                  && _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes)
                return;
            // The filter matches on EstabecimentoId against the stored establishment's code, and
            // runs lazily inside the foreach.
            var naturezas = _storeContrib.NaturezasOperacoes
                .Where(c => c.EstabecimentoId == _estabelecimento.Codigo);
            foreach (var natureza in naturezas)
            {
                _codigo.Value = natureza.Codigo;
                _descricao.Value = natureza.Descricao.NoAccents();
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
