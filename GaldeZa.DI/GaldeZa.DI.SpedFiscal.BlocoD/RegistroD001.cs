/*
 * Writes the block D opening line, whose movement indicator is 0 when the store holds at least one
 * movimento of a block D model and 1 otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD001 : RegistroAbertura
    {
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private readonly IFiscalStore _fiscalStore;

        public RegistroD001(IFiscalStore fiscalStore) : base("D001")
        {
            _fiscalStore = fiscalStore;
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var temMovimentos = _fiscalStore.Movimentos.SomenteModelos(BlocoD.ModelosBlocoD).Any();

            AppendLineIndicadorMovimento(stringBuilder, (short)(temMovimentos ? 0 : 1));

            // With no such movimentos only the opening line is written and the registers in
            // Registros are skipped.
            if (!temMovimentos)
                return;

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}
