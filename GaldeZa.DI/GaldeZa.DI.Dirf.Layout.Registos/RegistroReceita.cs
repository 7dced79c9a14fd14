/*
 * Writes one "IDREC" line for each revenue code found in the store's movements and, after each
 * line, hands that code's movements to every child record. The movements first pass through
 * SomenteSemReceitasExterior with DirfConstantes.ReceitasExterior, and are then grouped by
 * CodigoReceita and sorted by it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroReceita : RegistroDirf, IRegistroMovimentoDirf
    {
        private readonly IDirfStore _dirfStore;

        private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;

        private readonly Alpha _receita = new("IDREC", 5, false, false);

        private readonly Alpha _codigoReceita = new ("Codigo da Receita", 4, false, false);

        public RegistroReceita(IDirfStore dirfStore, List<IRegistroMovimentoDirf> registroMovimentoDirfs)
        {
            _dirfStore = dirfStore;
            _registroMovimentoDirfs = registroMovimentoDirfs;

            AddField(_receita);
            AddField(_codigoReceita);

            _receita.Value = "IDREC";

            // The same children are also registered with the base through AddRecords.
            AddRecords(registroMovimentoDirfs.ToList<IRegistroDirf>());
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (var receitas in (_dirfStore.Movimentos.SomenteSemReceitasExterior(DirfConstantes.ReceitasExterior).GroupBy(c => new { c.CodigoReceita })).OrderBy(c => c.Key.CodigoReceita).ToList())
            {
                // The code is stripped of symbols and spaces before it fills the four-character
                // field.
                _codigoReceita.Value = receitas.Key.CodigoReceita.NoSimbols().NoSpaces();

                var receita = receitas.ToList();

                AppendLine(stringBuilder);

                foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
                {
                    registroMovimentoDirf.Append(stringBuilder, receita);
                }
            }
        }

        /// <summary>
        /// The incoming list is ignored, and the movements are always read again from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {

        }
    }
}
