/*
 * Writes consolidated D200 lines for one establishment. It takes store movements of the listed
 * models and situations, for the first establishment in the parent key, that carry social
 * contributions. It groups them by model, situation, series, subseries, CFOP and DocLanc date, in
 * date order. For each group it writes a line and then passes that group's movements to every
 * child record, so child lines follow their parent line. Field values are instance state and are
 * reset for each group.
 */
using System.Linq;
using GaldeZa.DI.Extensions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using Estabelecimento = GaldeZa.DI.Sped.Models.Estabelecimento;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD200 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 9, true);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_FIM", 9, true);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true);
        private readonly NumericoData _dataReferencia = new NumericoData("DT_REF", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DOC", 19);

        public RegistroD200(IContribStore storeContrib) : base("D200")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_cfop);
            AddField(_dataReferencia);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
        }
        /// <summary>
        /// A movement must match one of these model codes and one of these situation codes to be
        /// included.
        /// </summary>
        private static readonly string[] modelosRegistroD200 = ["07", "08", "8B", "09", "10", "11", "26", "27", "08", "57", "67"];
        private static readonly string[] situacoesRegistroD200 = ["00", "01", "06", "07", "08"];

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();
            var movimentos = _storeContrib.Movimentos.SomenteModelos(modelosRegistroD200).SomenteEstabelecimento(estabelecimento).SomenteContribuicaoSocial().SomenteSituacoes(situacoesRegistroD200);

            foreach (var movimento in movimentos.GroupBy(c => new
            {
                c.Model,
                c.Situacao,
                c.SeriesStr,
                c.SubStr,
                Cfop = c.CFOP,
                c.DocLanc
            }).OrderBy(c => c.Key.DocLanc))
            {
                // The group is turned into a list here so the child records receive a concrete
                // collection of this document group's movements.
                var movimentosDocumentoFiscal = movimento.ToList();
                _codigoModelo.Value = movimento.Key.Model;
                _codigoSituacao.Value = movimento.Key.Situacao;
                _serie.Value = movimento.Key.SeriesStr;
                _subSerie.Value = movimento.Key.SubStr;
                _cfop.Value = movimento.Key.Cfop;
                _dataReferencia.Value = movimento.Key.DocLanc;
                // The number range comes from the smallest and largest Serial in the group, so
                // serials 15, 12 and 20 give 12 to 20.
                _numeroDocumentoInicial.Value = movimento.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = movimento.Max(c => c.Serial);
                _valorDocumento.Value = movimento.Sum(c => c.ValorContabil);
                // The discount is the sum of DescontoTotalLinha over every movement in the group.
                _valorDesconto.Value = movimento.Sum(c => c.DescontoTotalLinha());

                AppendLine(stringBuilder);

                // Each child record gets the same list. The order of Registros sets the order of
                // their lines under this D200.
                foreach (var registro in Registros)
                    registro.Append(stringBuilder, movimentosDocumentoFiscal);
            }
        }
    }
}
