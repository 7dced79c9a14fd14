/*
 * Writes a record of type "100" holding a single text field, then the movement records grouped
 * under it. Construction registers the field and the child records. Append writes this record's
 * line first, then passes the repository's movements and the shared Contador through each child in
 * turn.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo100 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly List<IRegistroMovimentoDesBarueri> _registroMovimentos;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly AlphaDes _tipoDoServico = new AlphaDes("TipoDoServico", 16, isfixed: false);
        public RegistroTipo100(IDesBarueriRepository desBarueriRepository, List<IRegistroMovimentoDesBarueri> registroMovimentos) : base("100")
        {
            _desBarueriRepository = desBarueriRepository;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_tipoDoServico);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Dados
            var movimentos = _desBarueriRepository.Movimentos;

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            // This record's line goes out before any child writes, so it always comes ahead of the
            // lines its children produce.
            AppendLine(stringBuilder);

            // Contador is handed to each child and read back after it writes, so counting carries
            // from child to child and back to this record.
            foreach (var registro in _registroMovimentos)
            {
                registro.Contador = this.Contador;
                registro.Append(stringBuilder, movimentos);
                this.Contador = registro.Contador;
            }
        }
    }
}
