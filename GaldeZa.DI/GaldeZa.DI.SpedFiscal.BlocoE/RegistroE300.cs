/*
 * Writes one E300 line for each distinct UF found in the store's DIFAL and FCP summaries. Each
 * line carries that UF and the store's period start and end dates, and its child records are
 * appended right after it. The fields are reused and overwritten on every pass.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE300 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _uf = new Alpha("UF", 2);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);        

        public RegistroE300(IFiscalStore fiscalStore) : base("E300")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_uf);
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A UF present in both summaries yields only one line, since Union already removes
            // duplicates. If both summaries are empty, nothing is written.
            foreach (var uf in _fiscalStore.ResumoApuracaoDifal.Select(c => c.UF).Union(_fiscalStore.ResumoApuracaoFcp.Select(c => c.UF)).Distinct())
            {
                _uf.Value = uf;
                _dataInicial.Value = _fiscalStore.DataInicio;
                _dataFinal.Value = _fiscalStore.DataFinal;

                AppendLine(stringBuilder);
                // Child records come after their parent line and receive the current UF as the
                // key.
                AppendFilhos(stringBuilder, uf);
            }
        }

        public IList<IRegistroMovimentoRegistroEFilho> RegistroFilhos { get; set; }
    }
}
