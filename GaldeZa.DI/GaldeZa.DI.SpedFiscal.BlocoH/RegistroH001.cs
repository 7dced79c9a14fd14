/*
 * Writes the H001 opening line: when the store's BlocoH flag is set, the movement indicator is 0
 * and every child record follows it; when the flag is clear, the indicator is 1 and only the
 * opening line is written.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;

        public RegistroH001(IFiscalStore fiscalStore) : base("H001")
        {
            _fiscalStore = fiscalStore;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_fiscalStore.BlocoH)
            {   
                AppendLineIndicadorMovimento(stringBuilder, 0);
                // The children get no key arguments from here, so any data they need must come
                // from their own state.
                foreach (var registro in Registros)
                {
                    registro.Append(stringBuilder);
                }
            } else {
                AppendLineIndicadorMovimento(stringBuilder, 1);
            }
        }
    }
}
