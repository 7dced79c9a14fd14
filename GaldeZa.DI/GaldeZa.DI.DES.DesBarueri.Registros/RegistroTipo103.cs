/*
 * Writes type "103" lines made of three one-digit-declared numeric fields, one line per movement
 * kept by SomenteSaidas. The fields are registered once in the constructor. Append reads the
 * movements from the repository instead of its movimentos argument, so the number of lines follows
 * the repository's data.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo103 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _localPrestacaoServico = new NumericoDes("LocalPrestacaoServico", 1, true, true);
        private readonly NumericoDes _localPrestDifTomador = new NumericoDes("LocalPrestDifTomador", 1, true, true);
        private readonly NumericoDes _servicoPrestadoViaPublica = new NumericoDes("ServicoPrestadoViaPublica", 1, true, true);
        public RegistroTipo103(IDesBarueriRepository desBarueriRepository) : base("103")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }

        /// <summary>
        /// Fields are registered in this sequence, so the base record holds them in the same order
        /// they are listed here.
        /// </summary>
        private void AddFields()
        {
            AddField(_localPrestacaoServico);
            AddField(_localPrestDifTomador);
            AddField(_servicoPrestadoViaPublica);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var extensoes = new ExtensoesDesBarueri();

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            // The movimentos argument is not consulted here, so a parent passing a filtered or
            // empty list does not change how many lines appear. The count depends only on
            // _desBarueriRepository.Movimentos.
            var registrosSaida = _desBarueriRepository.Movimentos.SomenteSaidas();
            foreach (var movimento in registrosSaida)
            {
                AppendLine(stringBuilder);
            }
        }
    }
}
