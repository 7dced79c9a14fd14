/*
 * Writes the RPDE block for payments to residents abroad. SomenteReceitasExterior narrows the
 * store's movements to the revenue codes in ReceitasExterior, and the result is grouped by code in
 * ascending order. For each group, one RPDE line is written, then every child record writes its
 * output for that group's movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class ResidenteExterior : RegistroDirf, IRegistroMovimentoDirf
    {
        /// <summary>
        /// Codes passed to SomenteReceitasExterior to choose which movements belong in this block.
        /// </summary>
        public static readonly string[] ReceitasExterior = new string[]{"0422", "0473", "0481", "0490", "5192", "5286", "9412", "9427", "9453", "9478"};
        private readonly IDirfStore _dirfStore;
        private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;
        private readonly Alpha _registro;

        public ResidenteExterior(IDirfStore dirfStore, List<IRegistroMovimentoDirf> registroMovimentoDirfs)
        {
            _dirfStore = dirfStore;
            _registroMovimentoDirfs = registroMovimentoDirfs;
            _registro = new Alpha("RPDE", 4, false, false, null);
            AddField(_registro);
            _registro.Value = "RPDE";
            // Besides being kept for the per-group loop, the child records are also registered
            // with the base record.
            AddRecords(registroMovimentoDirfs.ToList<IRegistroDirf>());
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var receitasExterior = _dirfStore.Movimentos.SomenteReceitasExterior(ReceitasExterior)
                .GroupBy(c => new { c.CodigoReceita }).OrderBy(c => c.Key.CodigoReceita).ToList();

            foreach (var movimentosPorReceita in receitasExterior)
            {
                var movimentosDirf = movimentosPorReceita.ToList();

                // The RPDE line is written before its children, so each code group shows up as a
                // header line followed by its detail lines.
                AppendLine(stringBuilder);

                foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
                {
                    registroMovimentoDirf.Append(stringBuilder, movimentosDirf);
                }
            }
        }

        /// <summary>
        /// Ignores the receitas argument; movements always come from the store.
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
