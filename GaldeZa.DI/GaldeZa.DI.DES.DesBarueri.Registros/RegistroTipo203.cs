/*
 * Writes one line of record type 203 for each entry movement in the repository, stating where the
 * service was provided. Three field objects are registered once in the constructor, overwritten
 * for each movement, and serialized by AppendLine, the same as in the other movement records.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo203 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _localPrestacaoServico = new NumericoDes("LocalPrestacaoServico", 1, true, true);
        private readonly NumericoDes _localPrestDifTomador = new NumericoDes("LocalPrestDifTomador", 1, true, true);
        private readonly NumericoDes _servicoPrestadoViaPublica = new NumericoDes("ServicoPrestadoViaPublica", 1, true, true);

        public RegistroTipo203(IDesBarueriRepository desBarueriRepository) : base("203")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_localPrestacaoServico);
            AddField(_localPrestDifTomador);
            AddField(_servicoPrestadoViaPublica);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var ExtencoesSettings = new ExtensoesDesBarueri();
            var estabelecimentos = _desBarueriRepository.Estabelecimentos;
            // Uses the repository's own entry filter, not the movimentos argument.
            var entradas = _desBarueriRepository.Movimentos.SomenteEntradas();
            foreach (Movimento movimento in entradas)
            {
                // Both location flags come from one helper: the first is applied to the
                // destination municipality's IBGE code and the second to the origin municipality's
                // code.
                _localPrestacaoServico.Value = ExtencoesSettings.TributacaodeServicodaNotaBarueri(movimento.MunIBGEDestino);
                _localPrestDifTomador.Value = ExtencoesSettings.TributacaodeServicodaNotaBarueri(movimento.MunIBGEOrigem);
                // Every line gets the same fixed value for the public-road flag.
                _servicoPrestadoViaPublica.Value = "1";
                AppendLine(stringBuilder);
            }
        }
    }
}
