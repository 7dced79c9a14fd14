/*
 * Writes one 0190 unit line per unit of the given establishment. Units come from the store; those
 * with a blank code are skipped and duplicates are collapsed with Distinct. Each remaining unit's
 * code and accent-stripped description are copied into the two fields.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0190 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigo = new Alpha("UNID", 6, false, true, null);
        private readonly Alpha _descricao = new Alpha("DESCR", 255, false, true, null);

        public Registro0190(IContribStore storeContrib) : base("0190")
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
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            // Blank codes are dropped before Distinct, which compares Unidade values by that
            // type's own equality, so units equal under it produce a single line.
            var unidades = _storeContrib.Unidades
                .Where(c => c.EstabelecimentoId == estabelecimento.Codigo)
                .Where(c => !string.IsNullOrWhiteSpace(c.Codigo))
                .Distinct();

            foreach (Unidade unidade in unidades)
            {
                _codigo.Value = unidade.Codigo;
                _descricao.Value = unidade.Descricao.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
