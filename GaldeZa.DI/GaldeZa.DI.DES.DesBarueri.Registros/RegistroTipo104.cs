/*
 * Writes type "104" lines built from seven fields: six text fields declared with isfixed false,
 * followed by one numeric field. The fields are registered once in the constructor in the order
 * listed. Append takes its movements from the repository, not from its argument, and writes one
 * line for each movement kept by SomenteSaidas.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo104 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly AlphaDes _endLogradouroLocalServico = new AlphaDes("EndLogradouroLocalServico", 100, isfixed: false);
        private readonly AlphaDes _numLogradouroLocalServico = new AlphaDes("NumLogradouroLocalServico", 10, isfixed: false);
        private readonly AlphaDes _complemLogradouroLocalServico = new AlphaDes("ComplemLogradouroLocalServico", 20, isfixed: false);
        private readonly AlphaDes _bairroLogradouroLocalServico = new AlphaDes("BairroLogradouroLocalServico", 60, isfixed: false);
        private readonly AlphaDes _cidadeLogradouroLocalServico = new AlphaDes("CidadeLogradouroLocalServico", 40, isfixed: false);
        private readonly AlphaDes _ufLogradouroLocalServico = new AlphaDes("UFLogradouroLocalServico", 2, isfixed: false);
        /// <summary>
        /// This is the only numeric field in the record, and it uses the same constructor flags as
        /// the numeric fields of the sibling records.
        /// </summary>
        private readonly NumericoDes _cepLogradouroLocalServico = new NumericoDes("CEPLogradouroLocalServico", 8, true, true);
        public RegistroTipo104(IDesBarueriRepository desBarueriRepository) : base("104")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }
        /// <summary>
        /// Registration order fixes the sequence the base record keeps for these fields, so
        /// reordering these calls reorders the fields it holds.
        /// </summary>
        private void AddFields()
        {
            AddField(_endLogradouroLocalServico);
            AddField(_numLogradouroLocalServico);
            AddField(_complemLogradouroLocalServico);
            AddField(_bairroLogradouroLocalServico);
            AddField(_cidadeLogradouroLocalServico);
            AddField(_ufLogradouroLocalServico);
            AddField(_cepLogradouroLocalServico);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var extensoes = new ExtensoesDesBarueri();

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            // Movements come from _desBarueriRepository.Movimentos, so whatever list the parent
            // passes, the line count equals the number of repository movements that SomenteSaidas
            // keeps. An empty repository writes nothing.
            var registrosSaida = _desBarueriRepository.Movimentos.SomenteSaidas();
            foreach (var movimento in registrosSaida)
            {
                AppendLine(stringBuilder);
            }
        }
    }
}
