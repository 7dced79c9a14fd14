/*
 * Constructor part of the type "50" movement record: it keeps the repository and registers the
 * record's fields under the code "50".
 */
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    public partial class RegistroTipo50 : RegistroDesRioJaneiroRj, IRegistroMovimentoDesRioJaneiroRj
    {
        private readonly IDesRioJaneiroRjRepository _desRioJaneiroRjRepository;
        public RegistroTipo50(IDesRioJaneiroRjRepository desRioJaneiroRjRepository) : base(registro: "50")
        {
            this._desRioJaneiroRjRepository = desRioJaneiroRjRepository;
            AddFields();
        }
    }
}
