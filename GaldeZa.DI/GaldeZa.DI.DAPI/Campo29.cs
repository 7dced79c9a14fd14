/*
 * Builds record 29 lines from the entity's ICMS apuration adjustments. Append joins each
 * AjusteApuracao with its AjusteApuracaoIcms rows and keeps those in group "1" or tied to a linked
 * adjustment of either presumed compensation tax category. It writes one line per distinct
 * combination of the grouped fields. For each line it derives the Motivo code, fills Infracao only
 * for code "01", and blanks document fields when there is no document number or the adjustment is
 * a linked code. Field objects are registered once in the constructor and overwritten on each pass
 * before AppendLine.
 */
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAPI
{
    public class Campo29 : RegistroDapi, IRegistroMovimentoGia, IRegistroGia
    {
        private readonly IDapiStore _dapiStore;

        /// <summary>
        /// Motivo code for which ProcessoComplemento is written into the Infracao field.
        /// </summary>
        private const string _estornoCreditoDecorrenteRecomposicaoFiscal = "01";

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoGiaSp _motivo = new NumericoGiaSp("Motivo", 2);

        private readonly AlphaGiaSp _autoInfracao = new AlphaGiaSp("Infracao", 13, false, false, null);

        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        private readonly AlphaGiaSp _serial = new AlphaGiaSp("Serial", 9, false, false, null);

        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Serie", 3, false, false, null);

        private readonly NumericoDataDapi _dataNota = new NumericoDataDapi("Data", true, "ddMMyyyy");
        
        public Campo29(IDapiStore dapiStore)
            : base("29")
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
            AddField(_motivo);
            AddField(_autoInfracao);
            AddField(_valor);
            AddField(_serial);
            AddField(_serie);
            AddField(_dataNota);
        }

        public override void Append(IStringBuilder stringBuilder)
        {


            var entidade = _dapiStore.Entidade;
            
            // Tax categories whose linked adjustments are admitted by the filter and then take the
            // override branch at the end of the loop.
            var tiposValidosDeImpostos = new[]
            {
                TipoImpostoEnum.ICMSEstornoDebitoCompensarPresumido,
                TipoImpostoEnum.ICMSCreditoCompensarPresumido
            };

            // Codes of this entity's linked adjustments in either category. The query is not
            // materialized, so each Contains evaluates it as written.
            var codsAjustesRegimeEspecialMinas = _dapiStore.MovimentosAjustesVinculados
                .Where(x => tiposValidosDeImpostos.Contains((TipoImpostoEnum)x.CatImposto) && x.EntidadeId == entidade.ID)
                .Select(x => x.CodAjusteId);


         

            // Groups on every field used below, Valor and Complemento included, so values are
            // never summed. Identical rows collapse into a single line, and any difference in
            // these fields yields a separate line.
            var periodos = _dapiStore.AjusteApuracaos
                .Join(_dapiStore.AjusteApuracaoIcms, apuracao => apuracao.ID, ajustes => ajustes.AjusteApuracao, (apuracao, ajustes) => new { apuracao, ajustes })
                .GroupBy(c => new
                {
                    c.ajustes.NumeroDocumento,
                    c.ajustes.Serie,
                    c.ajustes.Valor,
                    c.ajustes.Complemento,
                    c.ajustes.DataDocumento,
                    c.ajustes.CodigoMotivoEstornoDAPI,
                    c.ajustes.ProcessoComplemento,
                    c.apuracao.Grupo,
                    c.ajustes.AjusteApuracao
                }).Where(c=>c.Key.Grupo == "1" || codsAjustesRegimeEspecialMinas.Contains(c.Key.AjusteApuracao));





            foreach (var c in periodos)
            {
                _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                _anoMesDia.Value = _dapiStore.DataFinal;
                _diaInical.Value = _dapiStore.DataInicio;

                // The default Motivo is "05" with a document number and "03" when the number is
                // null or empty; a non-empty CodigoMotivoEstornoDAPI takes precedence. For
                // example, an empty code with document "123" gives "05".
                var codigoMotivoEstornoPadrao = !string.IsNullOrEmpty(c.Key.NumeroDocumento) ? "05" : "03";
                var codigoMotivoEstorno = !string.IsNullOrEmpty(c.Key.CodigoMotivoEstornoDAPI) ? c.Key.CodigoMotivoEstornoDAPI : codigoMotivoEstornoPadrao;

                _motivo.Value = codigoMotivoEstorno;
                
                // Only code "01" carries ProcessoComplemento; any other code writes an empty
                // Infracao.
                _autoInfracao.Value = codigoMotivoEstorno.Equals(_estornoCreditoDecorrenteRecomposicaoFiscal) ? c.Key.ProcessoComplemento : string.Empty;


                _valor.Value = c.Key.Valor;
                _serial.Value = c.Key.NumeroDocumento;
                _serie.Value = c.Key.Serie;

                // Without a document number the date is set to null, so no value is carried over
                // from the previous line.
                if (!string.IsNullOrEmpty(c.Key.NumeroDocumento))
                {
                    _dataNota.Value = c.Key.DataDocumento;
                }
                else
                {
                    _dataNota.Value = null;
                }

                // Linked-category adjustments always end with Motivo "03" and no document number,
                // series or date, whatever was set above. Infracao keeps the value computed from
                // the earlier Motivo.
                if (codsAjustesRegimeEspecialMinas.Contains(c.Key.AjusteApuracao))
                {
                    _motivo.Value = "03";
                    _serial.Value = null;
                    _serie.Value = null;
                    _dataNota.Value = null;
                }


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
