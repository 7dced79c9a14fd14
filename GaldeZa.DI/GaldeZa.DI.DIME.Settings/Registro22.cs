/*
 * Writes the entry side of record 22: one line per distinct CFOP among the store's entry
 * movements, with the money columns summed over that CFOP. Nothing is written when the store
 * reports no movement. The ten fields are registered once and overwritten on every loop pass
 * before AppendLine reads them.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro22 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _cfop =
            new NumericoCodigoIdentificacaoDmaBa("CFOP", 5, true);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContabil", 17, false, true, 2);

        private readonly NumericoGiaSp _baseCalculo = new NumericoGiaSp("BaseCalculo", 17, false, true, 2);

        private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("ValorIcms", 17, false, true, 2);
        private readonly NumericoGiaSp _valorIsentas = new NumericoGiaSp("ValorIsentas", 17, false, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("ValorOutras", 17, false, true, 2);

        private readonly NumericoGiaSp _baseIcmsSt = new NumericoGiaSp("BaseIcmsSt", 17, false, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("ValorIcmsSt", 17, false, true, 2);
        private readonly NumericoGiaSp _valorAliquota = new NumericoGiaSp("Aliquota", 17, false, true, 2);


        public Registro22(IDimeStore dimeStore) : base("22")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_cfop);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_valorIcms);
            AddField(_valorIsentas);
            AddField(_valorOutras);
            AddField(_baseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorAliquota);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_dimeStore.NaoPossuiMovimento())
                return;
            
            // An anonymous key with a single Cfop member groups by Cfop value, and OrderBy sorts
            // the lines in ascending CFOP order. For example, entries of 100.00 and 50.50 under
            // one CFOP and 20.00 under another give two lines, with valor contabil 150.50 and
            // 20.00.
            var movimentos = _dimeStore.Movimentos.SomenteEntradas()
                .GroupBy(c => new { c.Cfop })
                .OrderBy(c => c.Key.Cfop)
                .ToList();

            // If no entries remain after the filter, the loop writes no line even though the store
            // reports movement.
            foreach (var move in movimentos)
            {
                // Quadro is "01" on every line of this record, while Registro23 writes "02" for
                // exits.
                _quadro.Value = "01";
                _cfop.Value = move.Key.Cfop;
                _valorContabil.Value = move.Sum(c=>c.ValorContabil);
                _baseCalculo.Value = move.Sum(c=>c.BaseIcms);
                _valorIcms.Value = move.Sum(c=>c.ValorIcms);
                _valorIsentas.Value = move.Sum(c=>c.ValorIcsmIsentas);
                _valorOutras.Value = move.Sum(c=>c.ValorIcmsOutras);
                _baseIcmsSt.Value = move.Sum(c=>c.BaseIcmsSt);
                _valorIcmsSt.Value = move.Sum(c=>c.ValorIcmsSt);
                // The column registered as Aliquota receives the group's summed ValorICMSDif.
                _valorAliquota.Value = move.Sum(c=>c.ValorICMSDif);
                AppendLine(stringBuilder);
            }            
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
