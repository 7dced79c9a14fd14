/*
 * Writes one 0190 line per distinct unit of measure for the current establishment, or no lines at
 * all for one particular regime combination. The two-argument Append must be used, because it
 * stores the establishment before the override filters the store's units by it. Units with a blank
 * code are dropped before the lines are written.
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
    internal class Registro0190 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        private readonly Alpha _codigo
            = new Alpha("UNID", 6, false, true);
        private readonly Alpha _descricao
            = new Alpha("DESCR", 255, false, true);

        public Registro0190(IContribStore storeContrib)
            : base("0190")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // All three indicators must match, meaning cumulative incidence, consolidated cash
            // regime and composition by clients. In that case the record writes nothing, and if
            // any one differs, the units are written.
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                   && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada
                   && _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes)
                return;
            // Distinct removes repeated entries as Unidade's own equality defines them, after the
            // blank-code entries are filtered out.
            var unidades = _storeContrib.Unidades
                   .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo)
                   .Where(c => !string.IsNullOrWhiteSpace(c.Codigo)).Distinct();
            foreach (var unidade in unidades)
            {
                SetUnidade(unidade);
                AppendLine(stringBuilder);
            }
        }

        private void SetUnidade(Unidade unidade)
        {
            _codigo.Value = unidade.Codigo;
            _descricao.Value = unidade.Descricao.NoAccents();
        }
    }
}
