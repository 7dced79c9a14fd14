/*
 * Writes A110 lines, one per distinct Oberservacao among the movements handed in, with the
 * matching complementary information code and its text passed through NoAccents.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA110 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly IContribStore _contribStore;

        private readonly Campos.Alpha _codigo =
            new Campos.Alpha("COD_INF", 6, false, true);

        private readonly Campos.Alpha _txtComplementar =
            new Campos.Alpha("TXT_COMPL", 255);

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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The override reads _movimentos, so this overload must run first. Before any call
            // _movimentos is null and GroupBy would throw ArgumentNullException.
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var infoCompelmentar in _movimentos.GroupBy(c => c.Oberservacao))
            {
                var inforComplementar =
                    _contribStore.InformacoesComplementares.SingleOrDefault(c => c.Codigo == infoCompelmentar.Key);

                if (inforComplementar != null)
                {
                    // Both fields are shared across lines and are reassigned for every line
                    // emitted.
                    _codigo.Value = inforComplementar.Codigo;
                    _txtComplementar.Value = inforComplementar.Texto.NoAccents();
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
