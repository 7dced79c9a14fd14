/*
 * Writes one record 50 line for each entry note linked to a works code. The lines are built from
 * the repository's full Movimentos list, keeping only entries that are not cancelled and have a
 * CodigoObra. The movements are grouped so that one note and works code make one line, and the
 * line's value is the sum of the group. Each line moves the repository's NumeroDaLinha counter up
 * by one before AppendLine writes it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    /// <summary>Registro 50 da DES do Rio de Janeiro: os materiais e subempreitadas incorporados às obras, das notas de entrada com o código da obra.</summary>
    public partial class RegistroTipo50
    {
        private readonly AlphaDes _codigodaObra = new AlphaDes("CodigodaObra", 15);
        private readonly AlphaDes _serieDaNota = new AlphaDes("SerieDaNota", 5);
        private readonly NumericoDes _numerodaNota = new NumericoDes("NumerodaNota", 15, true, true, 0);
        private readonly NumericoDataAnoMesDia _datadeEmissaodaNota = new NumericoDataAnoMesDia("DatadeEmissaodaNota");
        private readonly AlphaDes _tipoCpfOuCnpj = new AlphaDes("TipoCpfOuCnpj", 1);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);
        private readonly NumericoDes _valorDaNota = new NumericoDes("ValorDaNota", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_codigodaObra);
            AddField(_serieDaNota);
            AddField(_numerodaNota);
            AddField(_datadeEmissaodaNota);
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_valorDaNota);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping by DocEntry, CodigoObra, SeriesStr, Serial and DocLanc means that two items
            // of one note with the same works code, worth 300 and 200, become one line of 500. The
            // same note split across two works codes gives two lines.
            foreach (var nota in _desRioJaneiroRjRepository.Movimentos.SomenteEntradas().SomenteNaoCancelados()
                         .Where(m => !string.IsNullOrEmpty(m.CodigoObra)).GroupBy(m => new { m.DocEntry, m.CodigoObra, m.SeriesStr, m.Serial, m.DocLanc }))
            {
                // The supplier comes from the first movement in the group, and an empty
                // Participante is used when that movement has none.
                var fornecedor = nota.First().Participante ?? new Participante();
                _desRioJaneiroRjRepository.NumeroDaLinha++;
                _codigodaObra.Value = nota.Key.CodigoObra;
                _serieDaNota.Value = nota.Key.SeriesStr;
                _numerodaNota.Value = nota.Key.Serial;
                _datadeEmissaodaNota.Value = nota.Key.DocLanc;
                // The type is 1 when the CNPJ is empty, so the CPF is written, and 2 otherwise.
                // Only symbols are stripped from the document number.
                _tipoCpfOuCnpj.Value = string.IsNullOrEmpty(fornecedor.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(fornecedor.Cnpj) ? fornecedor.Cpf.NoSimbols() : fornecedor.Cnpj.NoSimbols();
                _valorDaNota.Value = nota.Sum(m => m.ValorMercadoria);
                AppendLine(stringBuilder);
            }
        }
    }
}
