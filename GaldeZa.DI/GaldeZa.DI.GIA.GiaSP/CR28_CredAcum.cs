/*
 * Writes the type 28 lines beneath an occurrence line. It writes one line per adjustment for a
 * code in CodigosSubItemCr28, each with that adjustment's CodigoAutorizacao and Valor.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR28_CredAcum : RegistroGiaSp, IRegistroSubItemGia
    {
        private IParametroGiaSP _parametroGiaSp;
        
        private readonly AlphaGiaSp _codigoAutorizacao = new AlphaGiaSp("CodAutorizacao", 12);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        public CR28_CredAcum(IParametroGiaSP parametroGiaSp) : base("28")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoAutorizacao);
            AddField(_valor);
        }

        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
        }

        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, int pCodigoSubItem)
        {
            // Unlike types 25 and 26, no regime check applies here; only the code list controls
            // output.
            if (!ConstsGiaSp.CodigosSubItemCr28.Contains(pCodigoSubItem))
            {
                return;
            }

            var ajustesCr28 = _parametroGiaSp.GiaCodigosSubItems.Where(a => ConstsGiaSp.CodigosSubItemCr28.Any(c => a.SequencialOcorrencia == c)).ToList();
            // Keeps the adjustments for this exact code, provided some sub-item carries it. The
            // query is left lazy, so Any and the loop below each evaluate it over the source
            // collections.
            var ajustes = _parametroGiaSp.AjusteApuracaoMovimentos.Where(c => c.GIA == pCodigoSubItem).Where(m => ajustesCr28.Any(a => a.SequencialOcorrencia == m.GIA));

            if (!ajustes.Any())
            {
                return;
            }

            foreach (var ajuste in ajustes)
            {
                _codigoAutorizacao.Value = ajuste.CodigoAutorizacao;
                _valor.Value = ajuste.Valor;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
