/*
 * Writes one line of record type 204 for each entry movement, holding the address of the service
 * location. Every part of the address is copied from the movement's participant, the same party
 * that record 201 writes as the provider. The fields are registered once in the constructor and
 * refilled for each movement before AppendLine writes them.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo204 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        /// <summary>
        /// Widths: street 100, number 10, complement 20, district 60, city 40, state 2 and postal
        /// code 8, with the postal code as the only numeric field.
        /// </summary>
        private readonly AlphaDes _endLogradouroLocalServico = new AlphaDes("EndLogradouroLocalServico", 100, false, false);
        private readonly AlphaDes _numLogradouroLocalServico = new AlphaDes("NumLogradouroLocalServico", 10, false, false);
        private readonly AlphaDes _complemLogradouroLocalServico = new AlphaDes("ComplemLogradouroLocalServico", 20, false, false);
        private readonly AlphaDes _bairroLogradouroLocalServico = new AlphaDes("BairroLogradouroLocalServico", 60, false, false);
        private readonly AlphaDes _cidadeLogradouroLocalServico = new AlphaDes("CidadeLogradouroLocalServico", 40, false, false);
        private readonly AlphaDes _ufLogradouroLocalServico = new AlphaDes("UFLogradouroLocalServico", 2, false, false);
        private readonly NumericoDes _cepLogradouroLocalServico = new NumericoDes("CEPLogradouroLocalServico", 8, true, true);
        public RegistroTipo204(IDesBarueriRepository desBarueriRepository) : base("204")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }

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
            var estabelecimentos = _desBarueriRepository.Estabelecimentos;
            // Records 201, 203 and 204 each run this same repository query. As long as it returns
            // the same order, the nth line of each record describes the same movement.
            var entradas = _desBarueriRepository.Movimentos.SomenteEntradas();
            foreach (Movimento movimento in entradas)
            {
                // Street, complement, district and city pass through NoAccents; number, state and
                // postal code are copied as they are.
                _endLogradouroLocalServico.Value = movimento.Participante.Endereco.NoAccents();
                _numLogradouroLocalServico.Value = movimento.Participante.Numero;
                _complemLogradouroLocalServico.Value = movimento.Participante.Complemento.NoAccents();
                _bairroLogradouroLocalServico.Value = movimento.Participante.Bairro.NoAccents();
                _cidadeLogradouroLocalServico.Value = movimento.Participante.NomeMunicipio.NoAccents();
                _ufLogradouroLocalServico.Value = movimento.Participante.State;
                // The participant's Cep goes into the 8-wide numeric field.
                _cepLogradouroLocalServico.Value = movimento.Participante.Cep;
                AppendLine(stringBuilder);
            }
        }
    }
}
