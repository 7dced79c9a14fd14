/*
 * Builds record type 0130, writing one line per CFOP with the totals of the exit movements held in
 * the store. The constructor registers the fields in layout order and sets the identifier to 2.
 * Append then reuses the same field objects and overwrites every varying value before each
 * AppendLine, so each line carries only its own group's totals.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroSaidas : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true);
        private readonly NumericoGiaSp _cfop = new NumericoGiaSp("Cfop", 4, true);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("valorContabil", 15, true, true, 2);
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 15, true, true, 2);
        private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("valorIcms", 15, true, true, 2);
        private readonly NumericoGiaSp _valorIsentas = new NumericoGiaSp("valorIsentas", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("valorOutras", 15, true, true, 2);
        private readonly NumericoGiaSp _valorBaseSt = new NumericoGiaSp("valorBaseSt", 15, true, true, 2);
        private readonly NumericoGiaSp _valorSt = new NumericoGiaSp("valorSt", 15, true, true, 2);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 717);

        public RegistroSaidas(IGiaRjStore giaRjStore) : base("0130")
        {
            _giaRjStore = giaRjStore;
            AddFields();

            // Set once here and never touched by Append, so every line of this record carries
            // identifier 2.
            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_cfop);
            AddField(_valorContabil);
            AddField(_baseIcms);
            AddField(_valorIcms);
            AddField(_valorIsentas);
            AddField(_valorOutras);
            AddField(_valorBaseSt);
            AddField(_valorSt);

            AddField(_filler);
        }

        /// <summary>
        /// Reads exits from _giaRjStore.Movimentos rather than from the movimentos argument, so the
        /// list passed in does not affect the output. An empty result yields no groups and writes
        /// no lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var ultimosMovimentos = _giaRjStore.Movimentos.SomenteSaidas();
            // Grouping by CFOP merges all exits that share a code: two exits on CFOP 5102 with
            // valor contábil 100.00 and 50.50 become one line with 150.50. Each tax column is
            // merged the same way.
            var movimentosAVista = ultimosMovimentos.GroupBy(c => c.Cfop);

            foreach (var movimentoAVista in movimentosAVista)
            {
                _cfop.Value = movimentoAVista.Key;
                _valorContabil.Value = movimentoAVista.Sum(c => c.ValorContabil);
                _baseIcms.Value = movimentoAVista.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoAVista.Sum(c => c.ValorIcms);
                _valorIsentas.Value = movimentoAVista.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = movimentoAVista.Sum(c => c.ValorIcmsOutras);
                _valorBaseSt.Value = movimentoAVista.Sum(c => c.BaseIcmsSt);
                _valorSt.Value = movimentoAVista.Sum(c => c.ValorIcmsSt);

                // Writes the current field values as one line, so every sum above must be assigned
                // before this call.
                AppendLine(stringBuilder, null);
            }
        }
    }
}
