/*
 * Builds record type 0230, writing one line per note for the interstate exits that also pass the
 * Zona Franca registration filter. Unlike the other exit records here, Append works on the
 * movimentos argument rather than the store's list, and reads the store only for the entity's
 * Suframa value. Movements are grouped by every note-identifying field, so all items of one note
 * are summed into a single line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroSaidasZFMALC : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true);
        private readonly AlphaGiaSp _localidade = new AlphaGiaSp("cod Localidade", 8, false);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Ser", 3, false);
        private readonly AlphaGiaSp _subSerie = new AlphaGiaSp("Sub", 2, false, false);
        private readonly NumericoGiaSp _numeroNota = new NumericoGiaSp("numero not", 6, true);
        /// <summary>
        /// Counting the final 14 as this field's size, the record's size arguments add up to 841,
        /// like the other records.
        /// </summary>
        private readonly NumericoDataGiaSp _dataEmissao = new NumericoDataGiaSp("Data", true, 14);
        private readonly NumericoGiaSp _valorNotaFiscal = new NumericoGiaSp("Valor da Nota Fiscal", 15, true, true, 2);
        private readonly NumericoGiaSp _valorIsentas = new NumericoGiaSp("Valor de Isentas", 15, true, true, 2);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly AlphaGiaSp _suframa = new AlphaGiaSp("suframa", 9, false);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 740);

        public RegistroSaidasZFMALC(IGiaRjStore giaRjStore) : base("0230")
        {
            _giaRjStore = giaRjStore;
            AddFields();

            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_localidade);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroNota);
            AddField(_dataEmissao);
            AddField(_valorNotaFiscal);
            AddField(_valorIsentas);
            AddField(_cnpj);
            AddField(_suframa);

            AddField(_filler);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The two filters apply in sequence: a movement must be an interstate exit and must
            // also pass the Zona Franca registration filter. When none passes, no line is written.
            var ultimosMovimentos = movimentos.SomenteSaidasInterestaduais().SomenteZonaFrancaComRegistro();
            // All six key parts must match for items to merge. Two items of the same note worth
            // 300.00 and 200.00 give one line with 500.00, while the same note number under
            // another series or Cnpj gives a separate line.
            var movimentosZonaFranca = ultimosMovimentos.GroupBy(c => new { c.SeriesStr, c.Serial, c.SubStr, c.DocLanc, c.CodigoIbgeMunicipio, c.Cnpj });

            foreach (var movimentoZonaFranca in movimentosZonaFranca)
            {
                // The IBGE municipality code is translated through
                // ZonaFrancaGiaRj.GetCodigoMunicipio before it is stored in the locality field.
                _localidade.Value = ZonaFrancaGiaRj.GetCodigoMunicipio(movimentoZonaFranca.Key.CodigoIbgeMunicipio);
                _serie.Value = movimentoZonaFranca.Key.SeriesStr;
                _subSerie.Value = movimentoZonaFranca.Key.SubStr;
                _numeroNota.Value = movimentoZonaFranca.Key.Serial;
                _dataEmissao.Value = movimentoZonaFranca.Key.DocLanc;
                _valorNotaFiscal.Value = movimentoZonaFranca.Sum(c => c.ValorContabil);
                _valorIsentas.Value = movimentoZonaFranca.Sum(c => c.ValorIcsmIsentas);
                _cnpj.Value = movimentoZonaFranca.Key.Cnpj;
                // Suframa comes from the store's entity, not from the movement, so every line
                // carries the same value.
                _suframa.Value = _giaRjStore.Entidade.Suframa;

                AppendLine(stringBuilder, null);
            }
        }
    }
}
