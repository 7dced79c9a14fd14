/*
 * Writes one D695 line for each model and series of outgoing movements, followed by the child
 * records built from that group. The output depends entirely on the shared IFiscalStore. The store
 * supplies the establishment's agreement flag, the movement list, the establishment's UF and CNPJ,
 * and the authentication key. If the flag is false, nothing is written. Otherwise the movements
 * are filtered by model and situation and grouped. Each group fills the eight registered fields,
 * and the fields are reused from line to line. The master file name is composed from the store and
 * from the first movement in the group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD695 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Numerico _numOrdemInicial = new Numerico("NRO_ORD_INI", 9, true);
        private readonly Numerico _numdOrdemFinal = new Numerico("NRO_ORD_FIN", 9, true);
        private readonly NumericoData _dataEmissaoIni = new NumericoData("DT_DOC_INI", true);
        private readonly NumericoData _dataEmissaoFin = new NumericoData("DT_DOC_FIN", true);
        private readonly Alpha _nomeArquivo = new Alpha("NOM_MEST", 33, false);
        private readonly Alpha _codChaveArquivo = new Alpha("CHV_COD_DIG", 32, false);

        public RegistroD695(IFiscalStore fiscalStore)
            : base("D695")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_numOrdemInicial);
            AddField(_numdOrdemFinal);
            AddField(_dataEmissaoIni);
            AddField(_dataEmissaoFin);
            AddField(_nomeArquivo);
            AddField(_codChaveArquivo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Gate for the whole record: when the establishment is not flagged, neither D695 nor
            // its children are emitted.
            if (!_fiscalStore.Estabelecimento.OptanteConvenio11503Icms) return;

            // The filter chain keeps movements whose model is in ModelosRegistroD600 and that
            // SomenteSaidas accepts. SomenteSituacoesDiferentes then filters them against
            // SituacoesDiferentes. The remaining movements are grouped on Model and SeriesStr.
            var notasAgrupadas = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD600)
                                                        .SomenteSaidas()
                                                        .SomenteSituacoesDiferentes(SituacoesDiferentes)
                                                        .GroupBy(c => new { c.Model, c.SeriesStr });

            foreach (var notaAgrupadas in notasAgrupadas)
            {

                _codigoModelo.Value = notaAgrupadas.Key.Model;
                _serie.Value = notaAgrupadas.Key.SeriesStr;
                // The order numbers and the emission dates give the range covered by the group,
                // taken as the minimum and maximum over its movements.
                _numOrdemInicial.Value = notaAgrupadas.Min(c => c.Serial);
                _numdOrdemFinal.Value = notaAgrupadas.Max(c => c.Serial);
                _dataEmissaoIni.Value = notaAgrupadas.Min(c => c.DocDoc);
                _dataEmissaoFin.Value = notaAgrupadas.Max(c => c.DocDoc);
                // GroupBy never yields an empty group, so FirstOrDefault always returns a movement
                // here.
                _nomeArquivo.Value = ObterNomeDoArquivo(notaAgrupadas.FirstOrDefault());
                // Every group gets the same key from the store.
                _codChaveArquivo.Value = _fiscalStore.ChaveAutenticacaoConvenio115;

                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, notaAgrupadas);
            }
        }

        /// <summary>
        /// Builds the NOM_MEST value. Without a movement it returns an empty string.
        /// </summary>
        private object ObterNomeDoArquivo(Movimento movimento)
        {
            if (movimento == null) return string.Empty;

            string estado = _fiscalStore.Estabelecimento.UF;
            string cnpj = _fiscalStore.Estabelecimento.Cnpj.NoSimbols();
            // The model is padded to 2 characters, so model "1" becomes "1 ". PadRight never
            // shortens, so longer values pass through unchanged.
            string modelo = movimento.Model.PadRight(2, ' ');
            // The series is padded and then upper-cased, so "a" becomes "A  ". A null series stays
            // null and adds nothing to the interpolated name.
            string serie = movimento.SeriesStr?.PadRight(3, ' ').ToUpper();
            string ano = movimento.DocLanc.ToString("yy");
            string mes = movimento.DocLanc.ToString("MM");
            string x01 = "N01";
            string m = "M";
            string ordem = "001";

            // With a two-letter UF and a 14-digit CNPJ the parts add up to 2+14+2+3+2+2+3+1+1+3 =
            // 33 characters, the width declared for NOM_MEST.
            return $"{estado}{cnpj}{modelo}{serie}{ano}{mes}{x01}{m}.{ordem}";
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
        /// <summary>
        /// Model codes passed to SomenteModelos in Append.
        /// </summary>
        private static readonly string[] ModelosRegistroD600 = { "21", "22" };
        /// <summary>
        /// Situation codes passed to SomenteSituacoesDiferentes in Append.
        /// </summary>
        private static readonly string[] SituacoesDiferentes = { "02", "03", "04", "05" };
    }
}
