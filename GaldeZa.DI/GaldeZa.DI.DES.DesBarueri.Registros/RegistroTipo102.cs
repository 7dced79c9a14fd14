/*
 * Writes one type "102" line per movement that SomenteSaidas keeps from the list given by the
 * parent record. The two fields are registered once in the constructor. A parent iterating its
 * IRegistroMovimentoDesBarueri children calls Append with the movements and Contador already set.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo102 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _CodDoMotivoCancelamento = new NumericoDes("CodDoMotivoCancelamento", 3, true, true);
        private readonly AlphaDes _descricaoDoCancelamento = new AlphaDes("DescricaoDoCancelamento", 200, isfixed: false);
        public RegistroTipo102(IDesBarueriRepository desBarueriRepository) : base("102")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_CodDoMotivoCancelamento);
            AddField(_descricaoDoCancelamento);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var extensoes = new ExtensoesDesBarueri();

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            // Only movements kept by SomenteSaidas produce a line, one each, so an empty list or
            // one that SomenteSaidas filters down to nothing writes no line at all.
            var registrosSaida = movimentos.SomenteSaidas();
            foreach (var movimento in registrosSaida)
            {
                AppendLine(stringBuilder);
            }
        }
    }
}
