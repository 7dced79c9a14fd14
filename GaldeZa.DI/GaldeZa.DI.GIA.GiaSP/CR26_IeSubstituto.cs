/*
 * Writes the type 26 lines beneath an occurrence line, one per matching adjustment. Each line
 * carries Entidade.IE, the adjustment's NumeroDocumento, the DataInicio and DataFinal of the
 * parameters, and the adjustment's own Valor without summing.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR26_IeSubstituto : RegistroGiaSp, IRegistroSubItemGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;

        private readonly NumericoGiaSp _inscricaoEstadualSubstituto = new NumericoGiaSp("IESubstituto", 12, true, true);
        private readonly NumericoGiaSp _notaFiscal = new NumericoGiaSp("NF", 9, true, true);
        private readonly NumericoDataGiaSp _dataInicio = new NumericoDataGiaSp("DataInicio", true, 8);
        private readonly NumericoDataGiaSp _dataFim = new NumericoDataGiaSp("DataFim", true, 8);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        public CR26_IeSubstituto(IParametroGiaSP parametroGiaSp) : base("26")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadualSubstituto);
            AddField(_notaFiscal);
            AddField(_dataInicio);
            AddField(_dataFim);
            AddField(_valor);
        }

        /// <summary>
        /// Writes nothing; output comes only through the code overload.
        /// </summary>
        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
        }

        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, int pCodigoSubItem)
        {
            // Skips the SimplesSt regime and any code not in CodigosSubItemCr26.
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
            {
                return;
            }

            if (!ConstsGiaSp.CodigosSubItemCr26.Contains(pCodigoSubItem))
            {
                return;
            }

            var ajustesCr26 = _parametroGiaSp.GiaCodigosSubItems.Where(a => a.SequencialOcorrencia == pCodigoSubItem).ToList();
            // ajustesCr26 holds only sub-items whose code equals pCodigoSubItem. So this keeps the
            // adjustments whose GIA equals that code, and yields none when no sub-item carries it.
            var ajustes = _parametroGiaSp.AjusteApuracaoMovimentos.Where(m => ajustesCr26.Any(a => a.SequencialOcorrencia == m.GIA)).ToList();

            if (!ajustes.Any())
            {
                return;
            }

            foreach (var ajuste in ajustes)
            {
                // The IE and the dates come from the parameter object, so they are identical on
                // every line. Only NumeroDocumento and Valor vary per adjustment.
                _inscricaoEstadualSubstituto.Value = _parametroGiaSp.Entidade.IE.NoSimbols();
                _notaFiscal.Value = ajuste.NumeroDocumento;
                _dataInicio.Value = _parametroGiaSp.DataInicio;
                _dataFim.Value = _parametroGiaSp.DataFinal;
                _valor.Value = ajuste.Valor;

                AppendLine(stringBuilder);
            }
        }
    }
}
