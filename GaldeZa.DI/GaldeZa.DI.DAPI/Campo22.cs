/*
 * Builds record 22 lines of the DAPI output from the store's ICMS apuration adjustments. Append
 * collects this entity's RegimeEspecialMinas adjustment codes and joins each AjusteApuracao with
 * its AjusteApuracaoIcms rows. It keeps rows in group "3" or tied to one of those codes and writes
 * one line per document number, series and date. The field objects are created once and registered
 * in the constructor. Each loop pass overwrites most of them before AppendLine.
 */
using System;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAPI
{
    public class Campo22 : RegistroDapi, IRegistroMovimentoGia, IRegistroGia
    {
        /// <summary>
        /// Source of the entity, the reporting period and the adjustment rows that Append reads; it
        /// is supplied by the caller and only read here.
        /// </summary>
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoGiaSp _serial = new NumericoGiaSp("Serial", 9);

        private readonly NumericoGiaSp _serie = new NumericoGiaSp("Serie", 3);

        private readonly NumericoDataDapi _dataNota = new NumericoDataDapi("Data", true, "ddMMyyyy");

        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        private readonly AlphaGiaSp _justificativa = new AlphaGiaSp("justificatia", 60, false, false, null);

        private readonly NumericoGiaSp _motivo = new NumericoGiaSp("Motivo", 1);

        public Campo22(IDapiStore dapiStore)
            : base("22")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields with the base record in this order, so moving a call changes the
        /// registered sequence of the line.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_serial);
            AddField(_serie);
            AddField(_dataNota);
            AddField(_valor);
            AddField(_justificativa);
            AddField(_motivo);

        }

        public override void Append(IStringBuilder stringBuilder)
        {
            Entidade entidade = _dapiStore.Entidade;

            // Codes of adjustments linked to this entity under the RegimeEspecialMinas tax
            // category. The query is not materialized here, so each Contains below runs against it
            // as written.
            var codsAjustesRegimeEspecialMinas = _dapiStore.MovimentosAjustesVinculados
                .Where(x => x.CatImposto == (int)TipoImpostoEnum.RegimeEspecialMinas && x.EntidadeId == entidade.ID)
                .Select(x => x.CodAjusteId);


            // Pairs each apuration with its ICMS adjustments and groups them by document, series,
            // date, apuration group and AjusteApuracao. It keeps groups in Grupo "3" or whose
            // AjusteApuracao is among the codes above, then regroups the summaries by document,
            // series and date only. Motivo is 1 for a listed code; otherwise it is 5 when the
            // document number is null or empty, and 1 when one is present.
            var periodos = _dapiStore.AjusteApuracaos
               .Join(_dapiStore.AjusteApuracaoIcms, apuracao => apuracao.ID, ajuste => ajuste.AjusteApuracao, (apuracao, ajuste) => new { apuracao, ajuste })
               .GroupBy(a => new
               {
                   a.ajuste.NumeroDocumento,
                   a.ajuste.Serie,
                   a.ajuste.DataDocumento,
                   a.apuracao.Grupo,
                   a.ajuste.AjusteApuracao
               }, a => a.ajuste)
               .Where(periodoAgrupado => periodoAgrupado.Key.Grupo == "3" || codsAjustesRegimeEspecialMinas.Contains(periodoAgrupado.Key.AjusteApuracao))
               .Select(periodoAgrupado => new
               {
                   NumeroDocumento = periodoAgrupado.Key.NumeroDocumento,
                   Serie = periodoAgrupado.Key.Serie,
                   DataDocumento = periodoAgrupado.Key.DataDocumento,
                   Valor = periodoAgrupado.Sum(x => x.Valor),
                   Complemento = periodoAgrupado.Select(x => x.Complemento).FirstOrDefault(),
                   Motivo = codsAjustesRegimeEspecialMinas.Contains(periodoAgrupado.Key.AjusteApuracao) ? 1 :string.IsNullOrEmpty(periodoAgrupado.Key.NumeroDocumento) ? 5 : 1
               })
               .GroupBy(aj => new
               {
                   aj.NumeroDocumento,
                   aj.Serie,
                   aj.DataDocumento
               })
               .Select(periodoAgrupadoFinal => periodoAgrupadoFinal);

            // True only when the fixed cutoff date is strictly earlier than the period start; in
            // that case Motivo is forced to 1 below.
            bool ehAntesJulho = new DateTime(2020, 1, 1) < _dapiStore.DataInicio;

            // Each item holds the first-stage summaries sharing a document number, series and
            // date, so adjustments split by Grupo or AjusteApuracao merge into one line. For
            // example, summaries of 10.00 and 5.00 for the same document give Valor 15.00.
            foreach (var peridodosDateTime in periodos)
            {
                _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                _anoMesDia.Value = _dapiStore.DataFinal;
                _diaInical.Value = _dapiStore.DataInicio;
                _serial.Value = peridodosDateTime.Key.NumeroDocumento;
                _serie.Value = peridodosDateTime.Key.Serie;
                _dataNota.Value = peridodosDateTime.Key.DataDocumento;
                _valor.Value = peridodosDateTime.Sum(x => x.Valor);
                // Justificativa is assigned only when the period starts strictly before the
                // cutoff. It takes the first summary's Complemento, with null turned into an empty
                // string; for other periods this step leaves the field as it was.
                if (new DateTime(2020, 1, 1) > _dapiStore.DataInicio)
                {
                    _justificativa.Value = peridodosDateTime.Select(x => x.Complemento).FirstOrDefault() ?? string.Empty;
                }
                
                // When the period starts after the cutoff, every line gets Motivo 1. Otherwise,
                // including a start equal to the cutoff, the first summary's Motivo (1 or 5) is
                // used.
                _motivo.Value = ehAntesJulho ? 1 : peridodosDateTime.Select(x => x.Motivo).FirstOrDefault();
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// This overload always throws NotSupportedException, so this record is produced only
        /// through the store-based Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            throw new System.NotSupportedException();
        }
    }
}
