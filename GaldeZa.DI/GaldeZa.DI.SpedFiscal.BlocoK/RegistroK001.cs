/*
 * Writes the K001 opening line with a movement indicator chosen from the store's BlocoK flag. Only
 * when that flag is set does it then append every child record held in the inherited Registros
 * list.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;

        public RegistroK001(IFiscalStore fiscalStore) : base("K001")
        {
            _fiscalStore = fiscalStore;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_fiscalStore.BlocoK)
            {
                AppendLineIndicadorMovimento(stringBuilder, 0);

                foreach (IRegistro registro in Registros)
                {
                    registro.Append(stringBuilder);
                }
            }
            else
            {
                // With the flag off, the indicator is 1 and no child lines follow.
                AppendLineIndicadorMovimento(stringBuilder, 1);
            }
        }
    }
}
