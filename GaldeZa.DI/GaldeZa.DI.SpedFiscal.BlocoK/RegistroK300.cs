/*
 * Writes one K300 line per joint-production entry in the fiscal store's BlocoK period. After each
 * line, every child record is asked to write lines for that same entry, and the entry object
 * itself is passed as the parent key.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK300 : Registro
    {
        private IFiscalStore _fiscalStore;
        private List<IRegistroFilho> _registrosFilhos;
        
        private readonly NumericoData _dataProd = new NumericoData("DT_PROD", isMandatory: true);

        public RegistroK300(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("K300")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;

            // Children go both into the base Registros collection and into _registrosFilhos, which
            // drives the loop for each entry.
            _registrosFilhos.ForEach(c => Registros.Add(c));

            AddField();
        }
        
        private void AddField()
        {
            AddField(_dataProd);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var blocosk300 = _fiscalStore.BlocoKPeriodo.BlocoK300ProducaoConjuntaPorTerceirosList;
            foreach (var bloco in blocosk300)
            {
                _dataProd.Value = bloco.DataProducao;
                
                AppendLine(stringBuilder);
                
                // The cast to IRegistro selects the parent-key Append overload, where K301 and
                // K302 take the entry from the first key and read their own lists.
                foreach (var registroFilho in _registrosFilhos)
                {
                    ((IRegistro)registroFilho).Append(stringBuilder, bloco);
                }
            }
        }
    }
}
