/*
 * Writes K301 lines, one per produced item, under a K300 entry: the parent-key overload unwraps
 * the entry and passes its BlocoK301ItensProduzidos to the collection overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK301 : Registro, IRegistroFilho
    {
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _quantidade = new Numerico("QTD", 18, isMandatory: true, scale: 6);
        
        public RegistroK301() : base("K301")
        {
            AddField();
        }
        
        private void AddField()
        {
            AddField(_codItem);
            AddField(_quantidade);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first key counts: if the key array is empty or its first key is of another
            // type, the as-cast yields null and nothing is written.
            var blocoK3003 = chaveRegistroSuperior.FirstOrDefault() as BlocoK300ProducaoConjuntaPorTerceiros;
            if (blocoK3003 is null) return;

            Append(stringBuilder, blocoK3003.BlocoK301ItensProduzidos);
        }
        
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (dynamic registro in registros)
            {
                // Each item is converted to BlocoK301ItemProduzido, so an item of any other type
                // fails at run time.
                var ietm = (BlocoK301ItemProduzido)registro;
                
                _codItem.Value = ietm.ItemCode;
                _quantidade.Value = ietm.Quantidade;

                AppendLine(stringBuilder);
            }
        }
    }
}
