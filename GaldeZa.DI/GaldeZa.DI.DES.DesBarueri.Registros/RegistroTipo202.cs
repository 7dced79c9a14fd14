/*
 * Writes one type "202" line per movement kept by SomenteEntradas from the list passed in by the
 * parent record. For each movement it sets _prestadorOptSimples to 0 and copies AliqIssValor into
 * _aliquotaSimplesNacional before writing.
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
    public class RegistroTipo202 : RegistroDesBarueri, IRegistroMovimentoDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegistro", 3, true, true);
        private readonly NumericoDes _prestadorOptSimples = new NumericoDes("PrestadorOptSimples", 1, true, true);
        private readonly NumericoDes _aliquotaSimplesNacional = new NumericoDes("AliquitoaSimplesNacional", 4, true, true);
        public RegistroTipo202(IDesBarueriRepository desBarueriRepository) : base("202")
        {
            _desBarueriRepository = desBarueriRepository;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_prestadorOptSimples);
            AddField(_aliquotaSimplesNacional);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var extensoes = new ExtensoesDesBarueri();

            var estabelecimento = _desBarueriRepository.Estabelecimentos;

            var registrosEntrada = movimentos.SomenteEntradas();
            foreach (var movimento in registrosEntrada)
            {
                // The same field objects serve every line, so both values are reassigned inside
                // the loop. Without this, a line would repeat the previous movement's rate.
                // PrestadorOptSimples is written as 0 on every line.
                _prestadorOptSimples.Value = 0;
                _aliquotaSimplesNacional.Value = movimento.AliqIssValor;

                AppendLine(stringBuilder);
            }
        }
    }
}
