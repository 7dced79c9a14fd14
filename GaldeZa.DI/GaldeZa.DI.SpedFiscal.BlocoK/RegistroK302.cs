/*
 * Mirrors K301 for consumed inputs: the parent-key overload takes a
 * BlocoK300ProducaoConjuntaPorTerceiros from the first key and writes one K302 line per entry in
 * its BlocoK302InsumosConsumidos.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK302 : Registro, IRegistroFilho
    {
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _quantidade = new Numerico("QTD", 18, isMandatory: true, scale: 6);
        
        public RegistroK302() : base("K302")
        {
            AddField(_codItem);
            AddField(_quantidade);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var blocoK300 = chaveRegistroSuperior.FirstOrDefault() as BlocoK300ProducaoConjuntaPorTerceiros;
            // A missing or differently typed first key returns without writing, so K300 can call
            // every child with the same argument.
            if (blocoK300 is null) return;

            Append(stringBuilder, blocoK300.BlocoK302InsumosConsumidos);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (dynamic registro in registros)
            {
                var ietm = (BlocoK302InsumoConsumido)registro;
                
                _codItem.Value = ietm.ItemCode;
                // QTD is declared mandatory with scale 6, and Quantidade is assigned as is, zero
                // included, unlike the zero-to-null handling in the correction records.
                _quantidade.Value = ietm.Quantidade;

                AppendLine(stringBuilder);
            }
        }
    }
}
