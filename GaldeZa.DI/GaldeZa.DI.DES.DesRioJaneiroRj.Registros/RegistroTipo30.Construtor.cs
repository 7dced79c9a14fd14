/*
 * Constructs the record with type code "30" and registers its fields through AddFields right away.
 */
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    public partial class RegistroTipo30 : RegistroDesRioJaneiroRj, IRegistroMovimentoDesRioJaneiroRj
    {
        public RegistroTipo30(IDesRioJaneiroRjRepository desRioJaneiroRjRepository) : base("30")
        {
            AddFields();
        }
    }


}
