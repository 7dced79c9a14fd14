/*
 * Writes the type 25 lines beneath an occurrence line. It writes one line per IECentralizadora
 * value among the matching adjustments, each carrying the summed Valor of its group.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR25_Ies : RegistroGiaSp, IRegistroSubItemGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;

        private readonly NumericoCodigoIdentificacaoGiaSp _inscricaoEstadual = new NumericoCodigoIdentificacaoGiaSp("IE", 12, true);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        public CR25_Ies(IParametroGiaSP parametroGiaSp) : base("25")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_valor);
        }

        /// <summary>
        /// Writes nothing; output comes only from the code overload, which the occurrence register
        /// calls.
        /// </summary>
        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
        }

        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, int pCodigoSubItem)
        {
            // Nothing is written under the SimplesSt regime or for codes outside
            // CodigosSubItemCr25.
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
            {
                return;
            }

            if (!ConstsGiaSp.CodigosSubItemCr25.Contains(pCodigoSubItem))
            {
                return;
            }

            var ajustes = _parametroGiaSp.AjusteApuracaoMovimentos.Where(m => m.GIA == pCodigoSubItem).ToList();

            if (!ajustes.Any())
            {
                return;
            }

            // Adjustments with an empty IECentralizadora share one fixed fallback key. For
            // example, 10 and 5 under A plus 7 with none give two lines: A with 15 and the
            // fallback with 7.
            foreach (var grupo in ajustes.GroupBy(a => !string.IsNullOrEmpty(a.IECentralizadora) ? a.IECentralizadora : "000000000000"))
            {
                _inscricaoEstadual.Value = grupo.Key;
                _valor.Value = grupo.Sum(v => v.Valor);
                AppendLine(stringBuilder);
            }
            
        }
    }
}
