/*
 * Writes one record line per distinct CFOP among the store's entry movements, with code 0120
 * passed to the base record type. The constructor registers the fields and fixes the identifier at
 * 2. Each group then overwrites the CFOP and the seven summed amounts on the same shared field
 * objects before AppendLine is called, so one group's values are replaced by the next rather than
 * accumulated.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.MySped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroEntradas : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true, 0);
        readonly NumericoGiaSp _cfop = new NumericoGiaSp("Cfop", 4, true, true, 0);
        readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("valorContabil", 15, true, true, 2);
        readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 15, true, true, 2);
        readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("valorIcms", 15, true, true, 2);
        readonly NumericoGiaSp _valorIsentas = new NumericoGiaSp("valorIsentas", 15, true, true, 2);
        readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("valorOutras", 15, true, true, 2);
        readonly NumericoGiaSp _valorBaseSt = new NumericoGiaSp("valorBaseSt", 15, true, true, 2);
        readonly NumericoGiaSp _valorSt = new NumericoGiaSp("valorSt", 15, true, true, 2);
        readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 717, false, false, null);

        public RegistroEntradas(IGiaRjStore giaRjStore)
            : base("0120")
        {
            _giaRjStore = giaRjStore;
            AddFields();
            // Append never changes the identifier, so every emitted line carries 2.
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

        public override void Append(IStringBuilder stringBuilder)
        {

        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            // Movements are read from the store, filtered by SomenteEntradas, and grouped by Cfop
            // in first-seen order. For example, two movements with Cfop 1102 yield one line whose
            // amounts are their sums. An empty result writes nothing.
            foreach (var grupo in _giaRjStore.Movimentos.SomenteEntradas().GroupBy(c => c.Cfop))
            {
                _cfop.Value = grupo.Key;
                _valorContabil.Value = grupo.Sum(c => c.ValorContabil);
                _baseIcms.Value = grupo.Sum(c => c.BaseIcms);
                _valorIcms.Value = grupo.Sum(c => c.ValorIcms);
                _valorIsentas.Value = grupo.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = grupo.Sum(c => c.ValorIcmsOutras);
                _valorBaseSt.Value = grupo.Sum(c => c.BaseIcmsSt);
                _valorSt.Value = grupo.Sum(c => c.ValorIcmsSt);
                // Runs only after all of this group's fields are assigned, so the line holds just
                // this CFOP's totals.
                AppendLine(stringBuilder, null);
            }
        }
    }
}
