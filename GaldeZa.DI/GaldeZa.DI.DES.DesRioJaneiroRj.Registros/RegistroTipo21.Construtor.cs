/*
 * Constructs the record with type code "21", keeping the repository in a field and then
 * registering the record's fields through AddFields.
 */
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    public partial class RegistroTipo21 : RegistroDesRioJaneiroRj, IRegistroMovimentoDesRioJaneiroRj
    {
        private readonly IDesRioJaneiroRjRepository _desRioJaneiroRjRepository;

        public RegistroTipo21(IDesRioJaneiroRjRepository desRioJaneiroRjRepository) : base("21")
        {
            _desRioJaneiroRjRepository = desRioJaneiroRjRepository;
            AddFields();
        }
    }


}
