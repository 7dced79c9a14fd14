/*
 * Writes the G block opening record. When the fiscal store's BlocoG flag is set, it emits the
 * movement indicator 0 and then has each child record append itself. Otherwise it emits indicator
 * 1 and writes no child records.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;

        public RegistroG001(IFiscalStore fiscalStore) : base("G001")
        {
            _fiscalStore = fiscalStore;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_fiscalStore.BlocoG)
            {
                AppendLineIndicadorMovimento(stringBuilder, 0);

                foreach (IRegistro registro in Registros)
                {
                    registro.Append(stringBuilder);
                }
            }
            else
            {
                AppendLineIndicadorMovimento(stringBuilder, 1);
            }
        }
    }
}
