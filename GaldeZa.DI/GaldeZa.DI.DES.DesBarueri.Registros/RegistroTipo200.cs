/*
 * Builds the fixed 200 record of the Barueri declaration and drives its child movement records.
 * After the record code, its only written field is the fixed service-type text. On Append it
 * writes its own line, then lets each child write its lines while passing a shared line counter
 * from one child to the next.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    /// <summary>
    /// Registro fixo 
    /// </summary>
    public class RegistroTipo200 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly List<IRegistroMovimentoDesBarueri> _registroMovimentos;

        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly AlphaDes _tipoDoServico = new AlphaDes("TipoDoServico", 14);

        /// <summary>
        /// The children are kept for writing and also registered through AddRecords, so the base
        /// GetSum counts their lines along with this record's own.
        /// </summary>
        public RegistroTipo200(IDesBarueriRepository desBarueriRepository, List<IRegistroMovimentoDesBarueri> registroMovimentos) : base("200")
        {
            _desBarueriRepository = desBarueriRepository;
            _registroMovimentos = registroMovimentos;
            AddFields();
            SetCamposFixos();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tipoDoServico.Value = "SERVIÇO TOMADO";
        }

        private void AddFields()
        {
            AddField(_tipoDoServico);
        }


        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _desBarueriRepository.Movimentos;
            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            AppendLine(stringBuilder);

            foreach (var registroMovimento in _registroMovimentos)
            {
                // Each child starts from the current Contador and hands back its updated value, so
                // numbering carries on across children in list order: whatever value the first
                // child leaves becomes the starting value of the second.
                registroMovimento.Contador = Contador;
                registroMovimento.Append(stringBuilder,movimentos);
                Contador = registroMovimento.Contador;
            }
        }

    }


}
