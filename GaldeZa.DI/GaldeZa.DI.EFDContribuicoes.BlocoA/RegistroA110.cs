/*
 * Writes A110 lines for those movements of the parent A100 document that carry observations.
 * Movements are grouped by entity and treated observation text, and each group is matched to the
 * store's InformacoesComplementares by establishment and text. Every match emits one line carrying
 * its code.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA110 : Registro
    {
        #region Attributes

        private readonly IContribStore _contribStore;

        private readonly Alpha _codigo = new Alpha("COD_INF", 6, false, true);
        private readonly Alpha _txtComplementar = new Alpha("TXT_COMPL", 255);

        #endregion

        #region Constructor

        public RegistroA110(IContribStore contribStore) : base("A110")
        {
            _contribStore = contribStore;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_codigo);
            AddField(_txtComplementar);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComObservacoes();

            var movimentosAgrupados = movimentos.GroupBy(c => new
            {
                c.Entidade,

                Texto = c.ObservacaoComplementar.ObservacaoTratada()
            });

            // Returning here skips the join when no movement has an observation.
            if (!movimentosAgrupados.Any())
            {
                return;
            }

            // This is an inner join: a group with no matching complementary information emits
            // nothing, and a group matching several entries emits one line per entry.
            var ba = movimentosAgrupados
                .Join(_contribStore.InformacoesComplementares, x => new { Entidade = x.Key.Entidade, Texto = x.Key.Texto },
                 d => new { Entidade = d.EstabelecimentoId, d.Texto }, (movimenot, processo) => processo);

            foreach (var processo in ba)
            {
                _codigo.Value = processo.Codigo;

                // TXT_COMPL is always written empty, so only COD_INF carries the matched entry.
                _txtComplementar.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }
    }
}
