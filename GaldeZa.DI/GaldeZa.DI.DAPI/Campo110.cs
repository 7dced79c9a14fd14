/*
 * Builds one fixed-layout DAPI line for an ICMS total. Append copies the entity's state
 * registration (passed through NoSimbols), the store's final and initial dates and a fixed
 * register code from the shared IDapiStore into five field objects. It then computes the amount
 * from the store's adjustment tables and writes the line through AppendLine. The field objects are
 * registered once in the constructor and reused, and each Append overwrites every value before
 * writing, so repeated calls rewrite the line from the current store contents.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo110 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);
        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5, true);
        private readonly NumericoGiaSp _icmsTotal = new NumericoGiaSp("icmsTotal", 15, true, true, 2);


        public Campo110(IDapiStore dapiStore) : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_registro);
            AddField(_icmsTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            Entidade entidade = _dapiStore.Entidade;
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;

            _registro.Value = "11000";

            var codGrupoApuracaoICMS = "5";
            var secureijPendenteLancContabil = "MG71110000";

            var valorIcms = BuscaAjustesPorCodigoSefaz(secureijPendenteLancContabil, codGrupoApuracaoICMS);
            _icmsTotal.Value = valorIcms;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Sums Valor over the store's AjusteApuracaoIcms whose AjusteApuracao matches the
        /// AjusteApuracaoID of a UF adjustment row with UF "MG" and the given Sefaz code, and whose
        /// Imposto matches the ID of an ICMS-type tax. Both steps are inner joins, so an adjustment
        /// matched by two UF rows is counted twice, and no match sums to 0. Example: matching
        /// values 100.00 and 50.00 return 150.00.
        /// </summary>
        private decimal BuscaAjustesPorCodigoSefaz(string codigoSefaz, string GrupoApuracao)
        {
            var estadoMinasGerais = "MG";
            var ajustesApuracao =
                _dapiStore.AjusteApuracaoUfs.Where(c => c.UF == estadoMinasGerais && c.Sefaz == codigoSefaz);
            var impostos =
                _dapiStore.Impostos.Where(c => c.Tipo == (int) Enumeracoes.ImpostoTipoEnum.ICMS);
            return
                _dapiStore.AjusteApuracaoIcms
                    .Join(ajustesApuracao, ajm => ajm.AjusteApuracao, ajUf => ajUf.AjusteApuracaoID,
                        (ajm, ajUf) => new
                        {
                            ajm,
                            ajUf
                        })
                    .Join(impostos, a => a.ajm.Imposto, i => i.ID, (a, i) => new
                    {
                        Valor = a.ajm.Valor
                    }).Sum(c => c.Valor);
        }

        /// <summary>
        /// This record does not support output from a movement list; only the single-argument
        /// overload writes a line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotSupportedException();
        }
    }
}
