/*
 * Writes the other-credits lines of the DIAP file from the store's apuração adjustments rather
 * than from movements. Adjustment headers are joined to their ICMS entries on ID, and only group
 * "2" is kept. Each adjustment key yields one line, with that key as the code and the sum of its
 * values.
 */
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using System.Collections.Generic;

namespace GaldeZa.DI.DIAP.Registros
{
    public class OutrosCreditos : RegistroDiap, IRegistroMovimentoDiap
    {
        private readonly IStoreDiap _storeDiap;
        private readonly AlphaGiaSp _codigoOutrosCreditos = new AlphaGiaSp("Código de Outros Créditos", 3, false);
        private readonly NumericoGiaSp _valorOutrosCreditos = new NumericoGiaSp("Valor de Outros Créditos", 15, true,true);

        public OutrosCreditos(IStoreDiap storeDiap) : base("DIAPOC")
        {
            _storeDiap = storeDiap;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoOutrosCreditos);
            AddField(_valorOutrosCreditos);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            var grupo =
                (from ap in _storeDiap.AjusteApuracaos
                    join ajustes in _storeDiap.AjusteApuracaoIcms
                        on ap.ID equals ajustes.AjusteApuracao 
                    select new
                    {
                        ajustes.Valor, ap.Grupo, ajustes.AjusteApuracao
                    })
                .Where(c => c.Grupo == "2")
                .Select(c => new { c.Valor, c.Grupo, c.AjusteApuracao });

            // After the filter Grupo is always "2", so the grouping effectively splits by
            // AjusteApuracao. Two entries of 10 and 5 under the same adjustment give one line of
            // 15. If nothing matches, no line is written.
            foreach (var grouping in grupo.GroupBy(c => new { c.Grupo, c.AjusteApuracao }))
            {
                this._codigoOutrosCreditos.Value = grouping.Key.AjusteApuracao;
                this._valorOutrosCreditos.Value = grouping.Sum(c => c.Valor);

                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// The movement list is ignored; the output comes only from the store passed to the
        /// constructor.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Append(stringBuilder);
        }

    }
}
